/*
 * Turns an untyped Inventor geometry object into component Geometry.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;


namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface ICurveExtractor
    {
        Geometry Extract(object invGeometry);
    }
}
