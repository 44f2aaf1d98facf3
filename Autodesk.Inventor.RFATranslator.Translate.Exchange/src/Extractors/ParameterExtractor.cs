/*
 * Turns one Inventor parameter into a component Parameter, reusing one already mapped to the same
 * Inventor object so each is extracted once. A new parameter takes its name, model value, units
 * and an expression whose form depends on whether other parameters drive it. It is registered and
 * mapped to the Inventor object only after every field is set. Each extraction has its own log
 * node, and failures are reported there before the exception leaves.
 */
using System.Runtime.InteropServices;
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// An extractor for turning an Inventor parameter into a parameter of the target model, mapped
    /// to the Inventor parameter so that other extractors can find it.
    /// </summary>
    internal class ParameterExtractor : IParameterExtractor
    {
        IElementRegister                     _elementRegister;
        IParameterFactory                    _parameterFactory;
        IInventorObjectManager               _inventorObjectManager;
        IParameterUtils                      _paramUtils;
        IExtractorLogWriter                  _logWriter;

        public ParameterExtractor(IElementRegister elementRegister,
                                  IParameterFactory parameterFactory,
                                  IInventorObjectManager inventorObjectManager,
                                  IParameterUtils paramUtils,
                                  IExtractorLogWriter logWriter)
        {
            _elementRegister = elementRegister;
            _parameterFactory = parameterFactory;
            _inventorObjectManager = inventorObjectManager;
            _paramUtils = paramUtils;
            _logWriter = logWriter;
        }

        /// <summary>
        /// A formula keeps its Inventor expression (ElementUnitConvertVisitor rewrites it later);
        /// a constant gets its database-unit value written as a Revit expression.
        /// </summary>
        public Parameter Extract(global::Inventor.Parameter invParameter)
        {
            // A null argument throws before any log node is opened, so nothing is reported for it.
            if (null == invParameter)
            {
                throw new ParameterExtractorException(
                    "Argument is null: invParameter");
            }

            // A cached hit returns at once without a log node of its own, which keeps repeated
            // requests from creating duplicate parameters.
            Parameter parameter = _inventorObjectManager.FindElementByInventorObject<Parameter>(invParameter);
            if (null != parameter)
            {
                return parameter;
            }

            // Stays InvalidId unless extraction succeeds, so a failed parameter closes its log
            // node with InvalidId.
            uint parameterId = Element.InvalidId;
            _logWriter.StartLog("Parameter", invParameter);
            try
            {
                try
                {
                    parameter = _parameterFactory.CreateParameter();
                    parameter.Name = invParameter.Name;
                    parameter.NumericalValue = invParameter.ModelValue;
                    // An expression naming another parameter, such as "d0 * 2", counts as a
                    // formula; "PI * 2 cm" does not, since PI is treated as a constant.
                    parameter.IsFormulaExpression = _paramUtils.HasDrivenByParameters(invParameter.Expression);
                    if (parameter.IsFormulaExpression)
                    {
                        parameter.Expression = invParameter.Expression;
                        parameter.Units = _paramUtils.InvUnitsToUnitType(invParameter.Units);
                    }
                    else
                    {
                        // ModelValue is in database units, so 0.5 with units "deg" becomes Angle
                        // and "0.5 rad", which is written as 28.6478897565412°.
                        parameter.Expression = _paramUtils.InvConstExpressionToRevit(parameter.NumericalValue, invParameter.Units, out Parameter.UnitsType units);
                        parameter.Units = units;
                    }

                    // Registered only when complete, so a failed parameter never reaches the
                    // parameter manager.
                    _elementRegister.RegisterElement(parameter);
                    // Maps the Inventor object to the new Id, which is what lets the lookup at the
                    // top find this parameter next time.
                    _inventorObjectManager.RegisterInventorObjectId(invParameter, parameter.Id);

                    parameterId = parameter.Id;
                    return parameter;
                }
                catch (COMException ex)
                {
                    // Only COM errors are wrapped here; any other exception type leaves
                    // unreported, though EndLog still runs.
                    throw new ParameterExtractorException("Inventor API error.", ex, Component.ErrorDefinitions.ErrorCode.ExtractParameter);
                }
            }
            catch (ParameterExtractorException ex)
            {
                _logWriter.ReportError(ex.ErrorCode, ex.Message);
                throw;
            }
            finally
            {
                _logWriter.EndLog(parameterId);
            }
        }
    }
}
