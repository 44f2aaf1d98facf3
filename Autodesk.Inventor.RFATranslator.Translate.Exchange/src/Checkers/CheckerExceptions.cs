using System;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Checkers
{
    /// <summary>
    /// Represents an extrusion checker exception.
    /// </summary>
    internal class ExtrusionCheckerException : ExtractorException
    {
        public ExtrusionCheckerException(string message) : base(message) { }
        public ExtrusionCheckerException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// Represents a general feature checker exception.
    /// </summary>
    internal class GeneralCheckerException : ExtractorException
    {
        public GeneralCheckerException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// Represents a revolve checker exception.
    /// </summary>
    internal class RevolveCheckerException : ExtractorException
    {
        public RevolveCheckerException(string message) : base(message) { }
        public RevolveCheckerException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// Represents a sweep checker exception.
    /// </summary>
    internal class SweepCheckerException : ExtractorException
    {
        public SweepCheckerException(string message) : base(message) { }
        public SweepCheckerException(string message, Exception innerException) : base(message, innerException) { }
    }
}
