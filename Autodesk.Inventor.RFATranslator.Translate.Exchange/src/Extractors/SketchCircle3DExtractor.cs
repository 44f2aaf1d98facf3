/*
 * Converts an Inventor 3D sketch circle into a registered SketchCircle attached to a virtual
 * sketch, reusing the element if that circle was already converted. The circle geometry goes
 * through the injected curve extractor. The element is registered and mapped only after that step
 * succeeds, and failures are logged and rethrown as SketchCircleExtractorException.
 */
using System.Runtime.InteropServices;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Inventor;

using T = Autodesk.Inventor.RFATranslator.Translate.Component;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
	internal class SketchCircle3DExtractor : ISketchCircle3DExtractor, ISketchEntity3DExtractor
	{
		private IPartElementFactory _partElementFactory;
		private IInventorObjectManager _inventorObjectManager;

		private ICurveExtractor _circleExtractor;
		private IExtractorLogWriter _logWriter;

		public SketchCircle3DExtractor( IPartElementFactory partElementFactory,
		                               IInventorObjectManager inventorObjectManager,
                                        ICurveExtractor circleExtractor,
		                               IExtractorLogWriter logWriter )
		{
			_partElementFactory = partElementFactory;
			_inventorObjectManager = inventorObjectManager;		
			_circleExtractor = circleExtractor;	
			_logWriter = logWriter;
		}

		#region	ISketchCircle3DExtractor Members

		/// <summary>
		/// Any entity that is not a SketchCircle3D becomes null through the cast and is rejected as
		/// a null argument.
		/// </summary>
		public T.SketchEntity Extract( T.VirtualSketch sketch, global::Inventor.SketchEntity3D invSketchEntity3D )
		{
			return Extract( sketch, invSketchEntity3D as global::Inventor.SketchCircle3D );
		}

		public T.SketchCircle Extract( T.VirtualSketch sketch, global::Inventor.SketchCircle3D invSketchCircle3D )
		{
			if (invSketchCircle3D == null)
				throw new SketchCircleExtractorException("Argument is null: invSketchCircle");

			// A cache hit returns the existing circle without touching the sketch or the log.
			T.SketchCircle sketchCircle = _inventorObjectManager.FindElementByInventorObject(invSketchCircle3D) as T.SketchCircle;
			if (sketchCircle != null)
				return sketchCircle;

			_logWriter.StartLog("SketchCircle3D", invSketchCircle3D);

			uint nLogElemId = T.Element.InvalidId;
			try
			{
				// Created before the geometry is read; if geometry extraction fails, the element
				// is dropped unregistered.
				sketchCircle = _partElementFactory.CreateSketchCircle();
				try
				{
					sketchCircle.Geometry = _circleExtractor.Extract( invSketchCircle3D.Geometry );
				}
				catch (COMException ex)
				{
					throw new SketchCircleExtractorException("InventorAPI:SketchCircle3D.Geometry",
						ex, T.ErrorDefinitions.ErrorCode.SketchArc);
				}
				catch (CircleExtractorException ex)
				{
					throw new SketchCircleExtractorException("Failed to extract circle geometry",
						ex, T.ErrorDefinitions.ErrorCode.SketchArc);
				}
				sketchCircle.ParentSketchId = sketch.Id;
				// The virtual sketch holds a single 3D entity, and this assignment replaces any
				// previous one.
				sketch.SketchEntity3D = sketchCircle;

				_partElementFactory.RegisterElement(sketchCircle);
				_inventorObjectManager.RegisterInventorObjectId(invSketchCircle3D, sketchCircle.Id);

				// Set only on success, so EndLog receives InvalidId when extraction fails.
				nLogElemId = sketchCircle.Id;
				return sketchCircle;
			}
			catch (SketchCircleExtractorException ex)
			{
				_logWriter.ReportError(ex.ErrorCode, ex.Message);
				throw;
			}
			finally
			{
				_logWriter.EndLog(nLogElemId);
			}
		}

		#endregion	ISketchCircle3DExtractor Members
	}
}
