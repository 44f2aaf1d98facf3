/*
 * Builds a Loft element from an Inventor loft feature. It maps the operation, converts each
 * section in the order the Sections collection yields them, then registers the loft with the
 * element factory and maps the Inventor feature to its id. A sketch-profile section refers to its
 * sketch by id and carries its extracted profiles; a face section becomes the first outer edge
 * loop found. Failures leave as LoftExtractorException, reported once to the loft's log node;
 * NeedPostExtract returns false, so no second pass runs.
 */
using System;
using System.Runtime.InteropServices;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// Extracts a loft feature: its operation and its sections in order, a sketch profile as a
    /// ProfileAndSketch and a face as its outer EdgeLoop.
    /// </summary>
    internal class LoftExtractor : IFeatureExtractor
    {
        public LoftExtractor(
            IPartElementFactory partElementFactory,
            IInventorObjectManager inventorObjectManager,
            IFeatureItemExtractor featureItemExtractor,
            IEdgeLoopExtractor edgeLoopExtractor,
            IExtractorLogWriter logWriter,
            ISketchExtractor sketchExtractor,
            IProfileExtractor profileExtractor)
        {
            _partElementFactory = partElementFactory;
            _inventorObjectManager = inventorObjectManager;
            _featureItemExtractor = featureItemExtractor;
            _edgeLoopExtractor = edgeLoopExtractor;
            _logWriter = logWriter;
            _sketchExtractor = sketchExtractor;
            _profileExtractor = profileExtractor;
        }

        public Component.Feature Extract(global::Inventor.PartFeature invPartFeature)
        {
            global::Inventor.LoftFeature invLoft = invPartFeature as global::Inventor.LoftFeature;
            if (null == invLoft)
            {
                // Thrown before StartLog, so a wrong feature type opens no log node and is not
                // reported by this method.
                throw new LoftExtractorException("Invalid argument: invPartFeature");
            }

            _logWriter.StartLog("Loft", invLoft);
            // Remains InvalidId unless registration completes, so EndLog records an id only for a
            // loft extracted in full.
            uint loftId = Component.Element.InvalidId;
            try
            {
                try
                {
                    Component.Loft loft = _partElementFactory.CreateLoft();
                    loft.Operation = _featureItemExtractor.ExtractOperationType(invLoft.Operation);
                    // A failing section aborts the whole loft, so nothing is registered for a
                    // partly read loft.
                    foreach (object invSection in invLoft.Sections)
                    {
                        loft.Sections.Add(ExtractSection(invSection));
                    }

                    _partElementFactory.RegisterElement(loft);
                    // Mapping the Inventor loft to loft.Id lets later lookups, such as
                    // FeatureAppearanceExtractor's, find this element.
                    _inventorObjectManager.RegisterInventorObjectId(invLoft, loft.Id);
                    loftId = loft.Id;

                    return loft;
                }
                catch (COMException e)
                {
                    throw new LoftExtractorException("Inventor API failed when reading loft feature data.", e,
                        ErrorCode.FailedToParseInventorData);
                }
                catch (ExtractorException e) when (!(e is LoftExtractorException))
                {
                    // Errors from sub-extractors keep their own error code but are rewrapped so
                    // that callers see a LoftExtractorException. A LoftExtractorException, such as
                    // the unsupported-section error, is excluded by the filter and passes through
                    // unchanged.
                    throw new LoftExtractorException("Failed to extract loft feature data.", e, e.ErrorCode);
                }
            }
            catch (LoftExtractorException e)
            {
                // COM, sub-extractor and unsupported-section failures all arrive here as
                // LoftExtractorException and are reported once with their own code.
                _logWriter.ReportError(e.ErrorCode, e.Message);
                throw;
            }
            catch (Exception e)
            {
                // Any other exception type is reported with a fixed message and the
                // FailedToParseInventorData code before being turned into a
                // LoftExtractorException.
                _logWriter.ReportError(ErrorCode.FailedToParseInventorData,
                    "Unexpected exception in LoftExtractor.Extract.");
                throw new LoftExtractorException("Failed to extract loft feature.", e,
                    ErrorCode.FailedToParseInventorData);
            }
            finally
            {
                _logWriter.EndLog(loftId);
            }
        }

        public bool NeedPostExtract()
        {
            // FeaturesExtractor checks this and does not call PostExtract for lofts.
            return false;
        }

        public void PostExtract(global::Inventor.PartFeature invPartFeature, Component.Feature feature)
        {
            return;
        }

        private object ExtractSection(object invSection)
        {
            if (invSection is global::Inventor.Profile invProfile)
            {
                // Stores the id of the sketch element returned by the sketch extractor for the
                // profile's parent, so the section refers to the sketch instead of holding a copy
                // of it.
                return new Component.ProfileAndSketch
                {
                    SketchId = _sketchExtractor.Extract(invProfile.Parent as global::Inventor.PlanarSketch).Id,
                    Profiles = _profileExtractor.Extract(invProfile)
                };
            }
            if (invSection is global::Inventor.Face invFace)
            {
                // Only the first loop marked outer is used; a face without one falls through to
                // the unsupported-section error.
                foreach (global::Inventor.EdgeLoop invEdgeLoop in invFace.EdgeLoops)
                {
                    if (invEdgeLoop.IsOuterEdgeLoop)
                    {
                        return _edgeLoopExtractor.Extract(invEdgeLoop);
                    }
                }
            }
            // Reached by any section that is neither a Profile nor a face with an outer loop.
            // NotSupportedExchangeEntity reaches the log unchanged because the outer catch
            // rethrows this exception type without rewrapping it.
            throw new LoftExtractorException("Not supported loft section.", ErrorCode.NotSupportedExchangeEntity);
        }

        private IPartElementFactory _partElementFactory;
        private IInventorObjectManager _inventorObjectManager;
        private IFeatureItemExtractor _featureItemExtractor;
        private IEdgeLoopExtractor _edgeLoopExtractor;
        private IExtractorLogWriter _logWriter;
        private ISketchExtractor _sketchExtractor;
        private IProfileExtractor _profileExtractor;
    }
}
