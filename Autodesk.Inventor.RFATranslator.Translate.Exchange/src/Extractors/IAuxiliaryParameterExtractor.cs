using Autodesk.Inventor.RFATranslator.Translate.Component;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
/// <summary>
/// Builds derived parameters under new names from a source parameter, or from a raw database-unit
/// value and a units type.
/// </summary>
internal interface IAuxiliaryParameterExtractor
{
    /// <summary>
    /// Extract auxiliary units parameter from source parameter. 
    /// </summary>
    /// <param name="sourceParameter">Source parameter to extract.</param>
    /// <returns>A Parameter in the target model.</returns>
    Parameter Extract(Parameter sourceParameter, double factor, string newName);

    /// <summary>
    /// Extract auxiliary units parameter from parameters values and types. 
    /// </summary>
    /// <param name="valueInDBUnits">Value in Database units.</param>
    /// <param name="eUnitsType">The units type.</param>
    /// <returns>A Parameter in the target model.</returns>
    Parameter Extract(double valueInDBUnits, Parameter.UnitsType eUnitsType, string newParameterName);

}
}
