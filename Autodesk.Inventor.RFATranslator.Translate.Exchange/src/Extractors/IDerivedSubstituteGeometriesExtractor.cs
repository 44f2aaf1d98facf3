using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// Exports the substitute geometry and returns the path of the written file.
    /// </summary>
    internal interface IDerivedSubstituteGeometriesExtractor
    {
        string Extract(Document invDoc, object substituteGeometry, bool isSatSupported);
    }
}
