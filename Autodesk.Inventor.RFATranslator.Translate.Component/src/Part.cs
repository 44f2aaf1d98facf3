namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The result of a part extraction.
    /// </summary>
    [Serializable]
    public class Part
    {
        private ElementManager _elementManager = new ElementManager();
        private ParameterManager _parameterManager = new ParameterManager();

        public ElementManager ElementManager =>
            this._elementManager;

        public ParameterManager ParameterManager =>
            this._parameterManager;

        public BIMComponentDescription BIMComponentDescription { get; set; }

        public string SingleFamilyType { get; set; }

        public System.Collections.Generic.IEnumerable<Feature> Features { get; set; }

        public System.Collections.Generic.IEnumerable<BIMConnector> Connectors { get; set; }

        public System.Collections.Generic.IEnumerable<BIMConnectorLink> ConnectorLinks { get; set; }

        public AppearancesData AppearancesData { get; set; }

        /// <summary>
        /// The transform from the part's model frame to the family's frame, from the BIM
        /// description; the identity without one.
        /// </summary>
        public Matrix OrientationTransform =>
            this.BIMComponentDescription?.OrientationTransform ?? new Matrix();

        /// <summary>
        /// Applies the rotation of OrientationTransform to v.
        /// </summary>
        public Vector TransformByOrientation(Vector v) =>
            v.TransformBy(this.OrientationTransform);
    }
}
