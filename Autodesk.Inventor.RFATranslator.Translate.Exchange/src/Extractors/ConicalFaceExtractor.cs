/*
 * Turns an Inventor conical face into an export conical face, or returns the one already
 * registered for it. A new face gets its cone geometry from the cone extractor and its outer loop
 * from the edge loop extractor. It is then linked to the export feature and surface body that the
 * object manager holds for the face's Inventor owners, and only then registered. The owning
 * feature must therefore be extracted and registered before its faces.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using System.Runtime.InteropServices;
using ErrorCode = Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions.ErrorCode;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// Builds export conical faces, reusing an element already registered for the same Inventor
    /// face.
    /// </summary>
    class ConicalFaceExtractor : IConicalFaceExtractor
    {
        public ConicalFaceExtractor(IPartElementFactory partElementFactory, IInventorObjectManager inventorObjectManager, IConeExtractor coneExtractor,
            IEdgeLoopExtractor edgeLoopExtractor, IExtractorLogWriter logWriter)
        {
            _partElementFactory = partElementFactory;
            _inventorObjectManager = inventorObjectManager;
            _coneExtractor = coneExtractor;
            _edgeLoopExtractor = edgeLoopExtractor;
            _logWriter = logWriter;
        }

        public virtual IFace ExtractFace(global::Inventor.Face invFace)
        {
            return Extract(invFace);
        }

        public virtual Component.ConicalFace Extract(global::Inventor.Face invFace)
        {
            if (null == invFace)
                throw new ConicalFaceExtractorException("Argument is null: invFace");

            // A face that is already registered is not rebuilt: its outer loop is read again and
            // added through AddOuterLoopGeneration. This path runs before StartLog, so a loop
            // failure here is not reported by the log writer.
            Component.ConicalFace conicalFace = _inventorObjectManager.FindElementByInventorObject<Component.ConicalFace>(invFace);
            if (conicalFace != null)
            {
                ExtractOuterLoop(invFace, conicalFace);
                return conicalFace;
            }

            _logWriter.StartLog("ConicalFace", invFace);
            // Stays InvalidId unless registration finishes, so EndLog records an id only for a
            // face that was registered.
            uint conicalFaceId = Component.Element.InvalidId;
            try
            {
                try
                {
                    // A face whose geometry is not a cone fails here, before the factory creates
                    // any element.
                    global::Inventor.Cone invCone = invFace.Geometry as global::Inventor.Cone;
                    if (null == invCone)
                        throw new ConicalFaceExtractorException("not a conical face");

                    conicalFace = _partElementFactory.CreateConicalFace();
                    conicalFace.Geometry = _coneExtractor.Extract(invCone);
                    ExtractOuterLoop(invFace, conicalFace);

                    // The lookup goes through the face's creating feature, so a feature that has
                    // not been extracted and registered makes the face fail.
                    Component.Feature owningFeature = _inventorObjectManager.FindElementByInventorObject<Component.Feature>(invFace.CreatedByFeature);
                    if (null == owningFeature)
                    {
                        throw new ConicalFaceExtractorException("Owning feature doesn't exist.", null, ErrorCode.ErrorExtractConicalFace);
                    }
                    conicalFace.CreatedByFeatureId = owningFeature.Id;
                    conicalFace.SurfaceBodyId = _inventorObjectManager.FindInventorObjectId(invFace.SurfaceBody);
                    // Registration comes last, so a failure in any earlier step leaves no partly
                    // built face registered with the factory or the object manager.
                    _partElementFactory.RegisterElement(conicalFace);
                    _inventorObjectManager.RegisterInventorObjectId(invFace, conicalFace.Id);

                    conicalFaceId = conicalFace.Id;

                    return conicalFace;
                }
                catch (COMException ex)
                {
                    throw new ConicalFaceExtractorException("Inventor API error.", ex, ErrorCode.ErrorExtractConicalFace);
                }
                catch (ConeExtractorException ex)
                {
                    throw new ConicalFaceExtractorException("Failed to extract cone geometry.", ex, ErrorCode.ErrorExtractConicalFace);
                }
            }
            catch (ConicalFaceExtractorException extractorException)
            {
                // Exceptions raised in this method, including the wrapped ones and the empty outer
                // loop one from ExtractOuterLoop, are reported once here and rethrown unchanged.
                _logWriter.ReportError(extractorException.ErrorCode, extractorException.Message);
                throw;
            }
            finally
            {
                _logWriter.EndLog(conicalFaceId);
            }
        }

        private void ExtractOuterLoop(global::Inventor.Face invFace, Component.ConicalFace conicalFace)
        {
            Component.EdgeLoop outerEdgeLoop = new Component.EdgeLoop();
            // Only outer loops contribute, and their edges are merged into one loop, so a face
            // with two outer loops yields one loop holding both edge sets.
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

            // A face with no outer loop edges is rejected rather than given an empty loop.
            if (outerEdgeLoop.Edges.Count == 0)
            {
                throw new ConicalFaceExtractorException("ConicalFaceExtractor.ExtractOuterLoop");
            }
            conicalFace.AddOuterLoopGeneration(outerEdgeLoop);
        }

        private IPartElementFactory _partElementFactory;
        private IInventorObjectManager _inventorObjectManager;
        private IConeExtractor _coneExtractor;
        private IEdgeLoopExtractor _edgeLoopExtractor;
        private IExtractorLogWriter _logWriter;
    }
}
