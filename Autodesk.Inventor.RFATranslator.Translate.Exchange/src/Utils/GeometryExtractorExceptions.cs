using System;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    /// <summary>
    /// Represents an arc extractor exception.
    /// </summary>
    internal class ArcExtractorException : CurveExtractorException
    {
        public ArcExtractorException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// Represents a circle extractor exception.
    /// </summary>
    internal class CircleExtractorException : CurveExtractorException
    {
        public CircleExtractorException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// Represents a line extractor exception.
    /// </summary>
    internal class LineExtractorException : CurveExtractorException
    {
        public LineExtractorException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// Represents a plane extractor exception.
    /// </summary>
    internal class PlaneExtractorException : ExtractorException
    {
        public PlaneExtractorException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// Represents a cylinder extractor exception.
    /// </summary>
    internal class CylinderExtractorException : ExtractorException
    {
        public CylinderExtractorException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// Represents a cone extractor exception.
    /// </summary>
    internal class ConeExtractorException : ExtractorException
    {
        public ConeExtractorException(string message, Exception innerException) : base(message, innerException) { }
    }
}
