using Autodesk.Inventor.RFATranslator.Translate.Component;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// Builds the derived substitute data of a part or assembly document.
    /// </summary>
    internal interface IDerivedSubstituteDataExtractor
    {
        DerivedSubstituteData Extract(Document invDocument, object substituteGeometry, bool isSatSupported, int nRCEVer);
    }
}
