namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// What a static family or IFC file is made from: the exported CAD file, the parameters, the
    /// connectors and the BIM description. It goes to the broker as XML, which leaves out the
    /// ElementManager.
    /// </summary>
    [Serializable]
    public class DerivedSubstituteData
    {
        private ElementManager _elementManager = new ElementManager();

        [XmlIgnore]
        public ElementManager ElementManager =>
            this._elementManager;

        public ParameterManager ParameterManager { get; set; } = new ParameterManager();

        public string CADFilePath { get; set; }

        public List<BIMConnector> Connectors { get; set; }

        public List<BIMConnectorLink> ConnectorLinks { get; set; }

        public BIMComponentDescription BimComponentDescription { get; set; }

        public string SingleFamilyType { get; set; }
    }
}
