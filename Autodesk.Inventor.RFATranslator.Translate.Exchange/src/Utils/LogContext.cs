/*
 * Collects details of a translation from a source document and writes them out as XML elements for
 * a report. Subclasses fix the export file format and method through the constructor. Callers run
 * ExtractFromDocument to fill the general-info and configuration properties, then WriteToXml emits
 * export settings, general info and configuration in that order. Any failure while reading
 * document data is swallowed, so the affected values stay empty or at their defaults. A static
 * helper turns an export format and method given as text into the name of a transform file.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Resources;
using System;
using System.Xml;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    internal abstract class LogContext
    {
        #region Export Settings

        /// <summary>
        /// Set only by the constructor; written as its integer value, not its name.
        /// </summary>
        public RevitExportSettings.RevitFileFormatType RevitFileFormat { get; }

        /// <summary>
        /// Kept as a plain int so it can be written and compared as a number.
        /// </summary>
        public int ExportMethod { get; }

        #endregion

        #region General Info

        public bool IsAssembly { get; set; }

        public string Author { get; set; }

        public string SourceFileName { get; set; }

        public string TargetFileName { get; set; }

        public TimeSpan TranslationTime { get; set; }

        public string SendingSystem { get; set; }

        #endregion

        #region Configuration

        public String ComponentType { get; set; }

        public string Orientation { get; set; }

        public String FamilyType { get; set; }

        #endregion

        protected LogContext(RevitExportSettings.RevitFileFormatType fileFormat, int exportMethod)
        {
            this.RevitFileFormat = fileFormat;
            this.ExportMethod = exportMethod;
        }

        #region Xml Generation

        /// <summary>
        /// Emits sibling elements with no wrapper of its own, so they land inside whatever element
        /// the writer has open. The properties it reads are filled by ExtractFromDocument, which
        /// should run first.
        /// </summary>
        public void WriteToXml(XmlWriter writer)
        {
            this.WriteExportSettings(writer);
            this.WriteGeneralInfo(writer);
            this.WriteConfiguration(writer);
        }

        protected void WriteExportSettings(XmlWriter writer)
        {
            writer.WriteStartElement("ExportFileFormat");
            writer.WriteCData(((int)this.RevitFileFormat).ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("ExportMethod");
            writer.WriteCData(this.ExportMethod.ToString());
            writer.WriteEndElement();
        }

        protected virtual void WriteGeneralInfo(XmlWriter writer)
        {
            writer.WriteStartElement("IsAssembly");
            writer.WriteCData(this.IsAssembly ? "1" : "0");
            writer.WriteEndElement();
            // The timestamp is taken when the XML is written, not when the data was extracted, and
            // uses the full date/time pattern of the current culture.
            writer.WriteStartElement("Timestamp");
            writer.WriteCData(DateTime.Now.ToString("F"));
            writer.WriteEndElement();
            writer.WriteStartElement("Author");
            writer.WriteCData(this.Author);
            writer.WriteEndElement();
            writer.WriteStartElement("SourceFile");
            writer.WriteCData(this.SourceFileName);
            writer.WriteEndElement();
            writer.WriteStartElement("TargetFile");
            writer.WriteCData(this.TargetFileName);
            writer.WriteEndElement();
            writer.WriteStartElement("TranslationTime");
            // The "hh" format gives only the hours part (0–23), so days are dropped: a time of 1
            // day 2 hours is written as 02:00:00.
            writer.WriteCData(this.TranslationTime.ToString(@"hh\:mm\:ss"));
            writer.WriteEndElement();
            writer.WriteStartElement("SendingSystem");
            writer.WriteCData(this.SendingSystem);
            writer.WriteEndElement();
        }

        protected void WriteConfiguration(XmlWriter writer)
        {
            // Unlike the other sections, the configuration values are nested under one
            // Configuration element.
            writer.WriteStartElement("Configuration");
            writer.WriteStartElement("ComponentType");
            writer.WriteCData(this.ComponentType);
            writer.WriteEndElement();
            writer.WriteStartElement("Orientation");
            writer.WriteCData(this.Orientation);
            writer.WriteEndElement();
            writer.WriteStartElement("FamilyType");
            writer.WriteCData(this.FamilyType);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        #endregion

        #region Extract from Document

        public void ExtractFromDocument(InventorServer inventorApp, Document invDocument, string targetPath, TimeSpan translationTime)
        {
            // General info is extracted before configuration; the two steps fill separate
            // properties.
            this.ExtractGeneralInfo(inventorApp, invDocument, targetPath, translationTime);
            this.ExtractConfig(inventorApp, invDocument);
        }

        protected virtual void ExtractGeneralInfo(InventorServer inventorApp, Document invDocument, string targetPath, TimeSpan translationTime)
        {
            string author = string.Empty, invVersion = string.Empty;
            // The author and version reads share one try block, so if a read fails, that value and
            // any later one stay empty while the rest of the method still runs.
            try
            {
                author = invDocument.PropertySets["Inventor Summary Information"]["Author"].Expression;
                var swVer = inventorApp.SoftwareVersion;
                invVersion = swVer.ProductName + " " + swVer.DisplayName;
            }
            catch (Exception) { }

            this.Author = author;
            this.SourceFileName = invDocument.FullFileName;
            this.TargetFileName = targetPath;
            this.SendingSystem = invVersion;
            this.TranslationTime = translationTime;
            // True only for assembly documents; parts and other document types give false.
            this.IsAssembly = invDocument is AssemblyDocument;
        }

        protected void ExtractConfig(InventorServer inventorApp, Document invDocument)
        {
            // get strings
            string compType = "Generic Models";
            string orientManner = string.Empty;
            string famType = string.Empty;
            try
            {
                // Any exception in this block keeps the values set so far, so a failure while
                // reading the orientation still leaves a component type already found.
                global::Inventor.BIMComponentDescription componentDescription = InventorAPIUtils.GetBIMComponent(invDocument).ComponentDescription;
                // get component type
                int famCat = componentDescription.RevitFamilyCategory;
                FileManager fileManager = inventorApp.FileManager;
                string[] famCatStrings = fileManager.GetRFAFamilyCategories(true);
                int[] famCatInts = fileManager.GetRFAFamilyCategoryIds();
                // The category names and IDs are parallel arrays, matched by position: if famCat
                // equals famCatInts[3], the type becomes famCatStrings[3]. An ID that is not found
                // keeps "Generic Models".
                int index = System.Array.IndexOf(famCatInts, famCat);
                if (index != -1)
                {
                    compType = famCatStrings[index];
                }

                // get orientation setting
                switch (componentDescription.OrientationType)
                {
                    case BIMComponentOrientationTypeEnum.kBIMComponentModelOrigin:
                        orientManner = ErrorMessages.MessageModelOrigin;
                        break;
                    case BIMComponentOrientationTypeEnum.kBIMComponentViewCubeOrientation:
                        orientManner = ErrorMessages.MessageViewCube;
                        break;
                    case BIMComponentOrientationTypeEnum.kBIMComponentUserCoordinateSystem:
                        orientManner = componentDescription.UserCoordinateSystemOrientation.Name;
                        // An orientation type not listed here leaves the orientation as an empty
                        // string.
                        break;
                }
                famType = componentDescription.FamilyType;
            }
            catch (Exception) { }

            // assign value
            this.ComponentType = compType;
            this.Orientation = orientManner;
            this.FamilyType = famType;
        }

        #endregion

        #region Helper Methods

        public static string GetTransformFilename(string exportFileFormat, string exportMethod)
        {
            RevitExportSettings.RevitFileFormatType fileType = RevitExportSettings.RevitFileFormatType.RFA;
            int method = (int)RFAExportSettings.RFAExportMethod.FromIfcStaticRFA;

            try
            {
                // An unparsable format keeps the RFA default. Casting to the enum accepts any
                // integer, including one with no named member.
                if (int.TryParse(exportFileFormat, out int fileTypeRaw))
                {
                    fileType = (RevitExportSettings.RevitFileFormatType) fileTypeRaw;
                }

                // When the text does not parse, TryParse sets method to 0, which replaces the
                // default.
                int.TryParse(exportMethod, out method);
            }
            catch
            {
                // unknown
            }

            // Only RFA with FromIdwOrIpt selects the native transform, and IFC yields an empty
            // name. Every other combination falls back to the static transform.
            string fileName = "RFATranslator.Translate.ReportTransform.StaticRFA.xsl";
            if (fileType == RevitExportSettings.RevitFileFormatType.RFA && (RFAExportSettings.RFAExportMethod)method == RFAExportSettings.RFAExportMethod.FromIdwOrIpt)
                fileName = "RFATranslator.Translate.ReportTransform.NativeRFA.xsl";
            else if (fileType == RevitExportSettings.RevitFileFormatType.IFC)
            {
                fileName = string.Empty;
            }

            return fileName;
        }

        #endregion
    }
}
