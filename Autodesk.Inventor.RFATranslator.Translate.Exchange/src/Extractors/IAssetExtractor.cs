/*
 * Contract converting an Inventor asset into a component Asset.
 */
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IAssetExtractor
    {
        Component.Asset Extract(Asset invAsset);
    }
}
