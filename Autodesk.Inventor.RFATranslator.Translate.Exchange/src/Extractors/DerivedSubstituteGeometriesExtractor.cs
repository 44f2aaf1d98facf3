/*
 * Exports the geometry for a derived substitute to a SAT or DWG file in the system temp folder and
 * returns that file's path. The geometry comes from the substitute part document when one is given
 * and otherwise from the main document; the file name always comes from the main document.
 * InvalidOperationException from SATExporter or DWGExporter and Inventor COM errors are rewrapped
 * with ErrorCode.IMPORT_FILE_NOT_EXIST, reported to the log writer and rethrown.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using Inventor;
using Autodesk.Inventor.RFATranslator.Translate.Component;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using DerivedSubstituteGeometriesExtractorException = Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils.DerivedSubstituteGeometriesExtractorException;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal class DerivedSubstituteGeometriesExtractor : IDerivedSubstituteGeometriesExtractor
    {
        private IExtractorLogWriter _logWriter;

        public DerivedSubstituteGeometriesExtractor(IExtractorLogWriter logWriter)
        {
            _logWriter = logWriter;
        }
        /// <summary>
        /// Extract the 3dSolids and wireframes to a CAD file
        /// </summary>
        /// <param name="invDoc">The Inventor document</param>
        /// <param name="substituteGeometry">The Inventor document of the substitute geometry geometry</param>
        /// <param name="isSatSupported">If the export file is SAT or DWG</param>
        /// <returns>The file path</returns>
        public string Extract(Document invDoc, Object substituteGeometry, bool isSatSupported)
        {
            PartDocument substituteGeometryDoc = null;
            // A substitute that is not a PartDocument is rejected before StartLog, so this error
            // is not logged and EndLog is not called.
            if (substituteGeometry != null)
            {
                substituteGeometryDoc = substituteGeometry as PartDocument;
                if (substituteGeometryDoc == null)
                {
                    throw new DerivedSubstituteGeometriesExtractorException("Argument is invalid: substituteGeometry");
                }
            }

            _logWriter.StartLog("ModelGeometries");
            InventorServer invServer = InventorAPIUtils.GetInventorServer(invDoc);

            try
            {
                try
                {
                    Document doc = invDoc;
                    if (substituteGeometryDoc != null)
                    {
                        doc = substituteGeometryDoc as Document;
                    }

                    string targetPath = System.IO.Path.GetTempPath();
                    // For example, a main document saved as Pump.ipt gives Pump.ipt.sat, or
                    // Pump.ipt.dwg, under the temp path; the original extension is kept and the
                    // export extension appended.
                    string fileName = System.IO.Path.GetFileName(invDoc.FullFileName);
                    fileName += (isSatSupported ? ".sat" : ".dwg");
                    string cadPath = System.IO.Path.Combine(targetPath, fileName);

                    if (isSatSupported)
                    {
                        SATExporter.Export(doc, cadPath);
                    } else
                    {
                        DWGExporter.Export(doc, cadPath);
                    }

                    return cadPath;
                }
                catch (System.InvalidOperationException ex)
                {
                    // The exporter's own message is kept, so the log shows which add-in step
                    // failed.
                    throw new DerivedSubstituteGeometriesExtractorException(ex.Message, ex, ErrorCode.IMPORT_FILE_NOT_EXIST);
                }
                catch (COMException ex)
                {
                    throw new DerivedSubstituteGeometriesExtractorException("Inventor API error.", ex, ErrorCode.IMPORT_FILE_NOT_EXIST);
                }
            }
            catch (DerivedSubstituteGeometriesExtractorException ex)
            {
                _logWriter.ReportError(ex.ErrorCode, ex.Message);
                // Exceptions of other types skip reporting but still reach EndLog in the finally
                // block.
                throw;
            }
            finally
            {
                _logWriter.EndLog();
            }
        }
    }
}
