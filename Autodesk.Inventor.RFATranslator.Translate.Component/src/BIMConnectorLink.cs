namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    /// <summary>
    /// Links the two BIMConnectors connectorId1 and connectorId2.
    /// </summary>
    [Serializable]
    public class BIMConnectorLink : Element
    {
        public uint connectorId1 { get; set; }

        public uint connectorId2 { get; set; }
    }
}
