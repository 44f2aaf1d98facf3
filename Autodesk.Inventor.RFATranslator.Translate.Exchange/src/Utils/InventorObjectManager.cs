/*
 * Keeps two tables keyed by reference, one for host objects and one for host assets, each mapping
 * to a uint element id; the Register methods fill them. The Find methods look the object up in its
 * table and pass the id to the ElementManager given at construction, which returns the element.
 * Registering an object again replaces its id. A lookup of anything unregistered passes
 * Element.InvalidId on to the element manager.
 */
using System.Collections.Generic;
using Autodesk.Inventor.RFATranslator.Translate.Component;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    /// <summary>
    /// Maps host objects and assets to element ids and resolves the ids through the element manager.
    /// Host objects keep their identity while a document is read, so they are keyed by reference.
    /// </summary>
    internal class InventorObjectManager : IInventorObjectManager
    {
        /// <summary>
        /// ReferenceEqualityComparer means only the very same instance finds its id; two host
        /// objects that are equal by Equals still get separate entries.
        /// </summary>
        private Dictionary<object, uint> _objectIds = new Dictionary<object, uint>(ReferenceEqualityComparer.Instance);
        private Dictionary<global::Inventor.Asset, uint> _assetIds = new Dictionary<global::Inventor.Asset, uint>(ReferenceEqualityComparer.Instance);
        private ElementManager _elementManager;

        public InventorObjectManager(global::Inventor.ReferenceKeyManager referenceKeyManager, ElementManager elementManager)
        {
            _elementManager = elementManager;
        }

        public void RegisterInventorObjectId(object obj, uint id)
        {
            // The indexer overwrites, so registering one instance twice keeps the last id instead
            // of throwing as Add would.
            _objectIds[obj] = id;
        }

        /// <summary>
        /// Returns Element.InvalidId for a null or unregistered object.
        /// </summary>
        public uint FindInventorObjectId(object obj)
        {
            return obj != null && _objectIds.TryGetValue(obj, out uint id) ? id : Element.InvalidId;
        }

        public Element FindElementByInventorObject(object obj)
        {
            // Chains the two lookups, so a null or unregistered object reaches the element manager
            // as Element.InvalidId.
            return FindElementById(FindInventorObjectId(obj));
        }

        public void RegisterInventorAssetObjectId(global::Inventor.Asset asset, uint id)
        {
            _assetIds[asset] = id;
        }

        public uint FindInventorAssetObjectId(global::Inventor.Asset asset)
        {
            return asset != null && _assetIds.TryGetValue(asset, out uint id) ? id : Element.InvalidId;
        }

        public Asset FindAssetByInventorObject(global::Inventor.Asset asset)
        {
            return FindElementById<Asset>(FindInventorAssetObjectId(asset));
        }

        public Element FindElementById(uint id)
        {
            return _elementManager.FindElement(id);
        }

        public T FindElementByInventorObject<T>(object obj) where T : Element
        {
            return FindElementById<T>(FindInventorObjectId(obj));
        }

        public T FindElementById<T>(uint id) where T : Element
        {
            return _elementManager.FindElement<T>(id);
        }
    }
}
