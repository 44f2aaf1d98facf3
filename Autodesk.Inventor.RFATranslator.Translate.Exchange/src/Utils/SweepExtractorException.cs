/*
 * Declares the sweep extraction exception, derived from ExtractorException. Its two constructors
 * forward either the message alone or the message with an inner exception and an ErrorCode.
 */
using System;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    /// <summary>
    /// Represents a sweep feature extractor exception.
    /// </summary>
    internal class SweepExtractorException : ExtractorException
    {
        public SweepExtractorException(string message) : base(message) { }
        public SweepExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }
}
