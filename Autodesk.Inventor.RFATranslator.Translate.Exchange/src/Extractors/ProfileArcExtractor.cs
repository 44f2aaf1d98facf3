/*
 * Rebuilds a 2D sketch arc from a profile as a 3D Component.Arc in model space. The center,
 * radius, start angle and sweep angle are read from Inventor, the start and end points are
 * computed in sketch coordinates, and then all three points are mapped into model space through
 * the sketch. The arc normal is the sketch plane normal, reversed when the profile entity runs
 * opposite to its sketch entity. Each call is bracketed by StartLog and EndLog; COM and point
 * failures become ProfileArcExtractorException with PROFILE_ARC_ERROR, which is reported to the
 * log and rethrown.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Inventor;
using System;
using PlanarSketch = Inventor.PlanarSketch;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal class ProfileArcExtractor : IProfileEntityExtractor
    {
        private TransientGeometry _invTransientGeometry;
        private IPointExtractor _pointExtractor;
        private IVectorExtractor _vectorExtractor;
        private IExtractorLogWriter _logWriter;

        public ProfileArcExtractor(
            IPointExtractor pointExtractor,
            IVectorExtractor vectorExtractor,
            TransientGeometry invTransientGeometry,
            IExtractorLogWriter logWriter) : base()
        {
            this._pointExtractor = pointExtractor;
            this._vectorExtractor = vectorExtractor;
            this._invTransientGeometry = invTransientGeometry;
            this._logWriter = logWriter;
        }
        public Component.ProfileEntity Extract(global::Inventor.ProfileEntity invProfileEntity, PlanarSketch invSketch)
        {
            // The curve is cast with as, so a curve that is not an arc arrives as null and is
            // rejected by the null check below.
            return this.ExtractProfileArc(invProfileEntity.Curve as global::Inventor.Arc2d, invProfileEntity.OpposedToSketchEntity, invSketch);
        }
        public Component.ProfileEntity ExtractProfileArc(global::Inventor.Arc2d invArc2d, bool bOpposedWithSketchEntity, PlanarSketch invSketch)
        {
            // This check runs before StartLog, so a null arc throws without a log entry or an
            // error report.
            if (invArc2d == null)
            {
                throw new ProfileArcExtractorException("Argument is null: invArc2d");
            }

            _logWriter.StartLog("ProfileArc", invArc2d);
            try
            {
                try
                {
                    double[] centerPoint = new double[2];
                    double radius;
                    double startAngle;
                    double sweepAngle;
                    // The center fills a two-element buffer by ref; the angles are passed to
                    // Math.Cos and Math.Sin below, so they are treated as radians.
                    invArc2d.GetArcData(ref centerPoint, out radius, out startAngle, out sweepAngle);

                    // Start point = center + radius·(cos a, sin a). Example: center (0,0), radius
                    // 2 and startAngle 0 give (2,0); with sweepAngle π/2, the end point below
                    // comes out at about (0,2).
                    double startPointX = centerPoint[0] + Math.Cos(startAngle) * radius;
                    double startPointY = centerPoint[1] + Math.Sin(startAngle) * radius;

                    double endPointX = centerPoint[0] + Math.Cos(startAngle + sweepAngle) * radius;
                    double endPointY = centerPoint[1] + Math.Sin(startAngle + sweepAngle) * radius;
                    // Points are built as 2D sketch points and converted only afterward, so the
                    // arithmetic above happens in sketch coordinates while the stored arc is in
                    // model space.
                    global::Inventor.Point startPoint = invSketch.SketchToModelSpace(
                        this._invTransientGeometry.CreatePoint2d(startPointX, startPointY));
                    global::Inventor.Point endPoint = invSketch.SketchToModelSpace(
                        this._invTransientGeometry.CreatePoint2d(endPointX, endPointY));
                    global::Inventor.Point centerPnt = invSketch.SketchToModelSpace(
                        this._invTransientGeometry.CreatePoint2d(centerPoint[0], centerPoint[1]));
                    // The normal comes from the sketch plane, not from the arc. A
                    // VectorExtractorException from this call is not one of the caught types, so
                    // it leaves the method without being rewrapped.
                    Component.Vector normal = this._vectorExtractor.Extract(invSketch.PlanarEntityGeometry.Normal);

                    Component.Arc arc = new Component.Arc
                    {
                        Normal = bOpposedWithSketchEntity ? normal.ScaleBy(-1.0) : normal,
                        StartPoint = this._pointExtractor.Extract(startPoint),
                        EndPoint = this._pointExtractor.Extract(endPoint),
                        CenterPoint = this._pointExtractor.Extract(centerPnt)
                    };
                    Component.ProfileEntity profileEntity = new Component.ProfileEntity();
                    profileEntity.Geometry = arc;

                    return profileEntity;
                }
                catch (System.Runtime.InteropServices.COMException comErr)
                {
                    throw new ProfileArcExtractorException("InventorAPI failed", comErr, Component.ErrorDefinitions.ErrorCode.PROFILE_ARC_ERROR);
                }
                catch (PointExtractorException ptEr)
                {
                    throw new ProfileArcExtractorException("extract point failed", ptEr, Component.ErrorDefinitions.ErrorCode.PROFILE_ARC_ERROR);
                }
            }
            catch (ProfileArcExtractorException err)
            {
                _logWriter.ReportError(err.ErrorCode, err.Message);
                throw;
            }
            finally
            {
                _logWriter.EndLog();
            }
        }
    }
}
