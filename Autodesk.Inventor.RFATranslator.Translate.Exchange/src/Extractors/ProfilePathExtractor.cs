/*
 * Turns one Inventor profile path into a list of profile entities, each linked to the element of
 * the sketch entity it came from. The parent planar sketch is found two levels up and looked up in
 * the object manager. Then, for each profile entity that is not degraded, the sketch entity
 * extractor (chosen by sketch entity type) runs first and the profile entity extractor (chosen by
 * curve type) runs second. The sketch entity's Id is stored on the new profile entity, so that
 * order is needed. Sketch entity, profile entity and COM failures are wrapped as
 * ProfilePathExtractorException, reported and rethrown.
 */
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Inventor;
using System;
using System.Collections.Generic;
using PlanarSketch = Inventor.PlanarSketch;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal class ProfilePathExtractor : IProfilePathExtractor
    {
        private IInventorObjectManager _inventorObjectManager;
        private IProfileEntityExtractorFactory _profileEntityExtractorFactory;
        private ISketchEntityExtractorFactory _sketchEntityExtractorFactory;
        private IInventorGeometryUtil _inventorGeometryUtil;
        private IExtractorLogWriter _logWriter;

        public ProfilePathExtractor(
            IInventorObjectManager inventorObjectManager,
            IProfileEntityExtractorFactory profileEntityExtractorFactory,
            ISketchEntityExtractorFactory sketchEntityExtractorFactory,
            IInventorGeometryUtil inventorGeometryUtil,
            IExtractorLogWriter logWriter
            )
        {
            this._inventorObjectManager = inventorObjectManager;
            this._profileEntityExtractorFactory = profileEntityExtractorFactory;
            this._inventorGeometryUtil = inventorGeometryUtil;
            this._logWriter = logWriter;
            this._sketchEntityExtractorFactory = sketchEntityExtractorFactory;
        }

        public List<Component.ProfileEntity> Extract(global::Inventor.ProfilePath invProfilePath)
        {
            if (invProfilePath == null)
            {
                throw new ProfilePathExtractorException("Argument is null: invProfilePath");
            }

            this._logWriter.StartLog("ProfilePath", invProfilePath);
            try
            {
                try
                {
                    // Whatever sits two parents above the path must be a planar sketch; any other
                    // owner is reported as a path extraction error.
                    global::Inventor.PlanarSketch invSketch = invProfilePath.Parent.Parent as global::Inventor.PlanarSketch;
                    if (invSketch == null)
                    {
                        throw new ProfilePathExtractorException("profile path doesn't have a parent planar sketch.", Component.ErrorDefinitions.ErrorCode.PROFILEPATH_EXTRACT_ERR);
                    }

                    // The sketch element is looked up rather than created, and the result is cast
                    // with as, so an unregistered or non-Sketch element gives null, which is
                    // passed on to the sketch entity extractor.
                    Component.Sketch sketch = this._inventorObjectManager.FindElementByInventorObject(invSketch) as Component.Sketch;


                    List<Component.ProfileEntity> profileEntities = new List<Component.ProfileEntity>();
                    // Degraded entities are skipped entirely, so the returned list can be shorter
                    // than the path, or empty.
                    foreach (global::Inventor.ProfileEntity invPrfEntity in invProfilePath)
                    {
                        //check whether it is a degraded profileEntity
                        if (!this._inventorGeometryUtil.IsDegradedProfileEntity(invPrfEntity))
                        {
                            //sketch entity (like sketchline) is calculated in sketch
                            //ProfileEntity (like profileline) is calculated in absulote
                            global::Inventor.SketchEntity invSketchEntity = invPrfEntity.SketchEntity;

                            // The sketch entity is processed against the component sketch before
                            // the profile entity, because its Id is needed a few lines below.
                            Component.SketchEntity componentSketchEntity = this._sketchEntityExtractorFactory.GetSketchEntityExtractor(invSketchEntity.Type).Extract(sketch, invSketchEntity);

                            // The profile entity extractor receives the Inventor sketch so that it
                            // can map sketch coordinates to model space itself.
                            Component.ProfileEntity profileEntity = this._profileEntityExtractorFactory
                                .GetProfileEntityExtractor(invPrfEntity.CurveType).Extract(invPrfEntity, invSketch);
                            profileEntity.ReferencedSketchEntityId = componentSketchEntity.Id;
                            profileEntities.Add(profileEntity);
                        }
                    }
                    return profileEntities;
                }
                catch (SketchEntityExtractorException ex)
                {
                    throw new ProfilePathExtractorException("extract failed on some sketch entities.", ex, Component.ErrorDefinitions.ErrorCode.PROFILEPATH_EXTRACT_ERR);
                }
                catch (ProfileEntityExtractorException pEx)
                {
                    // The profile entity's error code, such as an arc or line error, is kept so
                    // the specific failure reaches the log.
                    throw new ProfilePathExtractorException("extract failed on some profile entities.", pEx, pEx.ErrorCode);
                }
                catch (System.Runtime.InteropServices.COMException comErr)
                {
                    throw new ProfilePathExtractorException("Inventor API error.", comErr, Component.ErrorDefinitions.ErrorCode.PROFILEPATH_EXTRACT_ERR);
                }
            }
            catch (ProfilePathExtractorException err)
            {
                // Each level reports under its own log entry before rethrowing, so one failure can
                // appear at the entity, path and profile levels.
                this._logWriter.ReportError(err.ErrorCode, err.Message);
                throw;
            }
            finally
            {
                this._logWriter.EndLog();
            }
        }
    }
}
