/*
 * Logging for extraction: StartLog and EndLog pair up around an extraction, optionally with the
 * extracted object and the resulting element id, while ReportError records coded errors with extra
 * text.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;

using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    internal interface IExtractorLogWriter
    {
        void ReportError(ErrorCode errorCode, string additionalInformation);

        void StartLog(string name);

        void StartLog(string name, object extractingObject);

        void EndLog();

        void EndLog(uint elementId);

        /// <summary>
        /// Takes the parameter manager so that the exported parameters can be filtered for the log.
        /// </summary>
        void FilterExportedParameters(ParameterManager parameterMgr);
    }
}
