/*
 * Combines element registration with creation of parameters, connectors, links and descriptions,
 * and exposes the resulting DerivedSubstituteData.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    internal interface IDerivedSubstituteElementFactory: IElementRegister,IParameterFactory,IBIMConnectorFactory, IBIMConnectorLinkFactory,IBIMComponentDescriptionFactory
    {
        DerivedSubstituteData GetDerivedSubstituteData();
    }
}
