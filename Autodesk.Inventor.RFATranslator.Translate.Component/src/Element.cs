namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    /// <summary>
    /// Base of every registered model object. Id stays InvalidId until a factory registers it.
    /// </summary>
    [Serializable]
    public abstract class Element
    {
        public const uint InvalidId = 0;

        protected Element()
        {
        }

        public uint Id { get; set; }

        public virtual void Accept(IVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
