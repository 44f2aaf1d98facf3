/*
 * Declares the exception for loft feature extraction. Its three constructors forward a message, an
 * optional ErrorCode and an optional inner exception straight to ExtractorException.
 */
using System;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    /// <summary>
    /// Represents a loft feature extractor exception.
    /// </summary>
    internal class LoftExtractorException : ExtractorException
    {
        public LoftExtractorException(string message) : base(message) { }
        public LoftExtractorException(string message, ErrorCode errorCode) : base(message, errorCode) { }
        public LoftExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }
}
