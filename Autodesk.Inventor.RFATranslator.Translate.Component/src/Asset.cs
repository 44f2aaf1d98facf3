namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    /// <summary>
    /// An appearance asset; BinaryStream holds the host's asset data.
    /// </summary>
    [Serializable]
    public class Asset : Element
    {
        public string Name { get; set; }

        public string DisplayName { get; set; }

        public byte[] BinaryStream { get; set; }

        public string ReferenceLabel { get; set; }
    }
}
