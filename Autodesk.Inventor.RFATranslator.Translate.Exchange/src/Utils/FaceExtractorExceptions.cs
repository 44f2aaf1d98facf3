using System;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    /// <summary>
    /// Represents a planar face extractor exception.
    /// </summary>
    internal class PlanarFaceExtractorException : ExtractorException
    {
        public PlanarFaceExtractorException(string message) : base(message) { }
        public PlanarFaceExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }

    /// <summary>
    /// Represents a cylindrical face extractor exception.
    /// </summary>
    internal class CylindricalFaceExtractorException : ExtractorException
    {
        public CylindricalFaceExtractorException(string message) : base(message) { }
        public CylindricalFaceExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }

    /// <summary>
    /// Represents a revolved face extractor exception.
    /// </summary>
    internal class RevolvedFaceExtractorException : ExtractorException
    {
        public RevolvedFaceExtractorException(string message) : base(message) { }
        public RevolvedFaceExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }

    /// <summary>
    /// Represents a reference plane extractor exception.
    /// </summary>
    internal class ReferencePlaneExtractorException : ExtractorException
    {
        public ReferencePlaneExtractorException(string message) : base(message) { }
        public ReferencePlaneExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }

    /// <summary>
    /// Represents a conical face extractor exception.
    /// </summary>
    internal class ConicalFaceExtractorException : ExtractorException
    {
        public ConicalFaceExtractorException(string message) : base(message) { }
        public ConicalFaceExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }

    /// <summary>
    /// Represents a generic face extractor exception.
    /// </summary>
    internal class GenericFaceExtractorException : ExtractorException
    {
        public GenericFaceExtractorException(string message) : base(message) { }
        public GenericFaceExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }

    /// <summary>
    /// Represents a solid body extractor exception.
    /// </summary>
    internal class SolidBodyExtractorException : ExtractorException
    {
        public SolidBodyExtractorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException, errorCode) { }
    }
}
