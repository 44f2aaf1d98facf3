/*
 * Declares the revolution extraction exception. Unlike the loft one it has no
 * message-plus-ErrorCode form; it offers only the message alone or the message with an inner
 * exception and an ErrorCode, both forwarded to ExtractorException.
 */
using System;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    /// <summary>
    /// Represents a revolution feature extractor exception.
    /// </summary>
    internal class RevolutionExtractorException : ExtractorException
    {
        public RevolutionExtractorException(string message) : base(message) { }
        public RevolutionExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }
}
