using System;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    /// <summary>
    /// Represents a general extractor exception.
    /// </summary>
    internal abstract class ExtractorException : ApplicationException
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ExtractorException(string message) : this(message, null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public ExtractorException(string message, Exception innerException) :
            this(message, innerException, ErrorCode.NoHandlerDefined)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public ExtractorException(string message, ErrorCode errorCode) :
            this(message, null, errorCode)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public ExtractorException(string message, Exception innerException, ErrorCode errorCode) :
            base(message, innerException)
        {
            // The one-argument and inner-exception constructors end here with
            // ErrorCode.NoHandlerDefined, so only the ErrorCode overloads carry a specific code.
            _errorCode = errorCode;
        }

        /// <summary>
        /// The error code showing error message in the translator Exchange UI.
        /// </summary>
        public ErrorCode ErrorCode
        {
            // Read-only: the code is fixed at construction. None of the point, vector, matrix or
            // curve subclasses accept an ErrorCode, so they always report NoHandlerDefined.
            get
            {
                return _errorCode;
            }
        }

        /// <summary>
        /// The error code showing error message in the translator Exchange UI.
        /// </summary>
        private ErrorCode _errorCode;
    }

    /// <summary>
    /// Represents a point extractor exception.
    /// </summary>
    internal class PointExtractorException : ExtractorException
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public PointExtractorException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public PointExtractorException(string message, System.Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// Represents a vector extractor exception.
    /// </summary>
    internal class VectorExtractorException : ExtractorException
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public VectorExtractorException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public VectorExtractorException(string message, System.Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// Represents a matrix extractor exception.
    /// </summary>
    internal class MatrixExtractorException : ExtractorException
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public MatrixExtractorException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public MatrixExtractorException(string message, System.Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// Represents a curve extractor exception.
    /// </summary>
    internal class CurveExtractorException : ExtractorException
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public CurveExtractorException(string message, System.Exception innerException) : base(message, innerException)
        {
        }
    }
}
