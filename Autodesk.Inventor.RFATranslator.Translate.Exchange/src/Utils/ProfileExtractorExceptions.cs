/*
 * Declares the exception types raised while extracting profiles. The arc, circle and line types
 * share the abstract ProfileEntityExtractorException base, so one catch of that base covers any of
 * the three entity failures. ProfileExtractorException and ProfilePathExtractorException derive
 * straight from ExtractorException and fall outside that catch. Each constructor only forwards its
 * message, plus an ErrorCode and inner exception where given, to its base.
 */
using System;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    /// <summary>
    /// Base of the profile entity extractor exceptions.
    /// </summary>
    internal abstract class ProfileEntityExtractorException : ExtractorException
    {
        /// <summary>
        /// Protected, so only the entity subclasses below can build one. They get just two forms:
        /// message only, or message with inner exception and error code.
        /// </summary>
        protected ProfileEntityExtractorException(string message) : base(message) { }
        protected ProfileEntityExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }

    /// <summary>
    /// Represents a profile arc extractor exception.
    /// </summary>
    internal class ProfileArcExtractorException : ProfileEntityExtractorException
    {
        public ProfileArcExtractorException(string message) : base(message) { }
        public ProfileArcExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }

    /// <summary>
    /// Represents a profile circle extractor exception.
    /// </summary>
    internal class ProfileCircleExtractorException : ProfileEntityExtractorException
    {
        public ProfileCircleExtractorException(string message) : base(message) { }
        public ProfileCircleExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }

    /// <summary>
    /// Represents a profile line extractor exception.
    /// </summary>
    internal class ProfileLineExtractorException : ProfileEntityExtractorException
    {
        public ProfileLineExtractorException(string message) : base(message) { }
        public ProfileLineExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }

    /// <summary>
    /// Represents a profile extractor exception.
    /// </summary>
    internal class ProfileExtractorException : ExtractorException
    {
        /// <summary>
        /// Only the full form exists, so each construction must supply an inner exception argument
        /// and an ErrorCode.
        /// </summary>
        public ProfileExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }

    /// <summary>
    /// Represents a profile path extractor exception.
    /// </summary>
    internal class ProfilePathExtractorException : ExtractorException
    {
        public ProfilePathExtractorException(string message) : base(message) { }
        /// <summary>
        /// Path failures can also carry an ErrorCode without an inner exception, a form the arc,
        /// circle and line types lack.
        /// </summary>
        public ProfilePathExtractorException(string message, ErrorCode errorCode) : base(message, errorCode) { }
        public ProfilePathExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }
}
