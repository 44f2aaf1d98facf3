/*
 * Defines the two exception types for derived-substitute extraction: one for the data as a whole,
 * one for its geometries. Both derive straight from ExtractorException, so a handler for one does
 * not catch the other. Each takes a message alone, or a message with its cause and ErrorCode.
 */
using System;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    /// <summary>
    /// Represents a derived substitute data extractor exception.
    /// </summary>
    internal class DerivedSubstituteDataExtractorException : ExtractorException
    {
        public DerivedSubstituteDataExtractorException(string message) : base(message) { }
        public DerivedSubstituteDataExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }

    /// <summary>
    /// Represents a derived substitute geometries extractor exception.
    /// </summary>
    internal class DerivedSubstituteGeometriesExtractorException : ExtractorException
    {
        public DerivedSubstituteGeometriesExtractorException(string message) : base(message) { }
        public DerivedSubstituteGeometriesExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }
}
