/*
 * Converts a 2D sketch circle from a profile into a model-space Component.Circle. Only the center
 * is mapped through the sketch; the radius is copied unchanged, and the normal is the sketch plane
 * normal. The work is bracketed by StartLog and EndLog. COM, point and vector failures are wrapped
 * as ProfileCircleExtractorException with PROFILE_CIRCLE_ERROR, reported to the log and rethrown.
 */
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Inventor;
using PlanarSketch = Inventor.PlanarSketch;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    ///  ProfileCircleExtractor's result is in absolute coordinate. Not in Sketch coordinate
    /// </summary>
    internal class ProfileCircleExtractor : IProfileEntityExtractor
    {
        private IPointExtractor _pointExtractor;
        private IVectorExtractor _vectorExtractor;
        private IExtractorLogWriter _logWriter;

        public ProfileCircleExtractor(IPointExtractor pointExtractor, IVectorExtractor vectorExtractor
            , IExtractorLogWriter logWriter)
        {
            this._pointExtractor = pointExtractor;
            this._vectorExtractor = vectorExtractor;
            this._logWriter = logWriter;
        }
        public Component.ProfileEntity Extract(global::Inventor.ProfileEntity invProfileEntity, PlanarSketch invSketch)
        {
            // A curve that is not a circle is cast to null and rejected below.
            // OpposedToSketchEntity is not read, so the circle normal is never reversed.
            return ExtractProfileCircle(invProfileEntity.Curve as global::Inventor.Circle2d, invSketch);
        }


        public Component.ProfileEntity ExtractProfileCircle(global::Inventor.Circle2d invCircle2d, PlanarSketch invSketch)
        {
            // This check runs before StartLog, so a null circle throws without a log entry or an
            // error report.
            if (invCircle2d == null)
            {
                throw new ProfileCircleExtractorException("Argument is null: invCircle2d");
            }

            this._logWriter.StartLog("ProfileCircle", invCircle2d);
            try
            {
                try
                {
                    // The center is the only point mapped from sketch space to model space; a
                    // circle needs no start or end point.
                    global::Inventor.Point invPoint = invSketch.SketchToModelSpace(invCircle2d.Center);
                    global::Inventor.UnitVector invNormal = invSketch.PlanarEntityGeometry.Normal;
                    // The radius is copied from the sketch circle without any conversion.
                    double radius = invCircle2d.Radius;

                    Component.Circle circle = new Component.Circle
                    {
                        Center = this._pointExtractor.Extract(invPoint),
                        Normal = this._vectorExtractor.Extract(invNormal),
                        Radius = radius
                    }; 

                    Component.ProfileEntity profileEntity = new Component.ProfileEntity();
                    profileEntity.Geometry = circle;

                    return profileEntity;
                }
                catch (System.Runtime.InteropServices.COMException comErr)
                {
                    throw new ProfileCircleExtractorException("InventorAPI failed", comErr, Component.ErrorDefinitions.ErrorCode.PROFILE_CIRCLE_ERROR);
                }
                catch (PointExtractorException ptEr)
                {
                    throw new ProfileCircleExtractorException("extract point failed", ptEr, Component.ErrorDefinitions.ErrorCode.PROFILE_CIRCLE_ERROR);
                }
                catch (VectorExtractorException vecErr)
                {
                    throw new ProfileCircleExtractorException("extract vector failed", vecErr, Component.ErrorDefinitions.ErrorCode.PROFILE_CIRCLE_ERROR);
                }
            }
            catch (ProfileCircleExtractorException pcErr)
            {
                _logWriter.ReportError(pcErr.ErrorCode, pcErr.Message);
                throw;
            }
            finally
            {
                _logWriter.EndLog();
            }
        }
    }
}
