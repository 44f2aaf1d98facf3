/*
 * Registers created elements, with overloads for planar faces, for reference planes flagged as
 * coordinate system elements, and for parameters, and gives access to the parameter manager.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;


namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    internal interface IElementRegister
    {
        void RegisterElement(Element element);

        void RegisterElement(PlanarFace planarFace);

        void RegisterElement(ReferencePlane referencePlane, bool isCoordinateSystemElement);

        void RegisterElement(Parameter parameter);

        ParameterManager GetParameterManager();
    }
}
