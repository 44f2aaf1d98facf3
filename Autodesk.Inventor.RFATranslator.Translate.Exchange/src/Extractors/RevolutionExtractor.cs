/*
 * Builds a component Revolution from an Inventor revolve feature by handing each part of it to a
 * dedicated extractor. The sketch is extracted first because both its Id and the sketch itself,
 * needed for the axis line, come from it. The revolution is registered and mapped to the Inventor
 * feature only after all parts succeed. Every failure is reported in the feature's log node and
 * leaves as a RevolutionExtractorException.
 */
using System;
using System.Runtime.InteropServices;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// Extracts a revolve feature: operation, sketch, profiles, the axis sketch line and the
    /// definition from the extractor that the factory picks for its extent.
    /// </summary>
    internal class RevolutionExtractor : IFeatureExtractor
    {
        public RevolutionExtractor(
            IPartElementFactory partElementFactory,
            IInventorObjectManager inventorObjectManager,
            IRevolutionDefExtractorFactory revolutionDefExtractorFactory,
            IFeatureItemExtractor featureItemExtractor,
            ISketchExtractor sketchExtractor,
            IProfileExtractor profileExtractor,
            ISketchLineExtractor sketchLineExtractor,
            IExtractorLogWriter logWriter)
        {
            _partElementFactory = partElementFactory;
            _inventorObjectManager = inventorObjectManager;
            _revolutionDefExtractorFactory = revolutionDefExtractorFactory;
            _featureItemExtractor = featureItemExtractor;
            _sketchExtractor = sketchExtractor;
            _profileExtractor = profileExtractor;
            _sketchLineExtractor = sketchLineExtractor;
            _logWriter = logWriter;
        }

        public Component.Feature Extract(global::Inventor.PartFeature invPartFeature)
        {
            global::Inventor.RevolveFeature invRevolve = invPartFeature as global::Inventor.RevolveFeature;
            if (null == invRevolve)
            {
                // A feature of another type throws before the log node opens, so it is not
                // reported here.
                throw new RevolutionExtractorException("Invalid argument: invPartFeature");
            }

            _logWriter.StartLog("Revolution", invRevolve);
            // Stays InvalidId unless the revolution is registered, and is passed to EndLog either
            // way.
            uint revolutionId = Component.Element.InvalidId;
            try
            {
                try
                {
                    Component.Revolution revolution = _partElementFactory.CreateRevolution();
                    revolution.Operation = _featureItemExtractor.ExtractOperationType(invRevolve.Operation);

                    Component.Sketch sketch = _sketchExtractor.Extract(invRevolve.Profile.Parent as global::Inventor.PlanarSketch);
                    revolution.SketchId = sketch.Id;
                    revolution.Profiles = _profileExtractor.Extract(invRevolve.Profile);
                    // The axis line joins the sketch's reference entities.
                    revolution.AxisId = _sketchLineExtractor.Extract(sketch, invRevolve.AxisEntity as global::Inventor.SketchLine).Id;
                    revolution.Definition = _revolutionDefExtractorFactory.GetRevolutionDefExtractor(invRevolve).Extract();

                    // Registering only at this point keeps a half-built revolution out of the part
                    // and out of the Inventor object map.
                    _partElementFactory.RegisterElement(revolution);
                    _inventorObjectManager.RegisterInventorObjectId(invRevolve, revolution.Id);
                    revolutionId = revolution.Id;

                    return revolution;
                }
                catch (COMException e)
                {
                    throw new RevolutionExtractorException("Inventor API failed when reading revolve feature data.", e,
                        ErrorCode.ExtractRevolutionFailed);
                }
                catch (NotSupportedException e)
                {
                    // Any NotSupportedException raised in the steps above is reported with the
                    // unsupported extent code.
                    throw new RevolutionExtractorException("Not supported revolve extent type.", e,
                        ErrorCode.NotSupportedRevolveExtent);
                }
                catch (ExtractorException e)
                {
                    // Failures from the sub-extractors keep their own error code but are
                    // rewrapped, so callers see one exception type.
                    throw new RevolutionExtractorException("Failed to extract revolve feature data.", e, e.ErrorCode);
                }
            }
            catch (RevolutionExtractorException e)
            {
                // Reports under this feature's log node before rethrowing unchanged.
                _logWriter.ReportError(e.ErrorCode, e.Message);
                throw;
            }
            catch (Exception e)
            {
                // Any other exception type is reported with a general message and wrapped, so
                // callers still see RevolutionExtractorException.
                _logWriter.ReportError(ErrorCode.ExtractRevolutionFailed,
                    "Unexpected exception in RevolutionExtractor.Extract.");
                throw new RevolutionExtractorException("Failed to extract revolve feature.", e,
                    ErrorCode.ExtractRevolutionFailed);
            }
            finally
            {
                _logWriter.EndLog(revolutionId);
            }
        }

        /// <summary>
        /// Revolutions need no second pass, so PostExtract has nothing to do.
        /// </summary>
        public bool NeedPostExtract()
        {
            return false;
        }

        public void PostExtract(global::Inventor.PartFeature invPartFeature, Component.Feature feature)
        {
            return;
        }

        /// <summary>
        /// Set once by the constructor and only read afterwards.
        /// </summary>
        private IPartElementFactory _partElementFactory;
        private IInventorObjectManager _inventorObjectManager;
        private IRevolutionDefExtractorFactory _revolutionDefExtractorFactory;
        private IFeatureItemExtractor _featureItemExtractor;
        private ISketchExtractor _sketchExtractor;
        private IProfileExtractor _profileExtractor;
        private ISketchLineExtractor _sketchLineExtractor;
        private IExtractorLogWriter _logWriter;
    }
}
