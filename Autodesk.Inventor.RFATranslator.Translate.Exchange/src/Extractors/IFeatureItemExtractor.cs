/*
 * Maps two Inventor feature enums, operation and extent direction, to the nested enums on the
 * component Feature class.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IFeatureItemExtractor
    {
        Feature.OperationType ExtractOperationType(PartFeatureOperationEnum invFeatureOperation);

        Feature.FeatureExtentDirection ExtractExtentDirection(PartFeatureExtentDirectionEnum invFeatureExtentDirection);
    }
}
