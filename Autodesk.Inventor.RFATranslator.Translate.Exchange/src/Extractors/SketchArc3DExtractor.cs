/*
 * Converts an Inventor 3D sketch arc into a registered SketchArc attached to a virtual sketch,
 * reusing the element if that arc was already converted. The arc geometry goes through the
 * injected curve extractor. The element is registered and mapped only after that step succeeds,
 * and failures are logged and rethrown as SketchArcExtractorException.
 */
using System.Runtime.InteropServices;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Inventor;

using T = Autodesk.Inventor.RFATranslator.Translate.Component;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
	internal class SketchArc3DExtractor : ISketchArc3DExtractor, ISketchEntity3DExtractor
	{
		private IPartElementFactory _partElementFactory;
		private IInventorObjectManager _inventorObjectManager;

		private ICurveExtractor _arcExtractor;
		private IExtractorLogWriter _logWriter;

		public SketchArc3DExtractor( IPartElementFactory partElementFactory,
		                               IInventorObjectManager inventorObjectManager,
                                       ICurveExtractor arcExtractor,
		                               IExtractorLogWriter logWriter )
		{
			_partElementFactory = partElementFactory;
			_inventorObjectManager = inventorObjectManager;
			_arcExtractor = arcExtractor;	
			_logWriter = logWriter;
		}

		#region	ISketchArc3DExtractor Members

		/// <summary>
		/// Any entity that is not a SketchArc3D becomes null through the cast and is rejected as a
		/// null argument.
		/// </summary>
		public T.SketchEntity Extract( T.VirtualSketch sketch, global::Inventor.SketchEntity3D invSketchEntity3D )
		{
			return Extract( sketch, invSketchEntity3D as global::Inventor.SketchArc3D );
		}

		public T.SketchArc Extract( T.VirtualSketch sketch, global::Inventor.SketchArc3D invSketchArc3D )
		{
			if (invSketchArc3D == null)
				throw new SketchArcExtractorException(string.Format("Argument is null: {0}", nameof(invSketchArc3D)));

			// A cache hit returns the existing arc without touching the sketch or the log.
			T.SketchArc sketchArc = _inventorObjectManager.FindElementByInventorObject(invSketchArc3D) as T.SketchArc;
			if (sketchArc != null)
				return sketchArc;

			_logWriter.StartLog("SketchArc3D", invSketchArc3D);

			uint nLogElemId = T.Element.InvalidId;
			try
			{
				// Created before the geometry is read; if geometry extraction fails, the element
				// is dropped unregistered.
				sketchArc = _partElementFactory.CreateSketchArc();
				try
				{
					sketchArc.Geometry = _arcExtractor.Extract( invSketchArc3D.Geometry );
				}
				catch (COMException ex)
				{
					throw new SketchArcExtractorException("InventorAPI:SketchArc3D.Geometry",
						ex, T.ErrorDefinitions.ErrorCode.SketchArc);
				}
				catch (ArcExtractorException ex)
				{
					throw new SketchArcExtractorException("Failed to extract arc geometry",
						ex, T.ErrorDefinitions.ErrorCode.SketchArc);
				}
				sketchArc.ParentSketchId = sketch.Id;
				// The virtual sketch holds a single 3D entity, and this assignment replaces any
				// previous one.
				sketch.SketchEntity3D = sketchArc;

				_partElementFactory.RegisterElement(sketchArc);
				_inventorObjectManager.RegisterInventorObjectId(invSketchArc3D, sketchArc.Id);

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

		#endregion	ISketchArc3DExtractor Members
	}
}
