/*
 * Builds the extractors that turn an Inventor part into the component model, picking a concrete
 * class from an Inventor type enum, the face geometry, the revolve extent or the connector
 * definition type. Each Get method constructs a new object graph on every call and caches nothing;
 * what is shared is the constructor-supplied services and the one geometry utility created in the
 * constructor. Extractors that need further extractors are handed this factory itself, so they can
 * request sub-extractors that use the same element factory, object manager, part document and log
 * writer. Unsupported type values end in NotSupportedException or NotImplementedException, never
 * in a null result.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using static Autodesk.Inventor.RFATranslator.Translate.Component.RFAExportSettings;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Checkers;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Inventor;
using System;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// This factory provides component extractor instances for the following Inventor feature object types:
    /// Autodesk.Inventor.Interop.ObjectTypeEnum for feature type
    /// </summary>
    internal class ComponentExtractorFactory : IComponentExtractorFactory
                                              , IFeatureExtractorFactory
                                              , IFaceExtractorFactory
                                              , ICurveExtractorFactory
                                              , ISketchEntityExtractorFactory
                                              , ISketchEntity3DExtractorFactory
                                              , IProfileEntityExtractorFactory
                                              , IPathEntityExtractorFactory
                                              , IRevolutionDefExtractorFactory
                                              , IConnectorExtractorFactory
                                              , IAppearanceOverridesDataExtractorFactory
    {
        // For element and object registration
        IPartElementFactory _partElementFactory = null;
        IInventorObjectManager _inventorObjectManager = null;

        /// <summary>
        /// The part being translated; it is read for its UnitsOfMeasure, from which each
        /// ParameterUtils is built, and to reach the InventorServer for TransientGeometry and the
        /// TransactionManager.
        /// </summary>
        PartDocument _invPartDocument = null;
        /// <summary>
        /// Unlike the other fields this is not injected; it is created once in the constructor and
        /// the same instance is handed to every extractor that takes a geometry utility.
        /// </summary>
        IInventorGeometryUtil _inventorGeometryUtil = null;
        /// <summary>
        /// Set by the constructor and read only by GetFeaturesExtractor; GetFeatureExtractor
        /// decides loft support from its own parameter instead.
        /// </summary>
        RevitFamilyTemplateType _revitFamilyTemplateType = RevitFamilyTemplateType.Invalid;

        /// <summary>
        /// The same log writer instance is passed to most extractors built here.
        /// </summary>
        IExtractorLogWriter _logWriter = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public ComponentExtractorFactory(
              IPartElementFactory partElementFactory
            , IInventorObjectManager inventorObjectManager
            , PartDocument invPartDocument
            , RevitFamilyTemplateType revitFamilyTemplateType
            , IExtractorLogWriter logWriter)
        {
            _partElementFactory = partElementFactory;
            _inventorObjectManager = inventorObjectManager;
            _invPartDocument = invPartDocument;
            _inventorGeometryUtil = new InventorGeometryUtil();
            _revitFamilyTemplateType = revitFamilyTemplateType;

            _logWriter = logWriter;
        }

        #region ICurveExtractorFactory Implementation
        public ICurveExtractor GetCurveExtractor(CurveTypeEnum curveType)
        {
            // Line segments and unbounded lines share the line extractor, while arcs and full
            // circles each get their own extractor built from a point and a vector extractor. Any
            // other CurveTypeEnum value throws, and this also makes GetPathEntityExtractor throw
            // for that type.
            switch(curveType)
            {
                case CurveTypeEnum.kLineSegmentCurve:
                case CurveTypeEnum.kLineCurve:
                    return GetLineExtractor();
                case CurveTypeEnum.kCircularArcCurve:
                    return GetArcExtractor();
                case CurveTypeEnum.kCircleCurve:
                    return GetCircleExtractor();
                default:
                    throw new NotSupportedException("ComponentExtractorFactory.GetCurveExtractor: unsupported curveType");
            }
        }

        public IArcExtractor GetArcExtractor()
        {
            return new ArcExtractor(GetPointExtractor(),
                                    GetVectorExtractor());
        }

        public ICircleExtractor GetCircleExtractor()
        {
            return new CircleExtractor(GetPointExtractor(),
                                       GetVectorExtractor());
        }

        public ILineExtractor GetLineExtractor()
        {
            return new LineExtractor(GetPointExtractor());
        }

        #endregion

        #region ISketchEntityExtractorFactory Implementation
        public ISketchEntityExtractor GetSketchEntityExtractor(
            ObjectTypeEnum sketchEntityType)
        {
            // Only 2D lines, arcs and circles are dispatched, so a sketch ellipse or spline passed
            // here throws rather than reaching GetSketchEllipseExtractor.
            switch(sketchEntityType)
            {
                case ObjectTypeEnum.kSketchLineObject:
                    return GetSketchLineExtractor();

                case ObjectTypeEnum.kSketchArcObject:
                    return GetSketchArcExtractor();

                case ObjectTypeEnum.kSketchCircleObject:
                    return GetSketchCircleExtractor();

                default:
                    throw new NotSupportedException("ComponentExtractorFactory.GetSketchEntityExtractor: unsupported sketch entity type");
            }
        }

        public ISketchLineExtractor GetSketchLineExtractor()
        {
            // Each sketch entity extractor wraps the matching curve extractor and adds the element
            // factory and object manager, so the 2D and 3D variants share the same line, arc and
            // circle geometry code.
            return new SketchLineExtractor(_partElementFactory, _inventorObjectManager, GetLineExtractor(), _logWriter);
        }

        public ISketchArcExtractor GetSketchArcExtractor()
        {
            return new SketchArcExtractor(_partElementFactory, _inventorObjectManager, GetArcExtractor(), _logWriter);
        }

        public ISketchCircleExtractor GetSketchCircleExtractor()
        {
            return new SketchCircleExtractor(_partElementFactory, _inventorObjectManager, GetCircleExtractor(), _logWriter);
        }

        public ISketchEllipseExtractor GetSketchEllipseExtractor()
        {
            // Built with no dependencies, unlike the other sketch entity extractors.
            return new SketchEllipseExtractor();
        }

        #endregion

        #region ISketchEntity3DExtractorFactory Implementation
        public ISketchEntity3DExtractor GetSketchEntity3DExtractor(
            ObjectTypeEnum sketchEntityType)
        {
            // Same three curve kinds as the 2D switch, matched on the 3D object types; any other
            // type throws.
            switch (sketchEntityType)
            {
                case ObjectTypeEnum.kSketchLine3dObject:
                    return GetSketchLine3DExtractor();

                case ObjectTypeEnum.kSketchArc3dObject:
                    return GetSketchArc3DExtractor();

                case ObjectTypeEnum.kSketchCircle3dObject:
                    return GetSketchCircle3DExtractor();

                default:
                    throw new NotSupportedException("ComponentExtractorFactory.GetSketchEntity3DExtractor: unsupported sketch entity type");
            }
        }

        public ISketchLine3DExtractor GetSketchLine3DExtractor()
        {
            return new SketchLine3DExtractor(_partElementFactory, _inventorObjectManager, GetLineExtractor(), _logWriter);
        }

        public ISketchArc3DExtractor GetSketchArc3DExtractor()
        {
            return new SketchArc3DExtractor(_partElementFactory, _inventorObjectManager, GetArcExtractor(), _logWriter);
        }

        public ISketchCircle3DExtractor GetSketchCircle3DExtractor()
        {
            return new SketchCircle3DExtractor(_partElementFactory, _inventorObjectManager, GetCircleExtractor(), _logWriter);
        }

        #endregion

        #region IProfileEntityExtractorFactory Implementation
        public IProfileEntityExtractor GetProfileEntityExtractor(
            Curve2dTypeEnum profileCurveType)
        {
            // Profile curves are dispatched on Curve2dTypeEnum; only line segments, circular arcs
            // and circles are accepted, so an unbounded 2D line or any other curve throws.
            switch(profileCurveType)
            {
                case Curve2dTypeEnum.kLineSegmentCurve2d:
                    return GetProfileLineExtractor();

                case Curve2dTypeEnum.kCircularArcCurve2d:
                    return GetProfileArcExtractor();
 
                case Curve2dTypeEnum.kCircleCurve2d:
                    return GetProfileCircleExtractor();

                default:
                    throw new NotSupportedException("ComponentExtractorFactory.GetProfileEntityExtractor: unsupported profile entity type");
            }
        }

        public IProfileEntityExtractor GetProfileLineExtractor()
        {
            return new ProfileLineExtractor(GetPointExtractor(), _logWriter);
        }

        public IProfileEntityExtractor GetProfileArcExtractor()
        {
            // The server is looked up from the part document on each call so the arc extractor can
            // be given TransientGeometry; the line and circle profile extractors do not receive
            // it.
            InventorServer invServer = InventorAPIUtils.GetInventorServer(_invPartDocument);
            return new ProfileArcExtractor(GetPointExtractor(), GetVectorExtractor(), invServer.TransientGeometry, _logWriter);
        }

        public IProfileEntityExtractor GetProfileCircleExtractor()
        {
            return new ProfileCircleExtractor(GetPointExtractor(), GetVectorExtractor(), _logWriter);
        }

        #endregion

        #region IPathEntityExtractorFactory Implementation
        public IPathEntityExtractor GetPathEntityExtractor(
            CurveTypeEnum pathCurveType)
        {
            // GetCurveExtractor runs first, so an unsupported path curve type throws
            // NotSupportedException before any PathEntityExtractor is created.
            return new PathEntityExtractor(GetCurveExtractor(pathCurveType), _logWriter);
        }

        #endregion

        #region IFaceExtractorFactory Implementation

        public IFaceExtractor GetFaceExtractor(Face invFace)
        {
            // Check the face geometry to get planar surface faces, cylindrical 
            // surface features, revolved solids faces
            // and  the general surface faces
            object invFaceGeom = invFace.Geometry;

            // Get the planar surface face extractor
            if (invFaceGeom is global::Inventor.Plane)
            {
                return GetPlanarFaceExtractor();
            }

            // Get the cylindrical surface face extractor
            if (invFaceGeom is global::Inventor.Cylinder)
            {
                return GetCylindricalFaceExtractor();
            }

            // Order matters: the geometry tests run before this feature test, so a planar or
            // cylindrical face made by a revolve still gets the planar or cylindrical extractor. A
            // conical face made by a revolve goes to the revolved extractor, while a conical face
            // from any other feature falls through to the generic one.
            object createdByFeature = invFace.CreatedByFeature;

            // Revolve surface face
            if (createdByFeature is RevolveFeature)
            {
                return GetRevolvedFaceExtractor();
            }

            // Handle other generic surfaces
            return GetGenericFaceExtractor();
        }

        public IPlanarFaceExtractor GetPlanarFaceExtractor()
        {
            // Gets this factory as well, so the planar face extractor can request further
            // extractors from it.
            return new PlanarFaceExtractor(_partElementFactory, _inventorObjectManager, this, GetPlaneExtractor(), GetEdgeLoopExtractor(), _logWriter);
        }

        public ICylindricalFaceExtractor GetCylindricalFaceExtractor()
        {
            return new CylindricalFaceExtractor(_partElementFactory, _inventorObjectManager, GetCylinderExtractor(), GetEdgeLoopExtractor(), _logWriter);
        }

        public IConicalFaceExtractor GetConicalFaceExtractor()
        {
            return new ConicalFaceExtractor(_partElementFactory, _inventorObjectManager, GetConeExtractor(), GetEdgeLoopExtractor(), _logWriter);
        }

        public IRevolvedFaceExtractor GetRevolvedFaceExtractor()
        {
            return new RevolvedFaceExtractor(_partElementFactory, _inventorObjectManager, GetEdgeLoopExtractor(), _logWriter);
        }

        public IGenericFaceExtractor GetGenericFaceExtractor()
        {
            return new GenericFaceExtractor(_partElementFactory, _inventorObjectManager, GetEdgeLoopExtractor(), _logWriter);
        }

        public IReferencePlaneExtractor GetReferencePlaneExtractor()
        {
            // Builds its own planar face extractor, so every reference plane extractor also brings
            // a new PlanarFaceExtractor with its own plane and edge loop extractors.
            return new ReferencePlaneExtractor(_partElementFactory, _inventorObjectManager, GetPlaneExtractor(), GetPlanarFaceExtractor(), _logWriter);
        }
        #endregion


        #region IConnectorExtractorFactory Implementation
        public IConnectorExtractor GetConnectorExtractor(global::Inventor.BIMConnector invBIMConnector)
        {
            // This single ConnectorItemExtractor is shared within the call by the base extractor,
            // the type-specific definition extractor and the final ConnectorExtractor.
            IConnectorItemExtractor connectorItemExtractor = new ConnectorItemExtractor();
            // Created for every connector, but only the duct, electrical and pipe definition
            // extractors receive it.
            IParameterUtils parameterUtils = new ParameterUtils(_invPartDocument.UnitsOfMeasure);
            // The same vector extractor goes to the location extractor and, for cable tray and
            // duct, to the definition extractor.
            IVectorExtractor vectorExtractor = GetVectorExtractor();
            IConnectorDefinitionBaseExtractor baseExtractor =
                new ConnectorDefinitionBaseExtractor(
                    new ReferencedConnectorLocationExtractor(
                        vectorExtractor,
                        GetPlanarFaceExtractor(),
                        this),
                    connectorItemExtractor);

            IConnectorDefinitionExtractor connectorDefinitionExtractor;
            // Each definition type takes a different set of helpers: electrical gets no auxiliary
            // parameter extractor, and conduit and pipe get no vector extractor. Any other type
            // throws NotImplementedException before a ConnectorExtractor is built.
            switch (invBIMConnector.DefinitionType)
            {
                case BIMConnectorDefinitionTypeEnum.kCableTrayConnectorDefinition:
                    connectorDefinitionExtractor = new CableTrayConnectorDefinitionExtractor(_inventorObjectManager, baseExtractor, connectorItemExtractor, vectorExtractor, GetAuxiliaryParameterExtractor(), _logWriter);
                    break;
                case BIMConnectorDefinitionTypeEnum.kConduitConnectorDefinition:
                    connectorDefinitionExtractor = new ConduitConnectorDefinitionExtractor(_inventorObjectManager, baseExtractor, connectorItemExtractor, GetAuxiliaryParameterExtractor(), _logWriter);
                    break;
                case BIMConnectorDefinitionTypeEnum.kDuctConnectorDefinition:
                    connectorDefinitionExtractor = new DuctConnectorDefinitionExtractor(_inventorObjectManager, baseExtractor, connectorItemExtractor, vectorExtractor, parameterUtils, GetAuxiliaryParameterExtractor(), _logWriter);
                    break;
                case BIMConnectorDefinitionTypeEnum.kElectricalConnectorDefinition:
                    connectorDefinitionExtractor = new ElectricalConnectorDefinitionExtractor(_inventorObjectManager, baseExtractor, connectorItemExtractor, parameterUtils, _logWriter);
                    break;
                case BIMConnectorDefinitionTypeEnum.kPipeConnectorDefinition:
                    connectorDefinitionExtractor = new PipeConnectorDefinitionExtractor(_inventorObjectManager, baseExtractor, connectorItemExtractor, parameterUtils, GetAuxiliaryParameterExtractor(), _logWriter);
                    break;
                default:
                    throw new NotImplementedException("BIM Connector Definition type is incorrect!");
            }
            // The element factory fills two constructor parameters of ConnectorExtractor.
            return new ConnectorExtractor(_partElementFactory, _partElementFactory, _inventorObjectManager, connectorDefinitionExtractor, connectorItemExtractor, _logWriter);
        }
        #endregion

        #region IFeatureExtractorFactory Implementation
        public IFeatureItemExtractor GetFeatureItemExtractor()
        {
            return new FeatureItemExtractor();
        }

        public IRevolutionDefExtractor GetRevolutionDefExtractor(RevolveFeature invRevolution)
        {
            // Check to see the direction and type of Extent to decide
            // the right Extent Type for a given revolution operation. 
            PartFeatureExtentEnum extentType = invRevolution.ExtentType;

            // Example routes: a two-directional angle extent goes to the asymmetric extractor. A
            // one-directional angle extent with a negative Direction uses the same
            // RevolutionAngleDefExtractor as a positive one, and a symmetric Direction uses the
            // symmetric extractor.
            switch (extentType)
            {
                case PartFeatureExtentEnum.kAngleExtent:
                    // Check for asymmetric consideration
                    if (invRevolution.IsTwoDirectional)
                    {
                        return new RevolutionAsymmetricAngleDefExtractor(invRevolution,
                            _partElementFactory, _inventorObjectManager,
                            GetLineExtractor(), GetPlaneExtractor(), GetPointExtractor(), GetAuxiliaryParameterExtractor(),
                            _inventorGeometryUtil, _logWriter);
                    }
                    else
                    {
                        // Determine if the positive or negative direction
                        AngleExtent angExtent = invRevolution.Extent as AngleExtent;
                        // The Extent is cast with as, which relies on ExtentType having been
                        // kAngleExtent on this branch.
                        PartFeatureExtentDirectionEnum dirType = angExtent.Direction;

                        switch (dirType)
                        {
                            // Check for positive or negative direction
                            case PartFeatureExtentDirectionEnum.kPositiveExtentDirection:
                            case PartFeatureExtentDirectionEnum.kNegativeExtentDirection:
                                return new RevolutionAngleDefExtractor(invRevolution,
                                    _partElementFactory, _inventorObjectManager, GetFeatureItemExtractor(), GetLineExtractor(), GetPlaneExtractor(), GetPointExtractor(), GetAuxiliaryParameterExtractor(),
                                    _inventorGeometryUtil, _logWriter);

                            // Check for symmetric
                            case PartFeatureExtentDirectionEnum.kSymmetricExtentDirection:
                                return new RevolutionSymmetricAngleDefExtractor(invRevolution,
                                    _partElementFactory,
                                    _inventorObjectManager,
                                    GetAuxiliaryParameterExtractor(),
                                    _logWriter);

                            default:
                                throw new NotSupportedException("Not supported extent type.");
                        }
                    }

                // To and from-to extents get neither the object manager nor an auxiliary parameter
                // extractor, unlike the angle variants.
                case PartFeatureExtentEnum.kToExtent:
                    {
                        return new RevolutionToDefExtractor(invRevolution,
                            _partElementFactory, GetFeatureItemExtractor(), GetLineExtractor(), GetPlaneExtractor(), GetPointExtractor(),
                            _inventorGeometryUtil, _logWriter);
                    }

                case PartFeatureExtentEnum.kFromToExtent:
                    {
                        return new RevolutionFromToDefExtractor(invRevolution,
                            _partElementFactory, GetFeatureItemExtractor(), GetLineExtractor(), GetPlaneExtractor(), GetPointExtractor(),
                            _inventorGeometryUtil, _logWriter);
                    }

                case PartFeatureExtentEnum.kFullSweepExtent:
                    // A full-sweep revolution needs no dependencies at all.
                    return new RevolutionFullSweepDefExtractor();

                default:
                    throw new NotSupportedException("Not supported extent type.");
            }

        }

        public IFeatureExtractor GetFeatureExtractor(
            ObjectTypeEnum invFeatureType,
            RevitFamilyTemplateType revitFamilyTemplateType)
        {
            switch (invFeatureType)
            {
                case ObjectTypeEnum.kExtrudeFeatureObject:
                    return GetExtrusionExtractor();

                case ObjectTypeEnum.kRevolveFeatureObject:
                    return GetRevolutionExtractor();

                case ObjectTypeEnum.kSweepFeatureObject:
                    return GetSweepExtractor();

                case ObjectTypeEnum.kLoftFeatureObject:
                    // Loft support depends on the template passed in, not on the constructor's
                    // template field. Any template other than GenericModelAdaptive throws
                    // NotImplementedException, as does any feature type not listed.
                    if (revitFamilyTemplateType == RevitFamilyTemplateType.GenericModelAdaptive)
                    {
                        return GetLoftExtractor();
                    }
                    throw new NotImplementedException("The loft extractor is only implemented for the GenericModelAdaptive template.");

                // Circular and rectangular patterns share one extractor, which is given a matrix
                // extractor.
                case ObjectTypeEnum.kCircularPatternFeatureObject:
                case ObjectTypeEnum.kRectangularPatternFeatureObject:
                    return GetPatternExtractor();

                default:
                    throw new NotImplementedException("The extractor is not implemented.");
            }
        }

        public IFeaturesExtractor GetFeaturesExtractor()
        {
            // This factory fills three roles here: the features extractor's own factory and two
            // parameters of the FeatureCheckerFactory. The TransactionManager is read from the
            // document's Inventor server when the extractor is created.
            return new FeaturesExtractor(
                this,
                new FeatureCheckerFactory(
                    this,
                    this,
                    GetPlaneExtractor(),
                    GetLineExtractor(),
                    _inventorGeometryUtil),
                GetSolidBodiesExtractor(),
                InventorAPIUtils.GetInventorServer(_invPartDocument).TransactionManager,
                _revitFamilyTemplateType,
                _logWriter);
        }
        #endregion

        #region ISolidBodiesExtractorFactory implementation
        public ISolidBodiesExtractor GetSolidBodiesExtractor()
        {
            return new SolidBodiesExtractor(
                GetSolidBodyExtractor(),
                _logWriter);
        }
        #endregion

        #region Other public methods

        /// <summary>
        /// This method tells whether the geometry needs to be parsed
        /// </summary>
        public bool NeedParseGeometry()
        {
            // Returns true unconditionally for this factory.
            return true;
        }

        /// <summary>
        /// This method returns a pointer to the appearance overrides data extractor
        /// </summary>
        public IAppearanceOverridesDataExtractor GetAppearanceOverridesDataExtractor(
            object invObject)
        {
            // Check the Inventor object type and use the appropriate
            // morpkit extractor
            if (invObject is SurfaceBody)
            {
                return new BodyAppearanceExtractor(_inventorObjectManager,
                    GetAssetExtractor(), _logWriter);
            }
            else if (invObject is PartFeature)
            {
                // The feature and face appearance extractors receive this factory, while the body
                // appearance extractor does not.
                return new FeatureAppearanceExtractor(_inventorObjectManager,
                    this, GetAssetExtractor(), _logWriter);
            }
            else if (invObject is Face)
            {
                return new FaceAppearanceExtractor(_inventorObjectManager,
                    this, GetAssetExtractor(), _logWriter);
            }
            // The checks run in the order SurfaceBody, PartFeature, Face; any other object,
            // including null, reaches this throw.
            throw new NotSupportedException("not supported type");
        }

        #endregion

        #region Private methods
        private IExtrusionDefExtractor GetExtrusionDefExtractor()
        {
            // Builds a full dependency tree: the reference plane extractor builds its own planar
            // face and plane extractors, and the sketch extractor builds another planar face and
            // reference plane extractor.
            return new ExtrusionDefExtractor(_partElementFactory, _inventorObjectManager,
                GetFeatureItemExtractor(), GetPlanarFaceExtractor(), GetReferencePlaneExtractor(), GetPlaneExtractor(), GetSketchExtractor(),
                GetProfileExtractor(), GetAuxiliaryParameterExtractor(), _inventorGeometryUtil, _logWriter);
        }

        private IFeatureExtractor GetExtrusionExtractor()
        {
            // Every nested call builds its own instances. Counting the direct calls, the
            // definition extractor and its sketch extractor, one extrusion extractor ends up
            // holding six separate PlanarFaceExtractor objects.
            return new ExtrusionExtractor(_partElementFactory, _inventorObjectManager,
                GetFeatureItemExtractor(), GetExtrusionDefExtractor(), GetPlanarFaceExtractor(), GetReferencePlaneExtractor(), _logWriter);
        }

        private IFeatureExtractor GetLoftExtractor()
        {
            // The argument order differs from the other feature extractors here: the log writer
            // comes before the sketch and profile extractors.
            return new LoftExtractor(_partElementFactory, _inventorObjectManager,
                GetFeatureItemExtractor(), GetEdgeLoopExtractor(), _logWriter, GetSketchExtractor(), GetProfileExtractor());
        }

        private IFeatureExtractor GetPatternExtractor()
        {
            return new PatternExtractor(_partElementFactory, _inventorObjectManager,
                _logWriter, GetMatrixExtractor());
        }

        private IFeatureExtractor GetRevolutionExtractor()
        {
            // Receives this factory together with a sketch line extractor, which the extrusion and
            // sweep extractors do not get.
            return new RevolutionExtractor(_partElementFactory, _inventorObjectManager, this,
                GetFeatureItemExtractor(), GetSketchExtractor(), GetProfileExtractor(),
                GetSketchLineExtractor(), _logWriter);
        }

        private IFeatureExtractor GetSweepExtractor()
        {
            // Unlike the extrusion extractor, a sweep also takes a path extractor and a point
            // extractor. GetPathExtractor builds one more sketch extractor and a virtual sketch
            // extractor.
            return new SweepExtractor(_partElementFactory, _inventorObjectManager,
                GetFeatureItemExtractor(),
                GetSketchExtractor(),
                GetProfileExtractor(),
                GetPathExtractor(),
                GetPointExtractor(),
                _inventorGeometryUtil,
                _logWriter);
        }

        private ISolidBodyExtractor GetSolidBodyExtractor()
        {
            return new SolidBodyExtractor(_inventorObjectManager, _partElementFactory, _logWriter);
        }

        private IEdgeLoopExtractor GetEdgeLoopExtractor()
        {
            // This factory is the edge loop extractor's only dependency.
            return new EdgeLoopExtractor(this);
        }

        private IAssetExtractor GetAssetExtractor()
        {
            return new AssetExtractor(_partElementFactory, _inventorObjectManager, _logWriter);
        }

        #endregion

        #region Base extractors factory
        public ISketchPointExtractor GetSketchPointExtractor()
        {
            return new SketchPointExtractor();
        }

        public ISketchExtractor GetSketchExtractor()
        {
            // Each sketch extractor brings a new planar face extractor and a new reference plane
            // extractor, which in turn builds yet another planar face extractor.
            return new SketchExtractor(_partElementFactory, _inventorObjectManager, GetPlanarFaceExtractor(),
                GetReferencePlaneExtractor(), GetPlaneExtractor(), _logWriter);
        }

        public IVirtualSketchExtractor GetVirtualSketchExtractor()
        {
            return new VirtualSketchExtractor(_partElementFactory, _inventorObjectManager,
                this, _logWriter);
        }

        public IProfileExtractor GetProfileExtractor()
        {
            // The profile extractor delegates its paths to a new ProfilePathExtractor, which
            // itself receives this factory.
            return new ProfileExtractor(_inventorObjectManager, GetProfilePathExtractor(), _logWriter);
        }

        public IProfilePathExtractor GetProfilePathExtractor()
        {
            // This factory fills two separate factory parameters of ProfilePathExtractor.
            return new ProfilePathExtractor(
                _inventorObjectManager,
                this,
                this,
                _inventorGeometryUtil,
                _logWriter);
        }

        public IPathExtractor GetPathExtractor()
        {
            // This factory fills three of PathExtractor's parameters.
            return new PathExtractor(GetSketchExtractor(), GetVirtualSketchExtractor(),
                this, this, this, _logWriter);
        }

        public IConstraintExtractor GetConstraintsExtractor()
        {
            return new ConstraintExtractor();
        }

        public IDimensionExtractor GetDimensionExtractor()
        {
            return new DimensionExtractor();
        }

        public IParametersExtractor GetParametersExtractor()
        {
            // Each call builds a new ParameterUtils from the document's UnitsOfMeasure;
            // GetBIMComponentDescriptionExtractor, GetAuxiliaryParameterExtractor and
            // GetConnectorExtractor do the same.
            var paramUtils = new ParameterUtils(_invPartDocument.UnitsOfMeasure);
            var parameterExtractor = new ParameterExtractor(
                _partElementFactory,
                _partElementFactory,
                _inventorObjectManager,
                paramUtils,
                _logWriter);
            return new ParametersExtractor(parameterExtractor, _logWriter);
        }

        public IConnectorsExtractor GetConnectorsExtractor()
        {
            // Gets this factory, through which GetConnectorExtractor can be reached for each
            // connector.
            return new ConnectorsExtractor(this, _logWriter);
        }

        public IConnectorLinksExtractor GetConnectorLinksExtractor()
        {
            return new ConnectorLinksExtractor(
                new ConnectorLinkExtractor(
                    _partElementFactory,
                    _partElementFactory,
                    _inventorObjectManager,
                    _logWriter),
                _logWriter);
        }

        public IBIMComponentDescriptionExtractor GetBIMComponentDescriptionExtractor()
        {
            var paramUtils = new ParameterUtils(_invPartDocument.UnitsOfMeasure);
            // The element factory fills three constructor parameters here.
            return new BIMComponentDescriptionExtractor(
                _partElementFactory,
                _partElementFactory,
                _partElementFactory,
                GetPointExtractor(),
                GetVectorExtractor(),
                paramUtils,
                _logWriter);
        }
        public IAppearancesExtractor GetAppearancesExtractor()
        {
            return new AppearancesExtractor(
                _partElementFactory,
                GetAssetExtractor(),
                this,
                _logWriter);
        }
        #endregion

        #region Basic extractors
        /// <summary>
        /// The point, material, vector and matrix extractors take no dependencies and are the
        /// leaves of every tree built above. Because nothing is cached, GetPlaneExtractor,
        /// GetCylinderExtractor and GetConeExtractor each create a new point extractor and a new
        /// vector extractor on every call.
        /// </summary>
        public IPointExtractor GetPointExtractor()
        {
            return new PointExtractor();
        }

        public IMaterialExtractor GetMaterialExtractor()
        {
            return new MaterialExtractor();
        }

        public IVectorExtractor GetVectorExtractor()
        {
            return new VectorExtractor();
        }

        public IMatrixExtractor GetMatrixExtractor()
        {
            return new MatrixExtractor();
        }

        public IPlaneExtractor GetPlaneExtractor()
        {
            return new PlaneExtractor(GetPointExtractor(), GetVectorExtractor());
        }

        public ICylinderExtractor GetCylinderExtractor()
        {
            return new CylinderExtractor(GetPointExtractor(), GetVectorExtractor());
        }

        public IConeExtractor GetConeExtractor()
        {
            return new ConeExtractor(GetPointExtractor(), GetVectorExtractor());
        }

        public IAuxiliaryParameterExtractor GetAuxiliaryParameterExtractor()
        {
            var paramUtils = new ParameterUtils(_invPartDocument.UnitsOfMeasure);
            // The element factory fills two constructor parameters, next to a ParameterUtils built
            // for this call.
            return new AuxiliaryParameterExtractor(
                _partElementFactory,
                _partElementFactory,
                paramUtils,
                _logWriter);
        }

        #endregion

    }
}
