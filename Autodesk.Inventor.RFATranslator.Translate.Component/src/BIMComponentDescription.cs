namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The BIM description of the component; FamilyType names the family's single type.
    /// </summary>
    [Serializable]
    public class BIMComponentDescription
    {
        public string FamilyType { get; set; }

        /// <summary>
        /// The transform from the part's model frame to the family's frame that the orientation
        /// setting gives; the identity for the model origin.
        /// </summary>
        [XmlIgnore]
        public Matrix OrientationTransform { get; set; } = new Matrix();
    }
}
