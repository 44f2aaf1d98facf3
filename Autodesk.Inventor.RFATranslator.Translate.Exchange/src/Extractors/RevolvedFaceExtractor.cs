/*
 * Turns an Inventor face generated by revolving a sketch curve into a registered RevolvedFace. The
 * element carries that curve, the face's outer boundary edges and the ids of its owning feature
 * and surface body. The sketch entity and the feature must already be in the object manager,
 * because they are only looked up here. A face already in the object manager is returned after
 * another outer-loop extraction, without logging. A new face is registered only after every lookup
 * succeeds.
 */
using System;
using System.Runtime.InteropServices;
using System.Linq;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Inventor;

using T = Autodesk.Inventor.RFATranslator.Translate.Component;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
	internal class RevolvedFaceExtractor : IRevolvedFaceExtractor, Extractors.IFaceExtractor
	{
		private IPartElementFactory _partElementFactory;

		private IInventorObjectManager _inventorObjectManager;

		private IEdgeLoopExtractor _edgeLoopExtractor;
		
		private IExtractorLogWriter _logWriter;

		#region Constructors

		public RevolvedFaceExtractor( IPartElementFactory partElementFactory,
		                               IInventorObjectManager inventorObjectManager,
		                               IEdgeLoopExtractor edgeLoopExtractor,
		                               IExtractorLogWriter logWriter )
		{
		    _partElementFactory = partElementFactory;
			_inventorObjectManager = inventorObjectManager;

			_edgeLoopExtractor = edgeLoopExtractor;
			
			_logWriter = logWriter;
		}

		#endregion Constructors

		#region IRevolvedFaceExtractor Members

		/// <summary>
		/// Serves the generic face extractor interface by delegating to the typed Extract.
		/// </summary>
		public virtual T.IFace ExtractFace( Face invFace )
		{
		    return Extract( invFace );
		}

		public virtual T.RevolvedFace Extract( Face invFace )
		{
			if (invFace == null)
				throw new RevolvedFaceExtractorException(string.Format("Argument is null: {0}", nameof(invFace)));

			// On a hit, ExtractOuterLoop still runs, so each such call adds one more outer-loop
			// generation to the existing face.
			T.RevolvedFace revolvedFace = _inventorObjectManager.FindElementByInventorObject<T.RevolvedFace>(invFace);
			if (revolvedFace != null)
			{   // There is an extracted Face that corresponds to the read one.
                // but the revolved face's edge loop generation very probably has not been extracted yet.
                // in this situation,the revolved face is owned by the opposite side planar sketch,we need to extract it now.
				ExtractOuterLoop(invFace, revolvedFace);
				
				return revolvedFace;
			}

			_logWriter.StartLog("RevolvedFace", invFace);

			// Stays InvalidId unless the face is registered, so EndLog records an id only on
			// success.
			uint nLogElemId = T.Element.InvalidId;
			try
			{
				try
				{
					revolvedFace = _partElementFactory.CreateRevolvedFace();
					
					// The sketch curve that was revolved; its element must already exist, or
					// extraction stops with an error.
					global::Inventor.SketchEntity invSketchEntity = invFace._CreatedFromCurve;
					T.SketchEntity sketchEntity = _inventorObjectManager.FindElementByInventorObject<T.SketchEntity>(invSketchEntity);
					if (sketchEntity == null)
						throw new RevolvedFaceExtractorException("Sketch of owning feature hasn't been extracted.",
							null, T.ErrorDefinitions.ErrorCode.RevolvedFace);

					revolvedFace.Curve = sketchEntity.Geometry.Clone() as T.Geometry;

					ExtractOuterLoop(invFace, revolvedFace);

					T.Feature createdByFeature = _inventorObjectManager.FindElementByInventorObject<T.Feature>(invFace.CreatedByFeature);
					if (createdByFeature == null)
						throw new RevolvedFaceExtractorException("Owning feature doesn't exist.",
							null, T.ErrorDefinitions.ErrorCode.RevolvedFace);
					revolvedFace.CreatedByFeatureId = createdByFeature.Id;

					revolvedFace.SurfaceBodyId = _inventorObjectManager.FindInventorObjectId(invFace.SurfaceBody);

					// The element is registered before the Inventor-object mapping that uses its
					// Id, and both happen only after every check above passes, so a failed face
					// leaves neither behind.
					_partElementFactory.RegisterElement(revolvedFace);
					_inventorObjectManager.RegisterInventorObjectId(invFace, revolvedFace.Id);

					nLogElemId = revolvedFace.Id;
					return revolvedFace;
				}
				catch (COMException ex)
				{
					throw new RevolvedFaceExtractorException("Inventor API error.",
						ex, T.ErrorDefinitions.ErrorCode.RevolvedFace);
				}
			}
			catch (RevolvedFaceExtractorException ex)
			{
				_logWriter.ReportError(ex.ErrorCode, ex.Message);
				throw;
			}
			finally
			{
				_logWriter.EndLog(nLogElemId);
			}
		}

		#endregion IRevolvedFaceExtractor Members

		/// <summary>
		/// Merges the edges of every outer edge loop of the face into one EdgeLoop and adds it as a
		/// new outer-loop generation. A face with no outer edges throws instead.
		/// </summary>
		private void ExtractOuterLoop(Face invFace, T.RevolvedFace revolvedFace)
		{
			var outerEdgeLoop = new T.EdgeLoop();
			
			var outerEdgeLoops = invFace.EdgeLoops.OfType<EdgeLoop>().Where(n => n.IsOuterEdgeLoop );
			foreach (global::Inventor.EdgeLoop invEdgeLoop in outerEdgeLoops)
			{
					var geometryLoop =_edgeLoopExtractor.Extract(invEdgeLoop);
					foreach(T.Geometry g in geometryLoop.Edges)
					{																				
						outerEdgeLoop.Edges.Add(g);						
					}								
			}
			if(outerEdgeLoop.Edges.Count()==0)
				throw new RevolvedFaceExtractorException("RevolvedFaceExtractor.ExtractOuterLoop");
			
			revolvedFace.AddOuterLoopGeneration(outerEdgeLoop);
			
		}
	}
}
