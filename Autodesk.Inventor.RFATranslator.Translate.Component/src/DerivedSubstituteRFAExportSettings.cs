namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    /// <summary>
    /// Settings of a static family made from DerivedSubstituteData; the broker reads them as XML.
    /// </summary>
    [Serializable]
    public class DerivedSubstituteRFAExportSettings : RFAExportSettings
    {
        public DerivedSubstituteData Data { get; set; }
    }
}
