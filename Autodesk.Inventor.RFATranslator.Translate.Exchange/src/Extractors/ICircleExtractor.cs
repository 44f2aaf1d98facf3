using Autodesk.Inventor.RFATranslator.Translate.Component;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// Converts an Inventor circle; the new modifier hides any Extract inherited from
    /// ICurveExtractor.
    /// </summary>
    internal interface ICircleExtractor : ICurveExtractor
    {
        new Component.Circle Extract(global::Inventor.Circle invCircle);
    }
}
