/*
 * Contract for extracting appearances data from an Inventor part document.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IAppearancesExtractor
    {
        AppearancesData Extract(PartDocument invPartDoc);
    }
}
