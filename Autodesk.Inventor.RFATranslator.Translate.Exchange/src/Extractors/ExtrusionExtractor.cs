/*
 * Converts an Inventor extrude feature in two passes. Extract maps the operation, converts the
 * definition, registers the extrusion and maps the Inventor feature to it. PostExtract then finds
 * a planar face on each side and turns it into a reference plane whose id the extrusion stores.
 * Extract's mapping must be in place before PostExtract runs, since the faces' owner is found
 * through it.
 */
using System;
using System.Runtime.InteropServices;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// Extracts an extrude feature: its operation and definition, then (post extract) the reference
    /// planes of its start and end faces, which need the registered feature as their owner.
    /// </summary>
    internal class ExtrusionExtractor : IFeatureExtractor
    {
        public ExtrusionExtractor(
            IPartElementFactory partElementFactory,
            IInventorObjectManager inventorObjectManager,
            IFeatureItemExtractor featureItemExtractor,
            IExtrusionDefExtractor extrusionDefExtractor,
            IPlanarFaceExtractor planarFaceExtractor,
            IReferencePlaneExtractor referencePlaneExtractor,
            IExtractorLogWriter logWriter)
        {
            _partElementFactory = partElementFactory;
            _inventorObjectManager = inventorObjectManager;
            _featureItemExtractor = featureItemExtractor;
            _extrusionDefExtractor = extrusionDefExtractor;
            _planarFaceExtractor = planarFaceExtractor;
            _referencePlaneExtractor = referencePlaneExtractor;
            _logWriter = logWriter;
        }

        public Component.Feature Extract(global::Inventor.PartFeature invPartFeature)
        {
            global::Inventor.ExtrudeFeature invExtrude = invPartFeature as global::Inventor.ExtrudeFeature;
            // The type check runs before StartLog, so a wrong feature type throws without a log
            // node or an error report.
            if (null == invExtrude)
            {
                throw new ExtrusionExtractorException("Invalid argument: invPartFeature");
            }

            _logWriter.StartLog("Extrusion", invExtrude);
            // Stays InvalidId unless registration succeeds, so EndLog records an id only for a
            // registered extrusion.
            uint extrusionId = Component.Element.InvalidId;
            try
            {
                try
                {
                    Component.Extrusion extrusion = _partElementFactory.CreateExtrusion();
                    extrusion.Operation = _featureItemExtractor.ExtractOperationType(invExtrude.Definition.Operation);
                    extrusion.Definition = _extrusionDefExtractor.Extract(invExtrude.Definition);

                    // Registration follows the definition, so a definition failure leaves no
                    // extrusion registered or mapped for PostExtract to use.
                    _partElementFactory.RegisterElement(extrusion);
                    _inventorObjectManager.RegisterInventorObjectId(invExtrude, extrusion.Id);
                    extrusionId = extrusion.Id;

                    return extrusion;
                }
                catch (COMException e)
                {
                    throw new ExtrusionExtractorException("Inventor API failed when reading extrude feature data.", e,
                        ErrorCode.FailedToParseInventorData);
                }
                catch (ExtractorException e)
                {
                    // Collaborator failures keep their own error code rather than the generic
                    // parse code.
                    throw new ExtrusionExtractorException("Failed to extract extrude feature data.", e, e.ErrorCode);
                }
            }
            catch (ExtrusionExtractorException e)
            {
                // Wrapped exceptions from the inner block are reported here once and rethrown as
                // they are.
                _logWriter.ReportError(e.ErrorCode, e.Message);
                throw;
            }
            catch (Exception e)
            {
                // Any exception type not caught above is reported with the generic code and
                // wrapped, so nothing but ExtrusionExtractorException leaves this try.
                _logWriter.ReportError(ErrorCode.FailedToParseInventorData,
                    "Unexpected exception in ExtrusionExtractor.Extract.");
                throw new ExtrusionExtractorException("Failed to extract extrude feature.", e,
                    ErrorCode.FailedToParseInventorData);
            }
            finally
            {
                _logWriter.EndLog(extrusionId);
            }
        }

        /// <summary>
        /// Always true, which marks this extractor as one whose PostExtract is wanted after
        /// Extract.
        /// </summary>
        public bool NeedPostExtract()
        {
            return true;
        }

        /// <summary>
        /// Face and reference plane failures are reported by their extractors and thrown on; the
        /// extrusion keeps InvalidId for a side without a planar face.
        /// </summary>
        public void PostExtract(global::Inventor.PartFeature invPartFeature, Component.Feature feature)
        {
            global::Inventor.ExtrudeFeature invExtrude = invPartFeature as global::Inventor.ExtrudeFeature;
            Component.Extrusion extrusion = feature as Component.Extrusion;
            // PostExtract needs both the Inventor extrude feature and the extrusion it produced;
            // if either has the wrong type, it fails before any face is read.
            if (null == invExtrude || null == extrusion)
            {
                throw new ExtrusionExtractorException("Invalid argument: invPartFeature");
            }

            try
            {
                // The start side is resolved first; if it throws, neither id is set.
                extrusion.StartReferencePlaneId = ExtractReferencePlaneId(invExtrude.StartFaces);
                extrusion.EndReferencePlaneId = ExtractReferencePlaneId(invExtrude.EndFaces);
            }
            catch (COMException e)
            {
                _logWriter.ReportError(ErrorCode.FailedToParseInventorData, "Inventor API failed when reading extrude feature faces.");
                throw new ExtrusionExtractorException("Inventor API failed when reading extrude feature faces.", e,
                    ErrorCode.FailedToParseInventorData);
            }
        }

        /// <summary>
        /// The first planar face gives the reference plane; the faces of one side are coplanar.
        /// </summary>
        private uint ExtractReferencePlaneId(global::Inventor.Faces invFaces)
        {
            // Non-planar faces are skipped: with a cylindrical face first and a planar face
            // second, the second one gives the plane.
            foreach (global::Inventor.Face invFace in invFaces)
            {
                if (invFace.Geometry is global::Inventor.Plane)
                {
                    return _referencePlaneExtractor.Extract(_planarFaceExtractor.Extract(invFace)).Id;
                }
            }
            // Also returned when the collection is empty.
            return Component.Element.InvalidId;
        }

        private IPartElementFactory _partElementFactory;
        private IInventorObjectManager _inventorObjectManager;
        private IFeatureItemExtractor _featureItemExtractor;
        private IExtrusionDefExtractor _extrusionDefExtractor;
        private IPlanarFaceExtractor _planarFaceExtractor;
        private IReferencePlaneExtractor _referencePlaneExtractor;
        private IExtractorLogWriter _logWriter;
    }
}
