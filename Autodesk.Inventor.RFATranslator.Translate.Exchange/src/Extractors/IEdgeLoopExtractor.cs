/*
 * Converts an Inventor EdgeLoop into the component EdgeLoop type.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Inventor;


namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IEdgeLoopExtractor 
    {
        Component.EdgeLoop Extract(global::Inventor.EdgeLoop invEdgeLoop);
    }
}
