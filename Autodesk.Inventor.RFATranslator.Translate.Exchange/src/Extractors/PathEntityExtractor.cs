/*
 * Builds a Component.PathEntity from one Inventor path entity by giving its curve to the injected
 * curve extractor. The call is logged, and COM or curve extraction failures become
 * PathEntityExtractorException with FeatureSketchPathPathError, which is reported and rethrown.
 */
using System.Runtime.InteropServices;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal class PathEntityExtractor : IPathEntityExtractor
    {
        public PathEntityExtractor(ICurveExtractor curveExtractor, IExtractorLogWriter logWriter)
        {
            _curveExtractor = curveExtractor;
            _logWriter = logWriter;
        }

        /// <summary>
        /// Only Geometry is set here; PathExtractor fills in the referenced sketch entity id
        /// afterwards.
        /// </summary>
        public Component.PathEntity Extract(global::Inventor.PathEntity invPathEntity)
        {
            // A null entity is rejected before StartLog, so it is neither logged nor reported.
            if (null == invPathEntity)
            {
                throw new PathEntityExtractorException("Argument is null: invPathEntity.");
            }

            _logWriter.StartLog("PathEntity", invPathEntity);
            try
            {
                try
                {
                    var pathEntity = new Component.PathEntity();
                    pathEntity.Geometry =  _curveExtractor.Extract(invPathEntity.Curve);
                    
                    return pathEntity;
                }
                catch(COMException e)
                {
                    throw new PathEntityExtractorException("Inventor API PathEntity.Curve failed.", e, 
                        Component.ErrorDefinitions.ErrorCode.FeatureSketchPathPathError);
                }
                catch(CurveExtractorException e)
                {
                    throw new PathEntityExtractorException("Failed to extract path entity geometry.", e, 
                        Component.ErrorDefinitions.ErrorCode.FeatureSketchPathPathError);
                }
            }
            catch (PathEntityExtractorException e)
            {
                // Each failure is reported once here and rethrown unchanged, and EndLog below
                // closes the entry on every path after StartLog.
                _logWriter.ReportError(e.ErrorCode, e.Message);
                throw;
            }
            finally
            {
                _logWriter.EndLog();
            }
        }

        private ICurveExtractor _curveExtractor;
        private IExtractorLogWriter _logWriter;
    }

}
