/*
 * Defines the exception types for appearance extraction. Each is a thin subclass that only
 * forwards its constructor arguments to ExtractorException. BodyAppearanceExtractorException
 * derives from AppearanceOverridesExtractorException, so a handler for the overrides type also
 * receives body appearance failures. The appearances and asset exceptions derive directly from
 * ExtractorException and can only be built with a cause and an ErrorCode.
 */
using System;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    /// <summary>
    /// Represents an appearance overrides extractor exception.
    /// </summary>
    internal class AppearanceOverridesExtractorException : ExtractorException
    {
        /// <summary>
        /// Takes either a message alone, or a message with the causing exception and the ErrorCode
        /// to report.
        /// </summary>
        public AppearanceOverridesExtractorException(string message) : base(message) { }
        public AppearanceOverridesExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }

    /// <summary>
    /// Represents a body appearance extractor exception.
    /// </summary>
    internal class BodyAppearanceExtractorException : AppearanceOverridesExtractorException
    {
        public BodyAppearanceExtractorException(string message) : base(message) { }
        public BodyAppearanceExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }

    /// <summary>
    /// Represents an appearances extractor exception.
    /// </summary>
    internal class AppearancesExtractorException : ExtractorException
    {
        public AppearancesExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }

    /// <summary>
    /// Represents an asset extractor exception.
    /// </summary>
    internal class AssetExtractorException : ExtractorException
    {
        public AssetExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }
}
