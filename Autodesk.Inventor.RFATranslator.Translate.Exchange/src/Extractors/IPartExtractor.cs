namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// Extracts or only checks one part document.
    /// </summary>
    internal interface IPartExtractor
    {
        Component.Part Extract(global::Inventor.PartDocument invPartDocument, int nRCEVer);

        void Check(global::Inventor.PartDocument invPartDocument);
    }
}
