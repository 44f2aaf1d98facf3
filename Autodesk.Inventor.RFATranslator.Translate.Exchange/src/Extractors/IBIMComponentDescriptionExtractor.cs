using Autodesk.Inventor.RFATranslator.Translate.Component;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// Extracts the BIM component description of a document.
    /// </summary>
    internal interface IBIMComponentDescriptionExtractor
    {
        Component.BIMComponentDescription Extract(ParameterManager parameterManager,
            global::Inventor.BIMComponentDescription invDescription, global::Inventor.Document invDocument, int nRCEVer);
    }
}
