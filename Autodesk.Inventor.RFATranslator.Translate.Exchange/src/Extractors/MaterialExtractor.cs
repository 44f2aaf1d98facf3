namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// Declares the material extractor type; nothing calls it, so it has no members.
    /// </summary>
    internal class MaterialExtractor : IMaterialExtractor
    {
    }
}
