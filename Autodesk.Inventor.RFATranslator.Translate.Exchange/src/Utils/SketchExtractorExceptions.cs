using System;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    /// <summary>
    /// Base of the sketch entity extractor exceptions.
    /// </summary>
    internal abstract class SketchEntityExtractorException : ExtractorException
    {
        protected SketchEntityExtractorException(string message) : base(message) { }
        protected SketchEntityExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }

    /// <summary>
    /// Represents a sketch arc extractor exception.
    /// </summary>
    internal class SketchArcExtractorException : SketchEntityExtractorException
    {
        public SketchArcExtractorException(string message) : base(message) { }
        public SketchArcExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }

    /// <summary>
    /// Represents a sketch circle extractor exception.
    /// </summary>
    internal class SketchCircleExtractorException : SketchEntityExtractorException
    {
        public SketchCircleExtractorException(string message) : base(message) { }
        public SketchCircleExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }

    /// <summary>
    /// Represents a sketch line extractor exception.
    /// </summary>
    internal class SketchLineExtractorException : SketchEntityExtractorException
    {
        public SketchLineExtractorException(string message) : base(message) { }
        public SketchLineExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }

    /// <summary>
    /// Represents a sketch extractor exception.
    /// </summary>
    internal class SketchExtractorException : ExtractorException
    {
        public SketchExtractorException(string message) : base(message) { }
        public SketchExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }

    /// <summary>
    /// Represents a sketch plane extractor exception.
    /// </summary>
    internal class SketchPlaneExtractorException : ExtractorException
    {
        public SketchPlaneExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }

    /// <summary>
    /// Represents a path extractor exception.
    /// </summary>
    internal class PathExtractorException : ExtractorException
    {
        public PathExtractorException(string message) : base(message) { }
        public PathExtractorException(string message, ErrorCode errorCode) : base(message, errorCode) { }
        public PathExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }

    /// <summary>
    /// Represents a path entity extractor exception.
    /// </summary>
    internal class PathEntityExtractorException : ExtractorException
    {
        public PathEntityExtractorException(string message) : base(message) { }
        public PathEntityExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }
}
