/*
 * Two-way registry between Inventor objects and numeric element ids, with a separate id map for
 * assets and typed lookups that return Element subclasses.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    internal interface IInventorObjectManager
    {
        void RegisterInventorObjectId(object obj, uint id);

        uint FindInventorObjectId(object obj);

        Element FindElementByInventorObject(object obj);

        void RegisterInventorAssetObjectId(global::Inventor.Asset asset, uint id);

        uint FindInventorAssetObjectId(global::Inventor.Asset asset);

        Asset FindAssetByInventorObject(global::Inventor.Asset asset);

        Element FindElementById(uint id);

        /// <summary>
        /// The generic overloads narrow the found element to T, which must derive from Element.
        /// </summary>
        T FindElementByInventorObject<T>(object obj) where T : Element;

        T FindElementById<T>(uint id) where T : Element;
    }
}
