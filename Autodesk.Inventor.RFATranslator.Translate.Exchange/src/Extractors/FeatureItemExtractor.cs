/*
 * Translates two Inventor enum values used by the feature extractors into the component model's
 * Feature enums. Both methods are stateless switch expressions over their argument; LoftExtractor,
 * for example, maps its loft's Operation through ExtractOperationType.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Inventor;
using ErrorCode = Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions.ErrorCode;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// Maps the Inventor feature operation and extent direction to the neutral enums; any other
    /// value, such as an intersect operation, throws FeatureItemExtractorException.
    /// </summary>
    internal class FeatureItemExtractor : IFeatureItemExtractor
    {
        /// <summary>
        /// Only new-body, join and cut map. The exception's message names the rejected value, and
        /// its ErrorExtractFeatureItem code lets a caller report the failure.
        /// </summary>
        public Feature.OperationType ExtractOperationType(PartFeatureOperationEnum invFeatureOperation) =>
            invFeatureOperation switch
            {
                PartFeatureOperationEnum.kNewBodyOperation => Feature.OperationType.NewBody,
                PartFeatureOperationEnum.kJoinOperation => Feature.OperationType.Join,
                PartFeatureOperationEnum.kCutOperation => Feature.OperationType.Cut,
                _ => throw new FeatureItemExtractorException($"FeatureItemExtractor: unsupported operation {invFeatureOperation}", ErrorCode.ErrorExtractFeatureItem)
            };

        /// <summary>
        /// Symmetric stays a single value rather than being split into a positive and a negative
        /// extent.
        /// </summary>
        public Feature.FeatureExtentDirection ExtractExtentDirection(PartFeatureExtentDirectionEnum invFeatureExtentDirection) =>
            invFeatureExtentDirection switch
            {
                PartFeatureExtentDirectionEnum.kPositiveExtentDirection => Feature.FeatureExtentDirection.Positive,
                PartFeatureExtentDirectionEnum.kNegativeExtentDirection => Feature.FeatureExtentDirection.Negative,
                PartFeatureExtentDirectionEnum.kSymmetricExtentDirection => Feature.FeatureExtentDirection.Symmetric,
                _ => throw new FeatureItemExtractorException($"FeatureItemExtractor: unsupported extent direction {invFeatureExtentDirection}", ErrorCode.ErrorExtractFeatureItem)
            };
    }
}
