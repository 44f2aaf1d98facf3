namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A named value; when IsFormulaExpression is set, Expression refers to other parameters by name.
    /// NumericalValue is in database units.
    /// </summary>
    [Serializable]
    public class Parameter : Element
    {
        public string Name { get; set; }

        public string Expression { get; set; }

        public bool IsFormulaExpression { get; set; }

        public double NumericalValue { get; set; }

        public Parameter.UnitsType Units { get; set; }

        public bool NeedExportToRevit { get; set; }

        /// <summary>
        /// Ids of the parameters whose formulas refer to this one.
        /// </summary>
        public List<uint> Dependents { get; set; } = new List<uint>();

        public void AddDependent(Parameter dependent)
        {
            if (!this.Dependents.Contains(dependent.Id))
            {
                this.Dependents.Add(dependent.Id);
            }
        }

        public enum UnitsType
        {
            Unknown = 0,
            Unitless = 1,
            Length = 2,
            Angle = 3,
            Area = 4,
            Volume = 5,
            Mass = 6,
            ViewScale = 7,
            ViewScaleInverse = 8
        }
    }
}
