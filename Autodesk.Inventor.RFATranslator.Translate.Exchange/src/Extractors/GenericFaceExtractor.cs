/*
 * Produces the GenericFace element for an Inventor face, storing only the outer edge loop built by
 * the edge loop extractor. A face the object manager already knows is reused: it gets one more
 * outer loop generation and is returned without a log node. A new face gets its loop, then the ids
 * of its owning feature and its surface body. It is then registered with the element factory and
 * mapped to the Inventor face, so the feature and body must be registered first. COM failures
 * become GenericFaceExtractorException, which is reported to the face's log node and rethrown.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using System.Runtime.InteropServices;
using ErrorCode = Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions.ErrorCode;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// Builds export faces of any other surface kind. A GenericFace keeps no surface geometry, only
    /// its outer loop generations.
    /// </summary>
    class GenericFaceExtractor : IGenericFaceExtractor
    {
        public GenericFaceExtractor(IPartElementFactory partElementFactory, IInventorObjectManager inventorObjectManager,
            IEdgeLoopExtractor edgeLoopExtractor, IExtractorLogWriter logWriter)
        {
            _partElementFactory = partElementFactory;
            _inventorObjectManager = inventorObjectManager;
            _edgeLoopExtractor = edgeLoopExtractor;
            _logWriter = logWriter;
        }

        /// <summary>
        /// Interface entry point that returns the GenericFace as an IFace.
        /// </summary>
        public virtual IFace ExtractFace(global::Inventor.Face invFace)
        {
            return Extract(invFace);
        }

        public virtual Component.GenericFace Extract(global::Inventor.Face invFace)
        {
            // Checked before the lookup and before StartLog, so a null face opens no log node and
            // is not reported.
            if (null == invFace)
                throw new GenericFaceExtractorException("Argument is null: invFace");

            Component.GenericFace genericFace = _inventorObjectManager.FindElementByInventorObject<Component.GenericFace>(invFace);
            if (genericFace != null)
            {
                // Each call for a known face appends another outer loop generation rather than
                // replacing the earlier one.
                ExtractOuterLoop(invFace, genericFace);
                return genericFace;
            }

            _logWriter.StartLog("GenericFace", invFace);
            // Remains InvalidId unless registration completes, so EndLog records a real id only
            // for a fully extracted face.
            uint genericFaceId = Component.Element.InvalidId;
            try
            {
                try
                {
                    genericFace = _partElementFactory.CreateGenericFace();
                    // Runs before the feature lookup. An empty outer loop throws
                    // GenericFaceExtractorException, which skips the COMException catch and is
                    // reported by the outer one.
                    ExtractOuterLoop(invFace, genericFace);

                    Component.Feature owningFeature = _inventorObjectManager.FindElementByInventorObject<Component.Feature>(invFace.CreatedByFeature);
                    if (null == owningFeature)
                    {
                        // CreatedByFeatureId has no fallback, so a face whose feature was never
                        // registered fails here.
                        throw new GenericFaceExtractorException("Owning feature doesn't exist.", null, ErrorCode.ErrorExtractGenericFace);
                    }
                    genericFace.CreatedByFeatureId = owningFeature.Id;
                    // The body id comes from the manager's registry, which is why
                    // FeaturesExtractor registers all solid bodies before it extracts any feature.
                    genericFace.SurfaceBodyId = _inventorObjectManager.FindInventorObjectId(invFace.SurfaceBody);
                    // Registering with the factory, then mapping the Inventor face to
                    // genericFace.Id, lets a later lookup of the same face return this element.
                    _partElementFactory.RegisterElement(genericFace);
                    _inventorObjectManager.RegisterInventorObjectId(invFace, genericFace.Id);

                    genericFaceId = genericFace.Id;

                    return genericFace;
                }
                catch (COMException ex)
                {
                    throw new GenericFaceExtractorException("Inventor API error.", ex, ErrorCode.ErrorExtractGenericFace);
                }
            }
            catch (GenericFaceExtractorException extractorException)
            {
                _logWriter.ReportError(extractorException.ErrorCode, extractorException.Message);
                throw;
            }
            finally
            {
                _logWriter.EndLog(genericFaceId);
            }
        }

        /// <summary>
        /// Gathers the edges of every loop marked outer into one EdgeLoop, in loop order and then
        /// edge order, and drops inner loops. For a face with one outer loop of four edges, the new
        /// generation holds those four edges.
        /// </summary>
        private void ExtractOuterLoop(global::Inventor.Face invFace, Component.GenericFace genericFace)
        {
            Component.EdgeLoop outerEdgeLoop = new Component.EdgeLoop();
            foreach (global::Inventor.EdgeLoop invEdgeLoop in invFace.EdgeLoops)
            {
                if (invEdgeLoop.IsOuterEdgeLoop)
                {
                    foreach (Geometry edge in _edgeLoopExtractor.Extract(invEdgeLoop).Edges)
                    {
                        outerEdgeLoop.Edges.Add(edge);
                    }
                }
            }

            if (outerEdgeLoop.Edges.Count == 0)
            {
                // Rejects a face that has no outer loop or whose outer loops give no edges; this
                // exception is built without an explicit error code.
                throw new GenericFaceExtractorException("GenericFaceExtractor.ExtractOuterLoop");
            }
            genericFace.AddOuterLoopGeneration(outerEdgeLoop);
        }

        private IPartElementFactory _partElementFactory;
        private IInventorObjectManager _inventorObjectManager;
        private IEdgeLoopExtractor _edgeLoopExtractor;
        private IExtractorLogWriter _logWriter;
    }
}
