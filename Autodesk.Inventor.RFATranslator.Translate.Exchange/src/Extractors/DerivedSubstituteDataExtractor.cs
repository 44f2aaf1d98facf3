/*
 * Builds a DerivedSubstituteData model from an Inventor part or assembly document by running a
 * chain of extractors created by one component extractor factory. Parameters are extracted and
 * their dependents resolved first. Geometry is then exported to a SAT or DWG file whose path is
 * stored. Last, if the document has a BIM component, its connectors, connector links and component
 * description are read; the description extractor reads the already filled parameter manager. The
 * family type defaults to ErrorMessages.FamilyTypeStandard unless a description supplies one, and
 * parameter names are filtered for export and then normalized. StartLog and EndLog on the log
 * writer bracket the run.
 */
using System;
using System.Runtime.InteropServices;
using Inventor;
using Autodesk.Inventor.RFATranslator.Translate.Component;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using DerivedSubstituteException = Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils.DerivedSubstituteDataExtractorException;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Resources;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal class DerivedSubstituteDataExtractor : IDerivedSubstituteDataExtractor
    {
        private IExtractorLogWriter _logWriter;

        public DerivedSubstituteDataExtractor(IExtractorLogWriter logWriter)
        {
            _logWriter = logWriter;
        }

        /// <summary>
        /// Extract Inventor B360 DerivedSubstituteData from Inventor document
        /// </summary>
        /// <param name="invDocument">The Inventor document</param>
        /// <param name="substituteGeometry">The Inventor document containing substitute geometry</param>
        /// <param name="isSatSupported">If the export file is SAT or DWG</param>
        /// <param name="nRCEVer">The Native Revit Categoru Extractor Version</param>
        /// <returns>The Inventor B360 DerivedSubstituteData</returns>
        public DerivedSubstituteData Extract(Document invDocument, Object substituteGeometry, bool isSatSupported, int nRCEVer)
        {
            // Argument checks run before StartLog and outside the try, so their exceptions are
            // neither reported to the log writer nor followed by EndLog. substituteGeometry may be
            // null, but when given it must be a PartDocument.
            if (invDocument == null)
            {
                throw new DerivedSubstituteException("Argument is null: invDocument");
            }
            else if (!(invDocument is PartDocument) && !(invDocument is AssemblyDocument))
            {
                throw new DerivedSubstituteException("Argument is invalid: invDocument");
            }
            else if (substituteGeometry != null && !(substituteGeometry is PartDocument))
            {
                throw new DerivedSubstituteException("Argument is invalid: substituteGeometry");
            }

            InventorServer invServer = InventorAPIUtils.GetInventorServer(invDocument);
            // A document whose server cannot be obtained is reported as an invalid invDocument
            // argument.
            if (invServer == null)
            {
                throw new DerivedSubstituteException("Argument is invalid: invDocument");
            }

            _logWriter.StartLog("DerivedSubstituteData", invDocument);
            try
            {
                try
                {
                    IDerivedSubstituteElementFactory elementFactory = new DerivedSubstituteElementFactory();
                    DerivedSubstituteData derivedSubstituteData = elementFactory.GetDerivedSubstituteData();

                    // This one object manager links the document's reference key manager to the
                    // data's element manager, and the factory hands it to every extractor it
                    // creates.
                    IInventorObjectManager invObjMng = new InventorObjectManager(InventorAPIUtils.GetReferenceKeyManager(invDocument), derivedSubstituteData.ElementManager);

                    // Prepare the component extractor factory
                    IDerivedSubstituteComponentExtractorFactory componentExtractorFactory = new DerivedSubstituteComponentExtractorFactory(elementFactory, invObjMng, invDocument, _logWriter);

                    // Extract the parameterManager
                    IParametersExtractor paramsExtractor = componentExtractorFactory.GetParametersExtractor();
                    // Parts read parameters from their own component definition; assemblies read
                    // them from the document InventorAPIUtils.GetDataDocument returns for them.
                    Parameters defParams = null;
                    if (invDocument is PartDocument)
                    {
                        defParams = (invDocument as PartDocument).ComponentDefinition.Parameters;
                    }
                    else if (invDocument is AssemblyDocument)
                    {
                        defParams = InventorAPIUtils.GetDataDocument(invDocument as AssemblyDocument).ComponentDefinition.Parameters;
                    }
                    paramsExtractor.Extract(defParams);
                    // Dependents are resolved right after all parameters are added and before the
                    // component description extractor reads the parameter manager.
                    derivedSubstituteData.ParameterManager.ResolveDependents();

                    // The silent-operation scope is disposed as soon as the geometry export
                    // returns, so connector extraction runs outside it.
                    using (var silent = new SetSilentOperation(invServer))
                    {
                        IDerivedSubstituteGeometriesExtractor GeoExtractor = componentExtractorFactory.GetGeometriesExtractor();
                        derivedSubstituteData.CADFilePath = GeoExtractor.Extract(invDocument, substituteGeometry, isSatSupported);
                    }

                    // Extract connectors
                    var comp = InventorAPIUtils.GetBIMComponent(invDocument);
                    // Without a BIM component, the connector, link and description properties stay
                    // as the factory created them, and the family type keeps its default.
                    if (comp != null)
                    {
                        IConnectorsExtractor connsExtractor = componentExtractorFactory.GetConnectorsExtractor();
                        derivedSubstituteData.Connectors = connsExtractor.Extract(comp.Connectors);

                        IConnectorLinksExtractor connLinksExtractor = componentExtractorFactory.GetConnectorLinksExtractor();
                        derivedSubstituteData.ConnectorLinks = connLinksExtractor.Extract(comp.ConnectorLinks);

                        IBIMComponentDescriptionExtractor compDescrExtractor = componentExtractorFactory.GetBIMComponentDescriptionExtractor();
                        derivedSubstituteData.BimComponentDescription = compDescrExtractor.Extract(derivedSubstituteData.ParameterManager, comp.ComponentDescription, invDocument, nRCEVer);
                    }

                    // Default value for FamilyType
                    derivedSubstituteData.SingleFamilyType = ErrorMessages.FamilyTypeStandard;
                    if (derivedSubstituteData.BimComponentDescription != null)
                    {
                        derivedSubstituteData.SingleFamilyType = derivedSubstituteData.BimComponentDescription.FamilyType;
                    }

                    // Filtering runs before normalization, so the log writer sees parameter names
                    // as extracted.
                    _logWriter.FilterExportedParameters(derivedSubstituteData.ParameterManager);

                    // Normalize and fallback to ensure the name is valid
                    derivedSubstituteData.ParameterManager.NormalizeParameterNames();

                    return derivedSubstituteData;
                }
                catch (COMException ex)
                {
                    // Only COM errors are wrapped here, with ErrorCode.INVENTOR_DEFINITION, and
                    // the outer handler then reports and rethrows them. Other exception types pass
                    // through unreported, though EndLog still runs.
                    throw new DerivedSubstituteException("Inventor API error.", ex, ErrorCode.INVENTOR_DEFINITION);
                }
            }
            catch (DerivedSubstituteException ex)
            {
                _logWriter.ReportError(ex.ErrorCode, ex.Message);
                throw;
            }
            finally
            {
                _logWriter.EndLog();
            }
        }
    }
}
