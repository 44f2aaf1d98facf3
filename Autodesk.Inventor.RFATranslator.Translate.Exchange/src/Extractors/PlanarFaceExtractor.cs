using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// Extract an inventor <see cref="global::Inventor.Face"/> into a <see cref="Component.PlanarFace"/>
    /// </summary>
    internal class PlanarFaceExtractor : IPlanarFaceExtractor
    {
        /// <summary>
        /// the planar face extractor depend on a instance of <see cref="IPartElementFactory"/> used for query and instantiate translate part elements.
        /// </summary>
        private IPartElementFactory _partElementFactory;

        /// <summary>
        /// the planar face extractor depend on a instance of <see cref="IInventorObjectManager"/> for query the existence of an element by inventor object.
        /// </summary>
        private IInventorObjectManager _inventorObjectManager;

        private ICurveExtractorFactory _curveExtractorFactory;

        /// <summary>
        /// the planar face extractor depend on a instance of <see cref="IPlaneExtractor"/>
        /// </summary>
        private IPlaneExtractor _planeExtractor;

        private IEdgeLoopExtractor _edgeLoopExtractor;
        private IExtractorLogWriter _logWriter;

        public PlanarFaceExtractor(
            IPartElementFactory partElementFactory,
            IInventorObjectManager inventorObjectManager,
            ICurveExtractorFactory curveExtractorFactory,
            IPlaneExtractor planeExtractor,
            IEdgeLoopExtractor edgeLoopExtractor,
            IExtractorLogWriter logWriter
            )
        {
            this._partElementFactory = partElementFactory;
            this._inventorObjectManager = inventorObjectManager;
            this._curveExtractorFactory = curveExtractorFactory;
            this._planeExtractor = planeExtractor;
            this._edgeLoopExtractor = edgeLoopExtractor;
            this._logWriter = logWriter;
        }

        /// <summary>
        /// first check whether the face already exist. if yes, then simply return it.
        /// if not, then extract all face properties
        /// 1. extract plane
        /// 2. extract outer loop
        /// 3. extract owning feature
        /// <see cref="Component.PlanarEntity.Plane"/>
        /// </summary>
        /// <param name="invFace">non-null inventor face</param>
        /// <returns><see cref="Component.PlanarFace"/></returns>
        /// <exception cref="PlanarFaceExtractorException">there are three kinds of error will cause an exception. 
        ///\n 1. the argument is null.
        ///\n 2. inventor api error.
        ///\n 3. destructed geometry, like a plane has an arc outer loops.</exception>
        public virtual Component.IFace ExtractFace(global::Inventor.Face invFace)
        {
            return Extract(invFace);
        }
        public virtual Component.PlanarFace Extract(global::Inventor.Face invFace)
        {
            if (invFace == null)
            {
                throw new PlanarFaceExtractorException("Argument is null: invFace");
            }

            // A face already registered is returned without reading its plane or feature again,
            // but its current outer loop is offered as another generation, which the face keeps
            // only when it differs from the last one (a later feature changed the face).
            Component.PlanarFace planeFace = this._inventorObjectManager.FindElementByInventorObject<Component.PlanarFace>(invFace);
            if (planeFace != null)
            {
                planeFace.AddOuterLoopGeneration(this.ExtractOuterLoop(invFace));
                return planeFace;
            }

            // Logging starts only after the null check and the lookup, so a null face or an
            // already registered face writes no log entry.
            this._logWriter.StartLog("PlanarFace", invFace);
            // Stays invalid unless registration completes, so EndLog in the finally block records
            // a real id only on success.
            uint effectedElementId = Component.Element.InvalidId;

            try
            {
                try
                {
                    global::Inventor.Plane invPlane = invFace.Geometry as global::Inventor.Plane;
                    if (invPlane == null)
                    {
                        throw new PlanarFaceExtractorException("Can not extract non-planar inventor face");
                    }

                    planeFace = this._partElementFactory.CreatePlanarFace();
                    planeFace.Plane = this._planeExtractor.Extract(invPlane);
                    // The plane data carries the surface's own normal; a face whose
                    // parameterization is reversed points the other way, so the normal is flipped
                    // to match the face.
                    if (invFace.IsParamReversed)
                    {
                        planeFace.Plane.Normal = planeFace.Plane.Normal.ScaleBy(-1.0);
                    }
                    planeFace.AddOuterLoopGeneration(this.ExtractOuterLoop(invFace));

                    //Query and set the created by feature. The created by feature element should be already registered.
                    Component.Feature feature =
                        this._inventorObjectManager.FindElementByInventorObject<Component.Feature>(invFace.CreatedByFeature);
                    // Features must be registered before their faces; a face whose owning feature
                    // is unknown is treated as an error rather than left without an owner.
                    if (feature == null)
                    {
                        throw new PlanarFaceExtractorException("Owning feature doesn't exist.",null, Component.ErrorDefinitions.ErrorCode.PLANAR_FACE_HOSTFEATURE_ERR);
                    }
                    planeFace.CreatedByFeatureId = feature.Id;

                    planeFace.SurfaceBodyId=this._inventorObjectManager.FindInventorObjectId(invFace.SurfaceBody);

                    //Register the face element.
                    this._partElementFactory.RegisterElement(planeFace);
                    this._inventorObjectManager.RegisterInventorObjectId(invFace, planeFace.Id);
                    effectedElementId = planeFace.Id;

                    return planeFace;
                }
                catch (System.Runtime.InteropServices.COMException comErr)
                {
                    // COM failures are wrapped so that the outer handler reports them with an
                    // error code and then rethrows.
                    throw new PlanarFaceExtractorException("Inventor API error.", comErr, Component.ErrorDefinitions.ErrorCode.PLANAR_FACE_HOSTFEATURE_ERR);
                }
            }
            catch (PlanarFaceExtractorException pfEx)
            {
                _logWriter.ReportError(pfEx.ErrorCode, pfEx.Message);
                // The original exception is rethrown after reporting, so callers still see it;
                // EndLog runs either way.
                throw;
            }
            finally
            {
                _logWriter.EndLog(effectedElementId);
            }
        }

        /// <summary>
        /// Returns the first loop flagged as outer; a face with no outer loop throws with no error
        /// code.
        /// </summary>
        private Component.EdgeLoop ExtractOuterLoop(global::Inventor.Face invFace)
        {
            foreach (global::Inventor.EdgeLoop invLoop in invFace.EdgeLoops)
            {
                if (invLoop.IsOuterEdgeLoop)
                {
                    return this._edgeLoopExtractor.Extract(invLoop);
                }
            }
            throw new PlanarFaceExtractorException("PlanarFaceExtractor.ExtractOuterLoop");
        }
    }
}
