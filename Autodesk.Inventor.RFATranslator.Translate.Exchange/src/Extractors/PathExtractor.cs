/*
 * Converts an Inventor path into a list of Component.PathEntity, one for each entity in the order
 * the path enumerates them, and links each entry to the sketch entity it came from. For each entry
 * it first extracts the underlying sketch entity. Dynamic dispatch picks the 2D or 3D overload at
 * run time. It then extracts the path entity through an extractor chosen by curve type and copies
 * the sketch entity's Id onto it. 2D entities are resolved through their parent planar sketch and
 * 3D entities through the virtual sketch extractor. Failures become PathExtractorException with
 * FeatureSketchPathPathError, except path entity failures, which keep their own code.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.CSharp.RuntimeBinder;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal class PathExtractor : IPathExtractor
    {
        public PathExtractor(
            ISketchExtractor sketchExtractor,
            IVirtualSketchExtractor virtualSketchExtractor,
            IPathEntityExtractorFactory pathEntityExtractorFactory,
            ISketchEntityExtractorFactory sketchEntityExtractorFactory,
            ISketchEntity3DExtractorFactory sketchEntity3DExtractorFactory,
            IExtractorLogWriter logWriter)
        {
            _sketchExtractor = sketchExtractor;
            _virtualSketchExtractor = virtualSketchExtractor;
            _pathEntityExtractorFactory = pathEntityExtractorFactory;
            _sketchEntityExtractorFactory = sketchEntityExtractorFactory;
            _sketchEntity3DExtractorFactory = sketchEntity3DExtractorFactory;
            _logWriter = logWriter;
        }

        /// <summary>
        /// The object is cast to dynamic so overload resolution uses the COM object's actual
        /// interface at run time; if it is neither a SketchEntity nor a SketchEntity3D, binding
        /// fails with RuntimeBinderException, reported as an unsupported sketch entity.
        /// </summary>
        private Component.SketchEntity ExtractSketchEntity(object invSketchEntity)
        {
            try
            {
                return ExtractSketchEntityByType((dynamic)invSketchEntity);
            }
            catch (RuntimeBinderException e)
            {
                throw new PathExtractorException("Not supported Sketch Entity!", e,
                    Component.ErrorDefinitions.ErrorCode.FeatureSketchPathPathError);
            }
        }

        /// <summary>
        /// The parent sketch is extracted first so that the extractor chosen by the entity's Type
        /// gets the Component.Sketch the entity belongs to. Parent is cast with as, so a parent
        /// that is not a PlanarSketch reaches the sketch extractor as null.
        /// </summary>
        private Component.SketchEntity ExtractSketchEntityByType(global::Inventor.SketchEntity invSketchEntity)
        {
            if (null == invSketchEntity)
            {
                throw new PathExtractorException("Argument is null: invSketchEntity.",
                    Component.ErrorDefinitions.ErrorCode.FeatureSketchPathPathError);
            }

            try
            {
                Component.Sketch parentSketch = _sketchExtractor.Extract(invSketchEntity.Parent as global::Inventor.PlanarSketch);
                return _sketchEntityExtractorFactory.GetSketchEntityExtractor(invSketchEntity.Type).
                    Extract(parentSketch, invSketchEntity);
            }
            catch(COMException e)
            {
                throw new PathExtractorException("Inventor API failed.", e, 
                    Component.ErrorDefinitions.ErrorCode.FeatureSketchPathPathError);
            }
            catch(SketchExtractorException e)
            {
                throw new PathExtractorException("Failed to extract parent sketch of path sketch entity.", e, 
                    Component.ErrorDefinitions.ErrorCode.FeatureSketchPathPathError);
            }
            catch(SketchEntityExtractorException e)
            {
                throw new PathExtractorException("Failed to extract sketch entity of path entity.", e, 
                    Component.ErrorDefinitions.ErrorCode.FeatureSketchPathPathError);
            }
        }

        /// <summary>
        /// Unlike the 2D overload, the virtual sketch extractor receives the 3D entity itself
        /// rather than its parent, and the extractor is taken from the 3D factory keyed on the
        /// entity's Type.
        /// </summary>
        private Component.SketchEntity ExtractSketchEntityByType(global::Inventor.SketchEntity3D invSketchEntity3D)
        {
            if (null == invSketchEntity3D)
            {
                throw new PathExtractorException("Argument is null: invSketchEntity3D.",
                    Component.ErrorDefinitions.ErrorCode.FeatureSketchPathPathError);
            }

            try
            {
                Component.VirtualSketch parent3DSketch = _virtualSketchExtractor.Extract(invSketchEntity3D);
                return _sketchEntity3DExtractorFactory.GetSketchEntity3DExtractor(invSketchEntity3D.Type).
                    Extract(parent3DSketch, invSketchEntity3D);
            }
            catch(COMException e)
            {
                throw new PathExtractorException("Inventor API failed.", e, 
                    Component.ErrorDefinitions.ErrorCode.FeatureSketchPathPathError);
            }
            catch(SketchExtractorException e)
            {
                throw new PathExtractorException("Failed to extract parent sketch of path sketch entity.", e, 
                    Component.ErrorDefinitions.ErrorCode.FeatureSketchPathPathError);
            }
            catch(SketchEntityExtractorException e)
            {
                throw new PathExtractorException("Failed to extract sketch entity of path entity.", e, 
                    Component.ErrorDefinitions.ErrorCode.FeatureSketchPathPathError);
            }
        }

        /// <summary>
        /// An empty path gives an empty list. Any failure stops the loop, so no partial list is
        /// returned.
        /// </summary>
        public IEnumerable<Component.PathEntity> Extract(global::Inventor.Path invPath)
        {
            if (null == invPath)
            {
                throw new PathExtractorException("Argument is null: invPath");
            }

            _logWriter.StartLog("Path", invPath);
            try
            {
                try
                {
                    List<Component.PathEntity> result = new List<Component.PathEntity>();
                    foreach(global::Inventor.PathEntity invPathEntity in invPath)
                    {
                        Component.SketchEntity sketchEntity = ExtractSketchEntity(invPathEntity.SketchEntity);
                        // The extractor is chosen by the path entity's CurveType, independently of
                        // the sketch entity's type.
                        Component.PathEntity pathEntity = _pathEntityExtractorFactory.
                            GetPathEntityExtractor(invPathEntity.CurveType).Extract(invPathEntity);
                        pathEntity.ReferencedSketchEntityId = sketchEntity.Id;
                        result.Add(pathEntity);
                    }
                    return result;
                }
                catch(COMException e)
                {
                    throw new PathExtractorException("Inventor API failed.", e, 
                        Component.ErrorDefinitions.ErrorCode.FeatureSketchPathPathError);
                }
                catch(PathEntityExtractorException e)
                {
                    // Unlike the other wraps, this one keeps the inner exception's error code.
                    throw new PathExtractorException("Failed to extract path entity.", e, e.ErrorCode);
                }
            }
            catch(PathExtractorException e)
            {
                _logWriter.ReportError(e.ErrorCode, e.Message);
                throw;
            }
            finally
            {
                // EndLog closes the entry opened by StartLog on success and on every exception
                // after it.
                _logWriter.EndLog();
            }
        }

        private ISketchExtractor _sketchExtractor;
        private IVirtualSketchExtractor _virtualSketchExtractor;
        private IPathEntityExtractorFactory _pathEntityExtractorFactory;
        private ISketchEntityExtractorFactory _sketchEntityExtractorFactory;
        private ISketchEntity3DExtractorFactory _sketchEntity3DExtractorFactory;
        private IExtractorLogWriter _logWriter;

    }

}
