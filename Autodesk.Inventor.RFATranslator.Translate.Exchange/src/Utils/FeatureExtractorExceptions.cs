/*
 * Defines the exception types raised while extracting a part and its features: the part as a
 * whole, parameters, feature items, extrusion and revolution definitions, and patterns. All derive
 * directly from ExtractorException and only pass their arguments to its constructors. Each can be
 * caught on its own or through the shared base. They differ only in the constructors they offer,
 * which limits how each type may be raised.
 */
using System;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    /// <summary>
    /// Represents a part extractor exception.
    /// </summary>
    internal class PartExtractorException : ExtractorException
    {
        /// <summary>
        /// RFATranslator.CheckFeatures catches this type and still writes its report, because the
        /// failure is already in the log.
        /// </summary>
        public PartExtractorException(string message) : base(message) { }
        public PartExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }

    /// <summary>
    /// Represents a parameter extractor exception.
    /// </summary>
    internal class ParameterExtractorException : ExtractorException
    {
        public ParameterExtractorException(string message) : base(message) { }
        public ParameterExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }

    /// <summary>
    /// Represents a feature item extractor exception.
    /// </summary>
    internal class FeatureItemExtractorException : ExtractorException
    {
        /// <summary>
        /// A feature item failure must carry an ErrorCode and cannot wrap a cause.
        /// </summary>
        public FeatureItemExtractorException(string message, ErrorCode errorCode) : base(message, errorCode) { }
    }

    /// <summary>
    /// Represents an extrusion definition extractor exception.
    /// </summary>
    internal class ExtrusionDefExtractorException : ExtractorException
    {
        /// <summary>
        /// Wraps a cause without naming an ErrorCode, so the code is whatever ExtractorException's
        /// two-argument constructor sets.
        /// </summary>
        public ExtrusionDefExtractorException(string message, Exception innerException) : base(message, innerException) { }
        public ExtrusionDefExtractorException(string message, ErrorCode errorCode) : base(message, errorCode) { }
        public ExtrusionDefExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }

    /// <summary>
    /// Represents a revolution definition extractor exception.
    /// </summary>
    internal class RevolutionDefExtractorException : ExtractorException
    {
        /// <summary>
        /// Has no message-only form, so every revolution definition failure names an ErrorCode.
        /// </summary>
        public RevolutionDefExtractorException(string message, ErrorCode errorCode) : base(message, errorCode) { }
        public RevolutionDefExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }

    /// <summary>
    /// Represents a pattern extractor exception.
    /// </summary>
    internal class PatternExtractorException : ExtractorException
    {
        public PatternExtractorException(string message) : base(message) { }
        public PatternExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }
}
