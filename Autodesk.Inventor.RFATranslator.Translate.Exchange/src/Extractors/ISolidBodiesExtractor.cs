/*
 * Converts an Inventor SurfaceBodies collection into a sequence of component solid bodies.
 */
using Inventor;
using System.Collections.Generic;


namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface ISolidBodiesExtractor
    {
        IEnumerable<Component.SolidBody> Extract(SurfaceBodies invSurfaceBodies);
    }
}
