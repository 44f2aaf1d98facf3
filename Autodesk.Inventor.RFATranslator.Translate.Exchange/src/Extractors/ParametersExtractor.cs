using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// Extracts every parameter of a parameter set into the parameter manager; a parameter that
    /// fails is reported by its own extractor and skipped.
    /// </summary>
    internal class ParametersExtractor : IParametersExtractor
    {
        private IParameterExtractor _parameterExtractor;
        private IExtractorLogWriter _logWriter;

        public ParametersExtractor(IParameterExtractor parameterExtractor,
                                   IExtractorLogWriter logWriter)
        {
            _parameterExtractor = parameterExtractor;
            _logWriter = logWriter;
        }

        public void Extract(global::Inventor.Parameters invParameters)
        {
            _logWriter.StartLog("Parameters", invParameters);
            try
            {
                foreach (global::Inventor.Parameter invParameter in invParameters)
                {
                    try
                    {
                        _parameterExtractor.Extract(invParameter);
                    }
                    catch (ParameterExtractorException)
                    {
                        // Already reported under the parameter's own log node.
                    }
                }
            }
            finally
            {
                _logWriter.EndLog();
            }
        }
    }
}
