/*
 * Chooses the checkers that will inspect features of a given Inventor feature type under a given
 * template type, and returns them bundled in a FeatureChecker. Supported types get an
 * UnsupportedFeatureChecker that reports nothing, a GeneralFeatureChecker and a type-specific
 * detailed checker. Unsupported types get only an UnsupportedFeatureChecker that reports the
 * unsupported-type error, and their other two slots are null. The extractors and geometry helper
 * passed to the constructor are shared by every detailed checker built here, while each call
 * creates fresh checker objects.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors;
using Inventor;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Checkers
{
    internal class FeatureCheckerFactory : IFeatureCheckerFactory
    {
        /// <summary>
        /// Kept only to build a new CheckerUtil for each detailed checker; not used directly
        /// anywhere else in this class.
        /// </summary>
        private ISketchEntityExtractorFactory _sketchEntityExtractorFactory;
        private ISketchEntity3DExtractorFactory _sketchEntity3DExtractorFactory;
        /// <summary>
        /// Handed to the revolve and sweep checkers; the line extractor below goes only to the
        /// revolve checker.
        /// </summary>
        private IPlaneExtractor _planeExtractor;
        private ILineExtractor _lineExtractor;
        private IInventorGeometryUtil _inventorGeometryUtil;

        public FeatureCheckerFactory(ISketchEntityExtractorFactory sketchEntityExtractorFactory,
                                    ISketchEntity3DExtractorFactory sketchEntity3DExtractorFactory,
                                    IPlaneExtractor planeExtractor,
                                    ILineExtractor lineExtractor,
                                    IInventorGeometryUtil inventorGeometryUtil)
        {
            _sketchEntityExtractorFactory = sketchEntityExtractorFactory;
            _sketchEntity3DExtractorFactory = sketchEntity3DExtractorFactory;
            _planeExtractor = planeExtractor;
            _lineExtractor = lineExtractor;
            _inventorGeometryUtil = inventorGeometryUtil;
        }

        /// <summary>
        /// Never returns null, and UnsupportedChecker is always set. GeneralChecker and
        /// DetailedChecker are null exactly when the feature is reported unsupported, so callers
        /// must test them before use.
        /// </summary>
        public FeatureChecker GetFeatureChecker(ObjectTypeEnum invFeatureType, RFAExportSettings.RevitFamilyTemplateType revitFamilyTemplateType)
        {
            FeatureChecker featureChecker = new FeatureChecker();

            switch (invFeatureType)
            {
                case ObjectTypeEnum.kExtrudeFeatureObject:
                    featureChecker.UnsupportedChecker = new UnsupportedFeatureChecker(true);
                    featureChecker.GeneralChecker = new GeneralFeatureChecker();
                    featureChecker.DetailedChecker = new ExtrusionChecker(GetCheckerUtil(), _inventorGeometryUtil);
                    break;

                case ObjectTypeEnum.kRevolveFeatureObject:
                    featureChecker.UnsupportedChecker = new UnsupportedFeatureChecker(true);
                    featureChecker.GeneralChecker = new GeneralFeatureChecker();
                    featureChecker.DetailedChecker = new RevolveChecker(GetCheckerUtil(), _planeExtractor, _lineExtractor, _inventorGeometryUtil);
                    break;

                case ObjectTypeEnum.kSweepFeatureObject:
                    featureChecker.UnsupportedChecker = new UnsupportedFeatureChecker(true);
                    featureChecker.GeneralChecker = new GeneralFeatureChecker();
                    featureChecker.DetailedChecker = new SweepChecker(GetCheckerUtil(), _planeExtractor, _inventorGeometryUtil);
                    break;

                case ObjectTypeEnum.kLoftFeatureObject:
                    // A loft is supported only for the GenericModelAdaptive template type; for any other
                    // template it is reported as unsupported.
                    if (revitFamilyTemplateType == RFAExportSettings.RevitFamilyTemplateType.GenericModelAdaptive)
                    {
                        featureChecker.UnsupportedChecker = new UnsupportedFeatureChecker(true);
                        featureChecker.GeneralChecker = new GeneralFeatureChecker();
                        featureChecker.DetailedChecker = new LoftChecker(GetCheckerUtil(), _inventorGeometryUtil);
                    }
                    else
                    {
                        featureChecker.UnsupportedChecker = new UnsupportedFeatureChecker(false);
                        featureChecker.GeneralChecker = null;
                        featureChecker.DetailedChecker = null;
                    }
                    break;

                // Mirror features and both pattern kinds share the same PatternChecker setup.
                case ObjectTypeEnum.kMirrorFeatureObject:
                case ObjectTypeEnum.kRectangularPatternFeatureObject:
                case ObjectTypeEnum.kCircularPatternFeatureObject:
                    featureChecker.UnsupportedChecker = new UnsupportedFeatureChecker(true);
                    featureChecker.GeneralChecker = new GeneralFeatureChecker();
                    featureChecker.DetailedChecker = new PatternChecker(GetCheckerUtil(), _inventorGeometryUtil);
                    break;

                // Any feature type not listed above is reported as unsupported and gets no general
                // or detailed checks.
                default:
                    featureChecker.UnsupportedChecker = new UnsupportedFeatureChecker(false);
                    featureChecker.GeneralChecker = null;
                    featureChecker.DetailedChecker = null;
                    break;
            }

            return featureChecker;
        }

        /// <summary>
        /// Builds a new CheckerUtil on every call, so no two detailed checkers share one.
        /// </summary>
        private ICheckerUtil GetCheckerUtil()
        {
            return new CheckerUtil(_sketchEntityExtractorFactory, _sketchEntity3DExtractorFactory);
        }
    }
}
