/*
 * Converts one Inventor PathEntity into a component PathEntity.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Inventor;

using CurveTypeEnum = Inventor.CurveTypeEnum;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IPathEntityExtractor
    {
        Component.PathEntity Extract(global::Inventor.PathEntity invPathEntity);
    }
}
