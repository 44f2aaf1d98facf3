/*
 * Builds a component Sweep from an Inventor sweep feature by passing its operation, the profile's
 * planar sketch, its profiles and its path to dedicated extractors. The sweep is registered and
 * mapped to the Inventor feature only once all of these succeed, so a failed sweep never reaches
 * the part. All failures are reported under the sweep's log node and leave as
 * SweepExtractorException, with COM and unexpected errors given the FailedToParseInventorData
 * code.
 */
using System;
using System.Runtime.InteropServices;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// Extracts a sweep feature: operation, profile sketch, profiles and path entities. The point
    /// extractor and geometry util it is given are not needed for that.
    /// </summary>
    internal class SweepExtractor : IFeatureExtractor
    {
        public SweepExtractor(
            IPartElementFactory partElementFactory,
            IInventorObjectManager inventorObjectManager,
            IFeatureItemExtractor featureItemExtractor,
            ISketchExtractor sketchExtractor,
            IProfileExtractor profileExtractor,
            IPathExtractor pathExtractor,
            IPointExtractor pointExtractor,
            IInventorGeometryUtil inventorGeometryUtil,
            IExtractorLogWriter logWriter)
        {
            _partElementFactory = partElementFactory;
            _inventorObjectManager = inventorObjectManager;
            _featureItemExtractor = featureItemExtractor;
            _sketchExtractor = sketchExtractor;
            _profileExtractor = profileExtractor;
            _pathExtractor = pathExtractor;
            _logWriter = logWriter;
        }

        public Component.Feature Extract(global::Inventor.PartFeature invPartFeature)
        {
            global::Inventor.SweepFeature invSweep = invPartFeature as global::Inventor.SweepFeature;
            if (null == invSweep)
            {
                // A feature of another type throws before the log node opens and is not reported.
                throw new SweepExtractorException("Invalid argument: invPartFeature");
            }

            _logWriter.StartLog("Sweep", invSweep);
            // Remains InvalidId unless the sweep is registered; EndLog receives it in every case.
            uint sweepId = Component.Element.InvalidId;
            try
            {
                try
                {
                    Component.Sweep sweep = _partElementFactory.CreateSweep();
                    sweep.Operation = _featureItemExtractor.ExtractOperationType(invSweep.Operation);
                    // Only the sketch's Id is kept, unlike a revolution, which also reuses the
                    // sketch for its axis.
                    sweep.SketchId = _sketchExtractor.Extract(invSweep.Profile.Parent as global::Inventor.PlanarSketch).Id;
                    sweep.Profiles = _profileExtractor.Extract(invSweep.Profile);
                    // A failure here still leaves the sweep unregistered, because registration
                    // comes after this step.
                    sweep.PathEntities = _pathExtractor.Extract(invSweep.Path);

                    _partElementFactory.RegisterElement(sweep);
                    _inventorObjectManager.RegisterInventorObjectId(invSweep, sweep.Id);
                    sweepId = sweep.Id;

                    return sweep;
                }
                catch (COMException e)
                {
                    throw new SweepExtractorException("Inventor API failed when reading sweep feature data.", e,
                        ErrorCode.FailedToParseInventorData);
                }
                catch (ExtractorException e)
                {
                    // Sub-extractor failures keep their own error code but become
                    // SweepExtractorException for the caller.
                    throw new SweepExtractorException("Failed to extract sweep feature data.", e, e.ErrorCode);
                }
            }
            catch (SweepExtractorException e)
            {
                // Reported once here, then rethrown unchanged to the caller.
                _logWriter.ReportError(e.ErrorCode, e.Message);
                throw;
            }
            catch (Exception e)
            {
                // Any other exception type is reported with a general message and wrapped with
                // FailedToParseInventorData.
                _logWriter.ReportError(ErrorCode.FailedToParseInventorData,
                    "Unexpected exception in SweepExtractor.Extract.");
                throw new SweepExtractorException("Failed to extract sweep feature.", e,
                    ErrorCode.FailedToParseInventorData);
            }
            finally
            {
                _logWriter.EndLog(sweepId);
            }
        }

        /// <summary>
        /// A sweep needs no second pass, so PostExtract does nothing.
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
        private IFeatureItemExtractor _featureItemExtractor;
        private ISketchExtractor _sketchExtractor;
        private IProfileExtractor _profileExtractor;
        private IPathExtractor _pathExtractor;
        private IExtractorLogWriter _logWriter;
    }
}
