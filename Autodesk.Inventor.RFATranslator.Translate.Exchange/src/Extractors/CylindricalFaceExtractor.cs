/*
 * Turns an Inventor face whose geometry is a cylinder into a registered component cylindrical
 * face, reusing earlier results through the object manager. A face seen before is returned from
 * the lookup after another outer loop generation is appended. A new face gets its cylinder
 * geometry, outer loop, owning feature id and surface body id, then is registered with the element
 * factory and mapped to its Inventor face so later calls find it. The owning feature must already
 * be extracted and registered.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Inventor;
using System.Runtime.InteropServices;
using ErrorCode = Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions.ErrorCode;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    class CylindricalFaceExtractor : ICylindricalFaceExtractor
    {
        public CylindricalFaceExtractor(IPartElementFactory partElementFactory, IInventorObjectManager inventorObjectManager, ICylinderExtractor cylinderExtractor,
            IEdgeLoopExtractor edgeLoopExtractor, IExtractorLogWriter logWriter)
        {
            _partElementFactory = partElementFactory;
            _inventorObjectManager = inventorObjectManager;
            _cylinderExtractor = cylinderExtractor;
            _edgeLoopExtractor = edgeLoopExtractor;
            _logWriter = logWriter;
        }

        /// <summary>
        /// Exposes Extract through the general IFace return type for callers that handle faces of
        /// any kind.
        /// </summary>
        public virtual IFace ExtractFace(global::Inventor.Face invFace)
        {
            return Extract(invFace);
        }

        public virtual Component.CylindricalFace Extract(global::Inventor.Face invFace)
        {
            if (null == invFace)
                throw new CylindricalFaceExtractorException("Argument is null: invFace");

            Component.CylindricalFace cylindricalFace = _inventorObjectManager.FindElementByInventorObject<Component.CylindricalFace>(invFace);
            // Every repeated call appends one more outer loop generation to the stored face, and
            // this path writes no log entry.
            if (cylindricalFace != null)
            {
                ExtractOuterLoop(invFace, cylindricalFace);
                return cylindricalFace;
            }

            // Logging starts only after the lookup misses, so StartLog and EndLog pair up for new
            // faces alone.
            _logWriter.StartLog("CylindricalFace", invFace);
            uint cylindricalFaceId = Component.Element.InvalidId;
            try
            {
                try
                {
                    //make sure this is cylindrical face
                    global::Inventor.Cylinder invCylinder = invFace.Geometry as global::Inventor.Cylinder;
                    // The as cast gives null for any other surface geometry, such as a plane,
                    // which is rejected here.
                    if (null == invCylinder)
                        throw new CylindricalFaceExtractorException("not a cylindrical face");

                    cylindricalFace = _partElementFactory.CreateCylindricalFace();
                    cylindricalFace.Geometry = _cylinderExtractor.Extract(invCylinder);
                    ExtractOuterLoop(invFace, cylindricalFace);

                    // Faces resolve to features already registered; a face whose feature was not
                    // extracted fails here with the default face error code.
                    Component.Feature owningFeature = _inventorObjectManager.FindElementByInventorObject<Component.Feature>(invFace.CreatedByFeature);
                    if (null == owningFeature)
                    {
                        throw new CylindricalFaceExtractorException("Owning feature doesn't exist.", null, ErrorCode.CylindricalFaceExtractor_Default);
                    }
                    cylindricalFace.CreatedByFeatureId = owningFeature.Id;
                    cylindricalFace.SurfaceBodyId = _inventorObjectManager.FindInventorObjectId(invFace.SurfaceBody);
                    _partElementFactory.RegisterElement(cylindricalFace);
                    // Mapping the Inventor face to the new id is what lets the lookup at the top
                    // of Extract succeed on the next call.
                    _inventorObjectManager.RegisterInventorObjectId(invFace, cylindricalFace.Id);

                    cylindricalFaceId = cylindricalFace.Id;

                    return cylindricalFace;
                }
                catch (COMException ex)
                {
                    throw new CylindricalFaceExtractorException("Inventor API error.", ex, ErrorCode.CylindricalFaceExtractor_Default);
                }
            }
            catch (CylindricalFaceExtractorException extractorException)
            {
                _logWriter.ReportError(extractorException.ErrorCode, extractorException.Message);
                throw;
            }
            finally
            {
                // Receives InvalidId when any step above threw, since the id is assigned only
                // after registration.
                _logWriter.EndLog(cylindricalFaceId);
            }
        }

        /// <summary>
        /// Collects the edges of every outer edge loop of the face, in loop order, into one new
        /// EdgeLoop and adds it as a generation. Zero edges throws, and on the cached path that
        /// exception reaches the caller without being logged.
        /// </summary>
        private void ExtractOuterLoop(global::Inventor.Face invFace, Component.CylindricalFace cylindricalFace)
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
                throw new CylindricalFaceExtractorException("CylindricalFaceExtractor.ExtractOuterLoop");
            }
            cylindricalFace.AddOuterLoopGeneration(outerEdgeLoop);
        }

        private IPartElementFactory _partElementFactory;
        private IInventorObjectManager _inventorObjectManager;
        private ICylinderExtractor _cylinderExtractor;
        private IEdgeLoopExtractor _edgeLoopExtractor;
        private IExtractorLogWriter _logWriter;
    }
}
