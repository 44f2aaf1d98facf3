namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    /// <summary>
    /// Settings of an IFC file made from DerivedSubstituteData; the broker reads them as XML.
    /// </summary>
    [Serializable]
    public class DerivedSubstituteIFCExportSettings : RevitExportSettings
    {
        public DerivedSubstituteData Data { get; set; }
    }
}
