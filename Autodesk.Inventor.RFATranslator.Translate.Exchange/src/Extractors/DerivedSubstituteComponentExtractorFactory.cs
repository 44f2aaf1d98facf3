/*
 * Supplies the extractors used for a derived substitute component, wiring one derived substitute
 * element factory into every element creation and registration role they need. Each getter builds
 * new objects on every call. Each one that needs unit handling gets its own ParameterUtils bound
 * to the document's units of measure. Connector extraction is routed back through this class,
 * which picks a connector definition extractor by the connector's definition type.
 */
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    class DerivedSubstituteComponentExtractorFactory : IDerivedSubstituteComponentExtractorFactory, IConnectorExtractorFactory
    {
        public DerivedSubstituteComponentExtractorFactory(IDerivedSubstituteElementFactory derivedSubstituteElementFactory, IInventorObjectManager inventorObjectManager, 
            Document invDocument, IExtractorLogWriter logWriter)
        {
            _DerivedSubstituteElementFactory = derivedSubstituteElementFactory;
            _inventorObjectManager = inventorObjectManager;
            _invDocument = invDocument;
            _logWriter = logWriter;
        }

        public IDerivedSubstituteGeometriesExtractor GetGeometriesExtractor()
        {
            return new DerivedSubstituteGeometriesExtractor(_logWriter);
        }

        public IParametersExtractor GetParametersExtractor()
        {
            IParameterUtils parameterUtils = new ParameterUtils(_invDocument.UnitsOfMeasure);
            // The element factory fills two constructor roles of ParameterExtractor, and that
            // single-parameter extractor is wrapped by ParametersExtractor.
            return new ParametersExtractor(new ParameterExtractor(_DerivedSubstituteElementFactory, _DerivedSubstituteElementFactory, _inventorObjectManager, parameterUtils, _logWriter), _logWriter);
        }

        public IConnectorsExtractor GetConnectorsExtractor()
        {
            // Passes this factory so ConnectorsExtractor can call GetConnectorExtractor for each
            // connector.
            return new ConnectorsExtractor(this, _logWriter);
        }

        public IConnectorLinksExtractor GetConnectorLinksExtractor()
        {
            // The element factory serves as both the element register and the connector link
            // factory, so links are created and registered by the same object.
            return new ConnectorLinksExtractor(new ConnectorLinkExtractor(_DerivedSubstituteElementFactory,
                    _DerivedSubstituteElementFactory, _inventorObjectManager, _logWriter), _logWriter);
        }

        public IBIMComponentDescriptionExtractor GetBIMComponentDescriptionExtractor()
        {
            IParameterUtils parameterUtils = new ParameterUtils(_invDocument.UnitsOfMeasure);
            // The element factory fills three roles here, alongside new point and vector
            // extractors.
            return new BIMComponentDescriptionExtractor(_DerivedSubstituteElementFactory, _DerivedSubstituteElementFactory, _DerivedSubstituteElementFactory,
                GetPointExtractor(), GetVectorExtractor(), parameterUtils, _logWriter);
        }

        public IPointExtractor GetPointExtractor()
        {
            return new PointExtractor();
        }

        public IVectorExtractor GetVectorExtractor()
        {
            return new VectorExtractor();
        }

        public IAuxiliaryParameterExtractor GetAuxiliaryParameterExtractor()
        {
            IParameterUtils parameterUtils = new ParameterUtils(_invDocument.UnitsOfMeasure);
            return new AuxiliaryParameterExtractor(_DerivedSubstituteElementFactory, _DerivedSubstituteElementFactory, parameterUtils, _logWriter);
        }

        public IConnectorExtractor GetConnectorExtractor(BIMConnector invBIMConnector)
        {
            // One connector item extractor is shared by the base definition extractor, the
            // type-specific extractor and the ConnectorExtractor built below.
            IConnectorItemExtractor connectorItemExtractor = new ConnectorItemExtractor();
            IParameterUtils parameterUtils = new ParameterUtils(_invDocument.UnitsOfMeasure);
            IVectorExtractor vectorExtractor = GetVectorExtractor();
            IPointExtractor pointExtractor = GetPointExtractor();
            // Common definition data is located with AbsoluteConnectorLocationExtractor, built
            // from the same vector and point extractors that the type-specific extractors receive.
            IConnectorDefinitionBaseExtractor connectorDefinitionBaseExtractor = new ConnectorDefinitionBaseExtractor(new AbsoluteConnectorLocationExtractor(vectorExtractor, pointExtractor), connectorItemExtractor);

            IConnectorDefinitionExtractor connectorDefinitionExtractor = null;

            // Each definition type gets its own extractor with a different set of helpers. Cable
            // tray and duct take the vector extractor; duct, electric and pipe take the
            // ParameterUtils; and every type except electric takes a new auxiliary parameter
            // extractor.
            switch (invBIMConnector.DefinitionType)
            {
                case BIMConnectorDefinitionTypeEnum.kCableTrayBIMConnectorDefinition:
                    connectorDefinitionExtractor = new CableTrayConnectorDefinitionExtractor(_inventorObjectManager, connectorDefinitionBaseExtractor, connectorItemExtractor, vectorExtractor, GetAuxiliaryParameterExtractor(), _logWriter);
                    break;
                case BIMConnectorDefinitionTypeEnum.kConduitBIMConnectorDefinition:
                    connectorDefinitionExtractor = new ConduitConnectorDefinitionExtractor(_inventorObjectManager, connectorDefinitionBaseExtractor, connectorItemExtractor, GetAuxiliaryParameterExtractor(), _logWriter);
                    break;
                case BIMConnectorDefinitionTypeEnum.kDuctBIMConnectorDefinition:
                    connectorDefinitionExtractor = new DuctConnectorDefinitionExtractor(_inventorObjectManager, connectorDefinitionBaseExtractor, connectorItemExtractor, vectorExtractor, parameterUtils, GetAuxiliaryParameterExtractor(), _logWriter);
                    break;
                case BIMConnectorDefinitionTypeEnum.kElectricBIMConnectorDefinition:
                    connectorDefinitionExtractor = new ElectricalConnectorDefinitionExtractor(_inventorObjectManager, connectorDefinitionBaseExtractor, connectorItemExtractor, parameterUtils, _logWriter);
                    break;
                case BIMConnectorDefinitionTypeEnum.kPipeBIMConnectorDefinition:
                    connectorDefinitionExtractor = new PipeConnectorDefinitionExtractor(_inventorObjectManager, connectorDefinitionBaseExtractor, connectorItemExtractor, parameterUtils, GetAuxiliaryParameterExtractor(), _logWriter);
                    break;
                default:
                    // Any other definition type throws NotImplementedException before a
                    // ConnectorExtractor is built.
                    throw new System.NotImplementedException("BIM Connector Definition type is incorrect!");
            }

            return new ConnectorExtractor(_DerivedSubstituteElementFactory, _DerivedSubstituteElementFactory, 
                _inventorObjectManager, connectorDefinitionExtractor, connectorItemExtractor, _logWriter);
        }

        public bool NeedParseGeometry()
        {
            return false;
        }

        /// <summary>
        /// Held as one object because it implements every factory and register interface the built
        /// extractors take.
        /// </summary>
        private IDerivedSubstituteElementFactory _DerivedSubstituteElementFactory;
        private IInventorObjectManager _inventorObjectManager;
        private Document _invDocument;
        private IExtractorLogWriter _logWriter;
    }
}
