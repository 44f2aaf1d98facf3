using Autodesk.Inventor.RFATranslator.Translate.Component;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// Converts an Inventor circle into the component circle.
    /// </summary>
    internal interface ICircleExtractor : ICurveExtractor
    {
        Component.Circle Extract(global::Inventor.Circle invCircle);
    }
}
