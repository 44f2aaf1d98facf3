/*
 * Processes a whole Inventor Parameters collection; Extract returns nothing, so it produces its
 * results only through side effects.
 */
using Inventor;

using Parameters = Inventor.Parameters;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IParametersExtractor
    {
        void Extract(global::Inventor.Parameters invParameters);
    }
}
