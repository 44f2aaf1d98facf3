using System.Globalization;
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// An extractor for creating an auxiliary parameter.
    /// </summary>
    internal class AuxiliaryParameterExtractor : IAuxiliaryParameterExtractor
    {
        #region Private Member Variables

        IElementRegister                     _elementRegister;
        IParameterFactory                    _parameterFactory;
        IParameterUtils                      _paramUtils;
        IExtractorLogWriter                  _logWriter;

        #endregion 

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="elementRegister">IElementRegister.</param>
        /// <param name="parameterFactory">IParameterFactory.</param>
        /// <param name="paramUtils">IParameterUtils.</param>
        /// <param name="logWriter">ExtractorLogWriter.</param>
        public AuxiliaryParameterExtractor(IElementRegister elementRegister,
                                           IParameterFactory parameterFactory, 
                                           IParameterUtils paramUtils,
                                           IExtractorLogWriter logWriter)
        {
            _elementRegister = elementRegister;
            _parameterFactory = parameterFactory;
            _paramUtils = paramUtils;
            _logWriter = logWriter;
        }

        #endregion

        /// <summary>
        /// This method creates an auxiliary parameter.
        /// </summary>
        /// <param name="sourceParameter">The specified original Parameter.</param>
        /// <param name="factor">The need to multiply by.</param>
        /// <param name="newParameterName">The name of newly created parameter.</param>
        /// <returns>The created auxiliary parameter.</returns>
        public Parameter Extract(Parameter sourceParameter, double factor, string newParameterName)
        {
            if (null == sourceParameter)
            {
                throw new ParameterExtractorException(
                    "Argument is null: invParameter");
            }

            Parameter parameter = _parameterFactory.CreateParameter();
            // register soon, to avoid multiple extracting this parameter
            _elementRegister.RegisterElement(parameter);  

            // The name gets an index where needed so it does not clash with existing parameter
            // names.
            string validName = _elementRegister.GetParameterManager().GetValidParameterNameWithIndex(newParameterName);
            parameter.Name = validName;
            parameter.IsFormulaExpression = true;
            // A factor of -1 gives "-Name"; any other gives for example "2.5 ul * Name", where ul
            // marks the factor as unitless.
            parameter.Expression = (factor.IsAlmostEqualTo(-1) ? "-" : factor.ToString(CultureInfo.InvariantCulture) + " ul * ") + sourceParameter.Name;
            // The numerical value is kept in step with the formula, for example factor 2 and
            // source 3 gives 6.
            parameter.NumericalValue = factor * sourceParameter.NumericalValue;
            parameter.Units = sourceParameter.Units;
            parameter.NeedExportToRevit = true;
            // Registering the dependency ties the new parameter to the source, so it follows the
            // source's changes.
            sourceParameter.AddDependent(parameter);

            _logWriter.StartLog("Parameter", parameter);
            _logWriter.EndLog(parameter.Id);

            return parameter;
        }

        /// <summary>
        /// This method creates an auxiliary parameter.
        /// </summary>
        /// <param name="valueInDBUnits">The specified value that has been converted to the Revit database length unit.</param>
        /// <param name="eUnitsType">A UnitsType object contains type information about the value.</param>
        /// <param name="newParameterName">The name of newly created parameter.</param>
        /// <returns>The created auxiliary parameter.</returns>
        public Parameter Extract(double valueInDBUnits, Parameter.UnitsType eUnitsType, string newParameterName)
        {

            Parameter parameter = _parameterFactory.CreateParameter();
            // register soon, to avoid multiple extracting this parameter
            _elementRegister.RegisterElement(parameter);  

            string validName = _elementRegister.GetParameterManager().GetValidParameterNameWithIndex(newParameterName);
            parameter.Name = validName;
            parameter.IsFormulaExpression = false;
            // The expression carries the value with the database unit symbol, so it is a constant,
            // not a formula.
            parameter.Expression = valueInDBUnits.ToString(CultureInfo.InvariantCulture) + " " + _paramUtils.InvSymbolForInvDatabaseUnits(eUnitsType);
            parameter.NumericalValue = valueInDBUnits;
            parameter.Units = eUnitsType;
            parameter.NeedExportToRevit = true;

            _logWriter.StartLog("Parameter", parameter);
            _logWriter.EndLog(parameter.Id);

            return parameter;
        }

    }  // End class
}  // End namespace
