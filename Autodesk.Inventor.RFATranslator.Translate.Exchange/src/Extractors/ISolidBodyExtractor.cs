/*
 * Converts one Inventor SurfaceBody into a component SolidBody.
 */
using Inventor;
using Autodesk.Inventor.RFATranslator.Translate.Component;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface ISolidBodyExtractor
    {
        SolidBody Extract(global::Inventor.SurfaceBody invSolidBody);
    }
}
