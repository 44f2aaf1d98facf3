namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// Marks the sketch ellipse extractor; it has no members.
    /// </summary>
    internal interface ISketchEllipseExtractor
    {
    }
}
