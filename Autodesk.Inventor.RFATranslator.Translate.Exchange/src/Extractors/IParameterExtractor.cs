/*
 * Converts a single Inventor Parameter into a component Parameter.
 */
using Inventor;
using Autodesk.Inventor.RFATranslator.Translate.Component;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IParameterExtractor
    {
        Component.Parameter Extract(global::Inventor.Parameter invParameter);
    }
}
