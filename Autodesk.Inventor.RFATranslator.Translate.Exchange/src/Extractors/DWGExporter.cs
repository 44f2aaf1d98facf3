/*
 * Writes a copy of an Inventor document to a DWG file through the translator add-in looked up by a
 * fixed client ID. Export gets the server from the document, then fetches and activates the
 * add-in. It loads solid, surface, sketch and DWG version settings from
 * TranslatorConfiguration.xml, falling back to built-in defaults, and passes them as save-copy
 * options. A file-browse translation context and a data medium naming the target file go to
 * SaveCopyAs with them. Add-in lookup and activation failures surface as
 * InvalidOperationException, and errors from the save call itself are not caught here.
 */
using Inventor;
using System;
using System.IO;
using System.Xml;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    public class DWGExporter
    {
        private static readonly string DWGTranslatorClientId = "{C24E3AC2-122E-11D5-8E91-0010B541CD80}";

        public static void Export(Document doc, string targetDWGFilename)
        {
            InventorServer invServer = InventorAPIUtils.GetInventorServer(doc);

            TranslatorAddIn DWGTranslatorAddin = GetDWGTranslatorAddin(invServer);
            try
            {
                DWGTranslatorAddin.Activate();
            }
            catch
            {
                // Any activation failure, whatever its type, is replaced by
                // InvalidOperationException without the original exception;
                // DerivedSubstituteGeometriesExtractor maps that type to
                // ErrorCode.IMPORT_FILE_NOT_EXIST.
                throw new InvalidOperationException("failed to active dwg translator add-in");
            }

            DWGExportSettings settings = LoadDWGExportSettings(invServer);

            TranslationContext oContext = invServer.TransientObjects.CreateTranslationContext();
            oContext.Type = IOMechanismEnum.kFileBrowseIOMechanism;

            NameValueMap oOptions = invServer.TransientObjects.CreateNameValueMap();
            // Options are filled only when the add-in reports it has save-copy options; otherwise
            // the empty map is still passed to SaveCopyAs.
            if (DWGTranslatorAddin.get_HasSaveCopyAsOptions(doc, oContext, oOptions))
            {
                oOptions.set_Value("Solid", settings.Solid);
                oOptions.set_Value("Surface", settings.Surface);
                oOptions.set_Value("Sketch", settings.Sketch);
                oOptions.set_Value("DwgVersion", settings.DWGVersion);
            }

            DataMedium oDataMedium = invServer.TransientObjects.CreateDataMedium();
            oDataMedium.FileName = targetDWGFilename;

            DWGTranslatorAddin.SaveCopyAs(doc, oContext, oOptions, oDataMedium);
        }

        private static TranslatorAddIn GetDWGTranslatorAddin(InventorServer invServer)
        {
            // A found add-in that is not a TranslatorAddIn, or a null result, leaves translator
            // null and turns into InvalidOperationException.
            TranslatorAddIn translator = invServer.ApplicationAddIns.get_ItemById(DWGTranslatorClientId) as TranslatorAddIn;
            if (translator == null)
            {
                throw new InvalidOperationException("failed to get translator add-in");
            }
            return translator;
        }

        private class DWGExportSettings
        {
            public int DWGVersion { get; set; }
            public bool Solid { get; set; }
            public bool Surface { get; set; }
            public bool Sketch { get; set; }
        }

        private static DWGExportSettings LoadDWGExportSettings(InventorServer invServer)
        {
            // These defaults stay in force when the configuration file or its nodes cannot be
            // read: version string "2010", solids and surfaces on, sketches off.
            string dwgSettingCurrentVersion = "2010";
            bool exportSolid = true;
            bool exportSurfaces = true;
            bool exportSketch = false;

            try
            {
                string configFilePath = System.IO.Path.Combine(BIMPaths.GetConfigurationPath(invServer), "TranslatorConfiguration.xml");

                XmlDocument configXmldoc = new XmlDocument();
                // With no resolver, the loader does not fetch external DTDs or entities referenced
                // by the file.
                configXmldoc.XmlResolver = null;
                configXmldoc.Load(configFilePath);

                // The expected layout is a Configuration root holding DWGSettings with Current,
                // Solid, Surface and Sketch children. A missing node makes SelectSingleNode return
                // null, and the resulting exception is swallowed below while the values read so
                // far are kept. For example, if Surface is missing, a parsed Solid value stays but
                // surfaces and sketches keep their defaults.
                XmlNode exportSettingsNode = configXmldoc.SelectSingleNode("/Configuration")
                    .SelectSingleNode("DWGSettings");
                dwgSettingCurrentVersion = exportSettingsNode.SelectSingleNode("Current").InnerText;

                string solidBool = exportSettingsNode.SelectSingleNode("Solid").InnerText;
                int flag = 1;
                // Each flag is an integer where any value above zero means on: "1" or "2" gives
                // true, "0" or "-1" gives false, and text such as "true" fails to parse and keeps
                // the default.
                if (Int32.TryParse(solidBool, out flag))
                {
                    exportSolid = flag > 0;
                }

                string surfBool = exportSettingsNode.SelectSingleNode("Surface").InnerText;
                if (Int32.TryParse(surfBool, out flag))
                {
                    exportSurfaces = flag > 0;
                }

                string sketchBool = exportSettingsNode.SelectSingleNode("Sketch").InnerText;
                if (Int32.TryParse(sketchBool, out flag))
                {
                    exportSketch = flag > 0;
                }
            }
            catch (Exception)
            {
            }

            // Unknown version strings fall back to AutoCAD 2013: a Current of "2018" keeps
            // kAutoCAD2013Version, while an unreadable file keeps "2010" and maps to
            // kAutoCAD2010Version.
            int dwgExpVersion = (int)DwgVersionEnum.kAutoCAD2013Version;
            if (dwgSettingCurrentVersion == "2013") dwgExpVersion = (int)DwgVersionEnum.kAutoCAD2013Version;
            else if (dwgSettingCurrentVersion == "2010") dwgExpVersion = (int)DwgVersionEnum.kAutoCAD2010Version;
            else if (dwgSettingCurrentVersion == "2007") dwgExpVersion = (int)DwgVersionEnum.kAutoCAD2007Version;
            else if (dwgSettingCurrentVersion == "2004") dwgExpVersion = (int)DwgVersionEnum.kAutoCAD2004Version;

            return new DWGExportSettings()
            {
                DWGVersion = dwgExpVersion,
                Solid = exportSolid,
                Surface = exportSurfaces,
                Sketch = exportSketch
            };
        }
    }
}
