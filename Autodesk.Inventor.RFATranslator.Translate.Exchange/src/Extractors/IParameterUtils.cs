/*
 * Helpers that carry Inventor parameter units, values and expressions over into Revit form.
 */
using Inventor;

using Parameter = Autodesk.Inventor.RFATranslator.Translate.Component.Parameter;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IParameterUtils
    {
        string InvSymbolForInvDatabaseUnits(Parameter.UnitsType eUnitsType);
        Parameter.UnitsType InvUnitsToUnitType(string units);
        /// <summary>
        /// Converts a value held in Inventor database units into Revit standard units for the given
        /// unit type.
        /// </summary>
        double InvDatabaseUnitsToRevitStandardUnits(double inputValue, Parameter.UnitsType eUnitsType);

        string InvExpressionToRevit(string inputExpression);
         
        /// <summary>
        /// Also returns, through the out argument, the unit type that the input units resolved to.
        /// </summary>
        string InvConstExpressionToRevit(double inputValue, string inputUnits,out Parameter.UnitsType eUnitsType);

        bool HasDrivenByParameters(string inputExpression);

        object GetValueFromExpression(string inputExpression, UnitsTypeEnum unitsType);
    }
}
