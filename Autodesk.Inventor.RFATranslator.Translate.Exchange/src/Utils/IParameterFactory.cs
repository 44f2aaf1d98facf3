/*
 * Creates a new component Parameter without taking any input.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;


namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    internal interface IParameterFactory
    {
        Parameter CreateParameter();
    }
}
