using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    /// <summary>
    /// Reads the server, key manager and BIM data of part and assembly documents alike.
    /// </summary>
    internal static class InventorAPIUtils
    {
        public static InventorServer GetInventorServer(Document doc)
        {
            return doc.Parent;
        }

        public static ReferenceKeyManager GetReferenceKeyManager(Document doc)
        {
            return doc.ReferenceKeyManager;
        }

        /// <summary>
        /// The part that holds the assembly's parameters and BIM data.
        /// </summary>
        public static PartDocument GetDataDocument(AssemblyDocument asmDoc)
        {
            return asmDoc.DataDocument;
        }

        /// <summary>
        /// Returns null when the document has no BIM component.
        /// </summary>
        public static BIMComponent GetBIMComponent(Document doc)
        {
            PartDocument partDoc = doc is AssemblyDocument ? GetDataDocument((AssemblyDocument)doc) : doc as PartDocument;
            return partDoc?.ComponentDefinition.BIMComponent;
        }
    }
}
