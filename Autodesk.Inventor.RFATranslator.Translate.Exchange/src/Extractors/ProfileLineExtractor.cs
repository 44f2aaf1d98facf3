/*
 * Converts a 2D line segment from a profile into a model-space Component.Line by mapping its start
 * and end points through the sketch. The ProfileEntity overload casts the curve and passes it on.
 * ExtractProfileLine does the work inside a StartLog/EndLog pair, wrapping COM and point failures
 * as ProfileLineExtractorException with PROFILE_LINE_ERROR, reporting them and rethrowing.
 */
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Inventor;
using PlanarSketch = Inventor.PlanarSketch;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal class ProfileLineExtractor : IProfileEntityExtractor
    {
        private IPointExtractor _pointExtractor;
        private IExtractorLogWriter _logWriter;

        public ProfileLineExtractor(IPointExtractor pointExtractor, IExtractorLogWriter logWriter)
        {
            this._pointExtractor = pointExtractor;
            this._logWriter = logWriter;
        }
        public Component.ProfileEntity Extract(global::Inventor.ProfileEntity invProfileEntity, PlanarSketch invSketch)
        {
           // A curve that is not a line segment is cast to null and rejected below.
           // OpposedToSketchEntity is not read, so the points keep the curve's own start/end
           // order.
           return this.ExtractProfileLine(invProfileEntity.Curve as global::Inventor.LineSegment2d, invSketch);
        }

        public Component.ProfileEntity ExtractProfileLine(global::Inventor.LineSegment2d invLine, PlanarSketch invSketch)
        {
            // This check runs before StartLog, so a null line throws without a log entry or an
            // error report.
            if (invLine == null)
            {
                throw new ProfileLineExtractorException("Argument is null: invLine");
            }

            _logWriter.StartLog("ProfileLine", invLine);
            try
            {
                try
                {
                    // Each endpoint is converted from sketch space to model space on its own; the
                    // resulting line stores only these two points.
                    global::Inventor.Point invStartPoint = invSketch.SketchToModelSpace(invLine.StartPoint);
                    global::Inventor.Point invEndPoint = invSketch.SketchToModelSpace(invLine.EndPoint);

                    Component.Line line = new Component.Line
                    {
                        StartPoint = this._pointExtractor.Extract(invStartPoint),
                        EndPoint =this._pointExtractor.Extract(invEndPoint)
                    };
                    Component.ProfileEntity profileEntity = new Component.ProfileEntity();
                    profileEntity.Geometry = line;
                    return profileEntity;
                }
                catch (System.Runtime.InteropServices.COMException comErr)
                {
                    throw new ProfileLineExtractorException("InventorAPI failed", comErr, Component.ErrorDefinitions.ErrorCode.PROFILE_LINE_ERROR);
                }
                catch (PointExtractorException ptEr)
                {
                    throw new ProfileLineExtractorException("extract point failed", ptEr, Component.ErrorDefinitions.ErrorCode.PROFILE_LINE_ERROR);
                }
            }
            catch (ProfileLineExtractorException err)
            {
                // The error is reported under this entity's log entry before rethrowing, so a
                // caller that wraps it reports again under its own entry.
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
