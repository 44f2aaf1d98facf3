/*
 * Reads the direction vector and origin point of an Inventor BIM connector definition through the
 * injected vector and point extractors and packs them into an AbsoluteConnectorLocation, returned
 * as its BIMConnectorLocation base. Every handled failure, whether from Inventor COM or from
 * either extractor, is rethrown as ConnectorDefinitionBaseExtractorException with
 * ErrorCode.INVENTOR_VALUE_NULL and the original kept as inner exception.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using static Autodesk.Inventor.RFATranslator.Translate.Component.BIMConnector;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Resources;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal class AbsoluteConnectorLocationExtractor : IConnectorLocationExtractor
    {
        private IVectorExtractor _vectorExtractor;
        private IPointExtractor _pointExtractor;

        /// <summary>
        /// Both extractors are stored as given without null checks; Extract uses the vector one for
        /// Direction and the point one for Origin.
        /// </summary>
        public AbsoluteConnectorLocationExtractor(IVectorExtractor vectorExtractor, IPointExtractor pointExtractor)
        {
            _vectorExtractor = vectorExtractor;
            _pointExtractor = pointExtractor;
        }

        /// <summary>
        /// Extract absolute connector location data from an Inventor BIMConnectorDefinition object.
        /// </summary>
        /// <param name="invBIMConnectorDefinition">The input Inventor BIMConnectorDefinition object.</param>
        /// <returns>An AbsoluteConnectorLocation object.</returns>
        public BIMConnectorLocation Extract(global::Inventor.BIMConnectorDefinition invBIMConnectorDefinition)
        {
            AbsoluteConnectorLocation ac_loc = new AbsoluteConnectorLocation();

            try
            {
                // Direction is read before Origin, so when this step fails Origin is never read
                // and the partly filled object is dropped.
                ac_loc.Direction = _vectorExtractor.Extract(invBIMConnectorDefinition.Direction);
                ac_loc.Origin = _pointExtractor.Extract(invBIMConnectorDefinition.Origin);
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // The four handlers differ only in message; all share the same error code.
                throw new ConnectorDefinitionBaseExtractorException("Inventor API failed to read common connector definition data.", ex, ErrorCode.INVENTOR_VALUE_NULL);
            }
            catch (VectorExtractorException ex)
            {
                throw new ConnectorDefinitionBaseExtractorException("Failed to extract direction of connector definition.", ex, ErrorCode.INVENTOR_VALUE_NULL);
            }
            catch (PointExtractorException ex)
            {
                throw new ConnectorDefinitionBaseExtractorException("Failed to extract origin point of connector definition.", ex, ErrorCode.INVENTOR_VALUE_NULL);
            }
            catch (System.ApplicationException ex)
            {
                // The vector and point extractor handlers sit above this one, which C# requires if
                // either type derives from ApplicationException.
                throw new ConnectorDefinitionBaseExtractorException("Failed to read common connector definition data.", ex, ErrorCode.INVENTOR_VALUE_NULL);
            }

            return ac_loc;
        }
    }
}
