/*
 * Declares the exception for extrusion feature extraction, a plain ExtractorException subclass
 * built from a message, or from a message with its cause and ErrorCode.
 */
using System;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    /// <summary>
    /// Represents an extrusion feature extractor exception.
    /// </summary>
    internal class ExtrusionExtractorException : ExtractorException
    {
        public ExtrusionExtractorException(string message) : base(message) { }
        public ExtrusionExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }
}
