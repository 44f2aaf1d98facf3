namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    /// <summary>
    /// A direction that always has unit length. Not a Vector, so unit conversion leaves it alone.
    /// </summary>
    [Serializable]
    public class UnitVector
    {
        private Vector _value = new Vector { Z = 1.0 };

        public double X =>
            this._value.X;

        public double Y =>
            this._value.Y;

        public double Z =>
            this._value.Z;

        /// <summary>
        /// Stores v normalized.
        /// </summary>
        public void SetValue(Vector v)
        {
            this._value = v.Normalize();
        }

        public Vector TransformBy(Matrix m) =>
            this._value.TransformBy(m);
    }
}
