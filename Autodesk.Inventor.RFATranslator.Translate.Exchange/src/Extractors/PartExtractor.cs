/*
 * Converts an Inventor part document into a Component.Part. Each call builds a fresh element
 * factory, an object manager that links the document's reference keys to the part's element
 * manager, and an extractor factory that gives every specialised extractor those same two objects.
 * Extract runs the extractors in a fixed order: parameters, BIM component description, features,
 * connectors and connector links, appearances, then parameter filtering and name normalization.
 * Check builds the same objects but only asks the features extractor to check the features. Both
 * methods turn COM failures into PartExtractorException, report that exception type to the log
 * writer before rethrowing, and close the log they opened.
 */
using System.Runtime.InteropServices;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Resources;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// The template type and log writer are the only state kept between calls, and every
    /// ComponentExtractorFactory created here receives them; element state starts empty on each
    /// call.
    /// </summary>
    internal class PartExtractor : IPartExtractor
    {
        public PartExtractor(Component.RFAExportSettings.RevitFamilyTemplateType revitFamilyTemplateType, IExtractorLogWriter logWriter)
        {
            _revitFamilyTemplateType = revitFamilyTemplateType;
            _logWriter = logWriter;
        }

        /// <summary>
        /// nRCEVer is passed unchanged to the BIM component description extractor and is not used
        /// anywhere else in this method.
        /// </summary>
        public Component.Part Extract(global::Inventor.PartDocument invPartDocument, int nRCEVer)
        {
            // A null document is rejected before StartLog, so no log entry is opened and the error
            // is not reported to the log writer.
            if(null == invPartDocument)
            {
                throw new PartExtractorException("Argument is null: invPartDocument");
            }

            _logWriter.StartLog("Part", invPartDocument);
            try
            {
                // The inner try wraps COM failures as PartExtractorException with InternalError so
                // the outer catch reports them; other exception types are not reported here,
                // though EndLog still runs.
                try
                {
                    PartElementFactory partElementFactory = new PartElementFactory();
                    // The part comes from the same factory the extractors use, so its
                    // ElementManager is the one the object manager and the extractors register
                    // elements into.
                    Component.Part partComponent = ((IPartElementFactory)partElementFactory).GetPart();

                    IInventorObjectManager inventorObjectManager = new InventorObjectManager(
                        invPartDocument.ReferenceKeyManager, partComponent.ElementManager);

                    IComponentExtractorFactory componentExtractorFactory = new ComponentExtractorFactory(
                        partElementFactory, inventorObjectManager, invPartDocument, _revitFamilyTemplateType, _logWriter);

                    //Extract parameters
                    var invPartCompDef = invPartDocument.ComponentDefinition;
                    componentExtractorFactory.GetParametersExtractor().
                        Extract(invPartCompDef.Parameters);
                    // Parameters are filled and their dependents resolved before the BIM
                    // description is read, because that extractor receives this ParameterManager.
                    partComponent.ParameterManager.ResolveDependents();

                    //Extract features
                    global::Inventor.BIMComponent invBIMComponent = invPartCompDef.BIMComponent;
                    IFeaturesExtractor featuresExtractor;
                    IAppearancesExtractor appearancesExtractor;

                    if (null != invBIMComponent) // In old Inventor files BIMComponent can be null
                    {
                        IBIMComponentDescriptionExtractor bimComponentDescriptionExtractor =
                            componentExtractorFactory.GetBIMComponentDescriptionExtractor();

                        partComponent.BIMComponentDescription = bimComponentDescriptionExtractor.Extract(
                            partComponent.ParameterManager, invBIMComponent.ComponentDescription,
                            invPartDocument as global::Inventor.Document, nRCEVer);
                    }

                    // The FamilyTypeStandard resource string is the fallback, and it is replaced
                    // only when a description was extracted; with a null BIMComponent the part
                    // keeps the standard value.
                    partComponent.SingleFamilyType = ErrorMessages.FamilyTypeStandard;
                    if (null != partComponent.BIMComponentDescription)
                    {
                        partComponent.SingleFamilyType = partComponent.BIMComponentDescription.FamilyType;
                    }

                    // Features are extracted whether or not a BIM component exists.
                    featuresExtractor = componentExtractorFactory.GetFeaturesExtractor();
                    partComponent.Features = featuresExtractor.Extract(invPartCompDef.Features, invPartDocument);

                    // Without a BIM component, Connectors and ConnectorLinks are not assigned and
                    // keep whatever the factory gave the new part.
                    if (null != invBIMComponent)
                    {
                        //Extract connectors
                        IConnectorsExtractor connectorsExtractor = componentExtractorFactory.GetConnectorsExtractor();
                        partComponent.Connectors = connectorsExtractor.Extract(
                            invBIMComponent.Connectors);

                        //Extract connector links
                        IConnectorLinksExtractor connectorLinksExtractor = componentExtractorFactory.GetConnectorLinksExtractor();
                        partComponent.ConnectorLinks = connectorLinksExtractor.Extract(
                            invBIMComponent.ConnectorLinks);
                    }

                    appearancesExtractor = componentExtractorFactory.GetAppearancesExtractor();
                    partComponent.AppearancesData = appearancesExtractor.Extract(invPartDocument);

                    // Filtering and name normalization run after every extractor has added its
                    // parameters, so they cover every parameter the part ends up with.
                    _logWriter.FilterExportedParameters(partComponent.ParameterManager);

                    partComponent.ParameterManager.NormalizeParameterNames();

                    return partComponent;
                }
                catch (COMException e)
                {
                    throw new PartExtractorException("Inventor API error.", e, Component.ErrorDefinitions.ErrorCode.InternalError);
                }
            }
            catch(PartExtractorException e)
            {
                // Reports once, then rethrows with throw; so the caller gets the same exception
                // object and error code.
                _logWriter.ReportError(e.ErrorCode, e.Message);
                throw;
            }
            finally
            {
                // EndLog runs on success and on every exception thrown after StartLog, so each log
                // start is matched by an end.
                _logWriter.EndLog();
            }
        }

        /// <summary>
        /// Check uses the same setup as Extract but reads no parameters, BIM data or appearances,
        /// and returns nothing; the features extractor's Check does the work.
        /// </summary>
        public void Check(global::Inventor.PartDocument invPartDocument)
        {
            if(null == invPartDocument)
            {
                throw new PartExtractorException("Argument is null: invPartDocument");
            }

            _logWriter.StartLog("Part", invPartDocument);
            try
            {
                try
                {
                    PartElementFactory partElementFactory = new PartElementFactory();
                    Component.Part partComponent = ((IPartElementFactory)partElementFactory).GetPart();

                    IInventorObjectManager inventorObjectManager = new InventorObjectManager(
                        invPartDocument.ReferenceKeyManager, partComponent.ElementManager);

                    IComponentExtractorFactory componentExtractorFactory = new ComponentExtractorFactory(
                        partElementFactory, inventorObjectManager, invPartDocument, _revitFamilyTemplateType, _logWriter);

                    //Check features
                    IFeaturesExtractor featuresExtractor = componentExtractorFactory.GetFeaturesExtractor();
                    featuresExtractor.Check(invPartDocument.ComponentDefinition.Features, invPartDocument);
                }
                catch (COMException e)
                {
                    throw new PartExtractorException("Inventor API error.", e, Component.ErrorDefinitions.ErrorCode.InternalError);
                }
            }
            catch (PartExtractorException e)
            {
                _logWriter.ReportError(e.ErrorCode, e.Message);
                throw;
            }
            finally
            {
                _logWriter.EndLog();
            }
        }

        private Component.RFAExportSettings.RevitFamilyTemplateType _revitFamilyTemplateType;
        private IExtractorLogWriter _logWriter;
    }
}
