using System;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    /// <summary>
    /// Represents a connector item extractor exception.
    /// </summary>
    internal class ConnectorItemExtractorException : ExtractorException
    {
        public ConnectorItemExtractorException(string message, ErrorCode errorCode) : base(message, errorCode) { }
    }

    /// <summary>
    /// Represents a connector definition base extractor exception.
    /// </summary>
    internal class ConnectorDefinitionBaseExtractorException : ExtractorException
    {
        public ConnectorDefinitionBaseExtractorException(string message, ErrorCode errorCode) : base(message, errorCode) { }
        public ConnectorDefinitionBaseExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }

    /// <summary>
    /// Represents a connector definition extractor exception.
    /// </summary>
    internal class ConnectorDefinitionExtractorException : ExtractorException
    {
        public ConnectorDefinitionExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }

    /// <summary>
    /// Represents a connector link extractor exception.
    /// </summary>
    internal class ConnectorLinkExtractorException : ExtractorException
    {
        public ConnectorLinkExtractorException(string message, ErrorCode errorCode) : base(message, errorCode) { }
        public ConnectorLinkExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }

    /// <summary>
    /// Represents a connector extractor exception.
    /// </summary>
    internal class ConnectorExtractorException : ExtractorException
    {
        public ConnectorExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }
}
