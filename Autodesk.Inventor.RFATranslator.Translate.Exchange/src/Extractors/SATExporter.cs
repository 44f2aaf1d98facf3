/*
 * Writes a copy of an Inventor document to a SAT file through the translator add-in looked up by a
 * fixed client ID. The steps match DWGExporter: fetch and activate the add-in, build a file-browse
 * translation context, fill save-copy options, name the target file in a data medium and call
 * SaveCopyAs. Add-in lookup and activation failures surface as InvalidOperationException, and
 * errors from the save call are not caught here.
 */
using System;
using Inventor;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    public class SATExporter
    {
        private static readonly string SATTranslatorClientId = "{89162634-02B6-11D5-8E80-0010B541CD80}";

        public static void Export(Document doc, string targetSATFilename)
        {
            InventorServer invServer = InventorAPIUtils.GetInventorServer(doc);

            TranslatorAddIn SATTranslatorAddin = GetSATTranslatorAddin(invServer);
            try
            {
                SATTranslatorAddin.Activate();
            }
            catch
            {
                throw new InvalidOperationException("failed to active SAT translator add-in");
            }

            SATExportSettings settings = LoadSATExportSettings(invServer);

            TranslationContext oContext = invServer.TransientObjects.CreateTranslationContext();
            oContext.Type = IOMechanismEnum.kFileBrowseIOMechanism;

            NameValueMap oOptions = invServer.TransientObjects.CreateNameValueMap();
            // IncludeSketches is set only when the add-in reports save-copy options; otherwise
            // SaveCopyAs receives the empty map.
            if (SATTranslatorAddin.get_HasSaveCopyAsOptions(doc, oContext, oOptions))
            {
                oOptions.set_Value("IncludeSketches", settings.ExportSketches);
            }

            DataMedium oDataMedium = invServer.TransientObjects.CreateDataMedium();
            oDataMedium.FileName = targetSATFilename;

            SATTranslatorAddin.SaveCopyAs(doc, oContext, oOptions, oDataMedium);
        }

        private static TranslatorAddIn GetSATTranslatorAddin(InventorServer invServer)
        {
            TranslatorAddIn translator = invServer.ApplicationAddIns.get_ItemById(SATTranslatorClientId) as TranslatorAddIn;
            if (translator == null)
            {
                throw new InvalidOperationException("failed to get translator add-in");
            }
            return translator;
        }

        private class SATExportSettings
        {
            public bool ExportSketches { get; set; }
        }

        /// <summary>
        /// These settings are fixed in code and not read from any configuration file, so sketches
        /// are always excluded.
        /// </summary>
        private static SATExportSettings LoadSATExportSettings(InventorServer invServer)
        {
            return new SATExportSettings()
            {
                ExportSketches = false                
            };
        }
    }
}
