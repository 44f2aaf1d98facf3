/*
 * Converts an arc of a planar Inventor sketch into a registered SketchArc, building its geometry
 * from the arc's Geometry3d and appending it to the sketch's reference entities. An arc already in
 * the object manager is returned as is. Geometry failures are wrapped in
 * SketchArcExtractorException, then logged and rethrown.
 */
using System.Runtime.InteropServices;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Inventor;

using T = Autodesk.Inventor.RFATranslator.Translate.Component;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
	internal class SketchArcExtractor : ISketchArcExtractor, ISketchEntityExtractor
	{
		private IPartElementFactory _partElementFactory;
		private IInventorObjectManager _inventorObjectManager;

		private ICurveExtractor _arcExtractor;
		private IExtractorLogWriter _logWriter;

		public SketchArcExtractor( IPartElementFactory partElementFactory,
		                               IInventorObjectManager inventorObjectManager,
                                       ICurveExtractor arcExtractor,
		                               IExtractorLogWriter logWriter )
		{
			_partElementFactory = partElementFactory;
			_inventorObjectManager = inventorObjectManager;
			_arcExtractor = arcExtractor;
			_logWriter = logWriter;
		}

		#region	ISketchArcExtractor Members

		public T.SketchEntity Extract( T.Sketch sketch, global::Inventor.SketchEntity invSketchEntity )
		{
			// Any entity that is not a SketchArc becomes null through the cast and is rejected as
			// a null argument.
			return Extract( sketch, invSketchEntity as global::Inventor.SketchArc );
		}

		public T.SketchArc Extract( T.Sketch sketch, global::Inventor.SketchArc invSketchArc )
		{
			if (invSketchArc == null)
				throw new SketchArcExtractorException(string.Format("Argument is null: {0}", nameof(invSketchArc)));

			// A cache hit returns the element without adding it to this sketch's
			// ReferenceEntities, so an arc is listed only under the sketch that first extracted
			// it.
			T.SketchArc sketchArc = _inventorObjectManager.FindElementByInventorObject(invSketchArc) as T.SketchArc;
			if (sketchArc != null)
				return sketchArc;

			_logWriter.StartLog("SketchArc", invSketchArc);

			uint nLogElemId = T.Element.InvalidId;
			try
			{
				sketchArc = _partElementFactory.CreateSketchArc();
				try
				{
					// Geometry3d is used rather than the 2D Geometry, so the curve extractor
					// receives a 3D arc.
					sketchArc.Geometry = _arcExtractor.Extract( invSketchArc.Geometry3d );
				}
				catch (COMException ex)
				{
					throw new SketchArcExtractorException("InventorAPI:SketchArc.Geometry3d",
						ex, T.ErrorDefinitions.ErrorCode.SketchArc);
				}
				catch (ArcExtractorException ex)
				{
					throw new SketchArcExtractorException("Failed to extract arc geometry",
						ex, T.ErrorDefinitions.ErrorCode.SketchArc);
				}
				sketchArc.ParentSketchId = sketch.Id;
				// Appended to a list, unlike the 3D extractors, which set a single SketchEntity3D
				// slot.
				sketch.ReferenceEntities.Add(sketchArc);

				_partElementFactory.RegisterElement(sketchArc);
				_inventorObjectManager.RegisterInventorObjectId(invSketchArc, sketchArc.Id);

				// Set only on success, so EndLog receives InvalidId when extraction fails.
				nLogElemId = sketchArc.Id;
				return sketchArc;
			}
			catch (SketchArcExtractorException ex)
			{
				_logWriter.ReportError(ex.ErrorCode, ex.Message);
				throw;
			}
			finally
			{
				_logWriter.EndLog(nLogElemId);
			}
		}

		#endregion	ISketchArcExtractor Members
	}
}
