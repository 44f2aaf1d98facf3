/*
 * Converts extracted elements to Revit units, choosing the conversion by each element's runtime
 * type. Parameters get their value and formula rewritten through the injected utilities; other
 * objects go to the matching Units overload, and those without one are skipped.
 */
using System;

using Autodesk.Inventor.RFATranslator.Translate.Component;
using static Autodesk.Inventor.RFATranslator.Translate.Component.Element;
using static Autodesk.Inventor.RFATranslator.Translate.Component.Feature;
using static Autodesk.Inventor.RFATranslator.Translate.Component.Geometry;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    class ElementUnitConvertVisitor : IVisitor
    {

        private IParameterUtils _paramUtils;

        public ElementUnitConvertVisitor(IParameterUtils paramUtils)
        {
            _paramUtils = paramUtils;
        }

        public void Visit(object element)
        {
            try
            {
                // Dynamic dispatch picks the overload by runtime type, so Parameter instances
                // reach the Parameter overload and everything else reaches the object overload.
                VisitActual((dynamic)element);
            }
            catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException)
            {
                //no concern for unknown param
            }
            catch(Exception ex)
            {
                // Keeps the original failure as the inner exception.
                throw new ApplicationException("ElementUnitConvertVisitor", ex);
            }

        }

        private void VisitActual(Parameter parameter)
        {
            //need not to change the view-scale so far for no usage in Revit Family
            if(parameter.Units != Parameter.UnitsType.ViewScale &&
              parameter.Units != Parameter.UnitsType.ViewScaleInverse)
            {
                parameter.NumericalValue =
                    _paramUtils.InvDatabaseUnitsToRevitStandardUnits(parameter.NumericalValue, parameter.Units);
            }
            // Runs regardless of the unit check, so view-scale formulas are still rewritten.
            if (parameter.IsFormulaExpression)
                parameter.Expression = _paramUtils.InvExpressionToRevit(parameter.Expression);
        }

        private void VisitActual(object geometry)
        {
            // If Units has no overload for this type, the resulting binder exception is swallowed
            // by Visit.
            Units.ConvertToRevitDatabaseUnit((dynamic)geometry);
        }
    }
}
