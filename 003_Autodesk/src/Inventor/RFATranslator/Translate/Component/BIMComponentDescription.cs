namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    /// <summary>
    /// The BIM description of the component; FamilyType names the family's single type.
    /// </summary>
    [Serializable]
    public class BIMComponentDescription
    {
        public string FamilyType { get; set; }
    }
}
