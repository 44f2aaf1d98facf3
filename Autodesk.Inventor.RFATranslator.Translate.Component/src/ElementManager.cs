namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Registry of elements by the id their factory assigned.
    /// </summary>
    [Serializable]
    public class ElementManager
    {
        private Dictionary<uint, Element> _elements = new Dictionary<uint, Element>();

        /// <summary>
        /// The registered elements in the order they were registered.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Element> Elements =>
            this._elements.Values;

        public void RegisterElement(Element element)
        {
            this._elements[element.Id] = element;
        }

        /// <summary>
        /// Returns null for an unknown id.
        /// </summary>
        public Element FindElement(uint id)
        {
            this._elements.TryGetValue(id, out Element element);
            return element;
        }

        /// <summary>
        /// Returns null for an unknown id or an element of another type.
        /// </summary>
        public T FindElement<T>(uint id) where T : Element =>
            this.FindElement(id) as T;
    }
}
