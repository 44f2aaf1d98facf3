namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// Marks the material extractor; nothing calls it, so it has no members.
    /// </summary>
    internal interface IMaterialExtractor
    {
    }
}
