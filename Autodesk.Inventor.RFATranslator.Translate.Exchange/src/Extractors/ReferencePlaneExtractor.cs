/*
 * Builds ReferencePlane elements for the translated part from Inventor work planes, planar faces,
 * or a point and normal, and registers each new one with the part element factory. Work planes and
 * planar faces are memoized: the object manager maps a work plane to its element, and a planar
 * face stores its aligned plane id, so repeated calls return the same element. Offset work planes
 * get a driven-by definition. Its driving plane or face is resolved by recursive calls into this
 * extractor, and its driving model parameter by an id lookup. Every new plane is built through
 * CreateReferencePlane, which accepts only normals perpendicular to at least one coordinate axis.
 */
using System;
using System.Runtime.InteropServices;

using Autodesk.Inventor.RFATranslator.Translate.Component;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;


using InvApp = global::Inventor.Application;
using FeatureExtentDirection = Autodesk.Inventor.RFATranslator.Translate.Component.Feature.FeatureExtentDirection;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
internal class ReferencePlaneExtractor : IReferencePlaneExtractor
{
	private IPartElementFactory _partElementFactory;

	private IInventorObjectManager _inventorObjectManager;

	private IPlaneExtractor _planeExtractor;

	private IPlanarFaceExtractor _planarFaceExtractor;

	private IExtractorLogWriter _logWriter;

	public ReferencePlaneExtractor(IPartElementFactory partElementFactory, IInventorObjectManager inventorObjectManager, IPlaneExtractor planeExtractor, IPlanarFaceExtractor planarFaceExtractor, IExtractorLogWriter logWriter)
	{
		_partElementFactory = partElementFactory;
		_inventorObjectManager = inventorObjectManager;
		_planeExtractor = planeExtractor;
		_planarFaceExtractor = planarFaceExtractor;
		_logWriter = logWriter;
	}

	public virtual ReferencePlane Extract(global::Inventor.WorkPlane invWorkPlane)
	{
		if (invWorkPlane == null)
		{
			throw new ReferencePlaneExtractorException("Argument is null: invWorkPlane");
		}
		// Returns the element already made for this work plane, so a plane reached both directly
		// and as another plane's driver is converted once.
		ReferencePlane referencePlane = _inventorObjectManager.FindElementByInventorObject<ReferencePlane>(invWorkPlane);
		if (referencePlane != null)
		{
			return referencePlane;
		}
		_logWriter.StartLog("ReferencePlane", invWorkPlane);
		// Stays InvalidId unless the plane is fully built and registered, so EndLog in the finally
		// block records a failed extraction as having no element.
		uint id = Element.InvalidId;
		try
		{
			try
			{
				ReferencePlane.ReferencePlaneDefinition referencePlaneDefinition = null;
				// Only plane-and-offset work planes can carry a driving dependency; every other
				// definition type becomes an orphan definition with no driver.
				if (invWorkPlane.DefinitionType == global::Inventor.WorkPlaneDefinitionEnum.kPlaneAndOffsetWorkPlane)
				{
					global::Inventor.ObjectCollection drivenBy = null;
					// Reading DrivenBy can throw; that case falls back to an orphan definition
					// instead of failing the whole plane.
					try
					{
						drivenBy = invWorkPlane.DrivenBy;
					}
					catch (Exception)
					{
						referencePlaneDefinition = new ReferencePlane.OrphanDefinition();
					}
					if (drivenBy != null)
					{
						referencePlaneDefinition = ExtractOffsetWorkPlaneDefinition(invWorkPlane.DrivenBy);
					}
				}
				else
				{
					referencePlaneDefinition = new ReferencePlane.OrphanDefinition();
				}
				referencePlane = CreateReferencePlane(_planeExtractor.Extract(invWorkPlane.Plane), referencePlaneDefinition);
				_partElementFactory.RegisterElement(referencePlane, false);
				// Records the mapping used by the cache lookup above; it runs only after a
				// successful build, so a failed plane is tried again on the next call.
				_inventorObjectManager.RegisterInventorObjectId(invWorkPlane, referencePlane.Id);
				id = referencePlane.Id;
				return referencePlane;
			}
			catch (COMException innerException)
			{
				throw new ReferencePlaneExtractorException("Inventor API error.", innerException, ErrorDefinitions.ErrorCode.UnexpectedDataError);
			}
			catch (PlaneExtractorException innerException)
			{
				throw new ReferencePlaneExtractorException("Failed to extract plane geometry.", innerException, ErrorDefinitions.ErrorCode.UnexpectedDataError);
			}
		}
		catch (ReferencePlaneExtractorException ex)
		{
			// Errors are logged here and rethrown, so callers still get the typed exception while
			// the finally block closes the log entry.
			_logWriter.ReportError(ex.ErrorCode, ex.Message);
			throw;
		}
		finally
		{
			_logWriter.EndLog(id);
		}
	}

	public virtual ReferencePlane Extract(PlanarFace planarFace)
	{
		if (planarFace == null)
		{
			throw new ReferencePlaneExtractorException("Argument is null: planarFace");
		}
		// A face that already has an aligned plane id returns that element without logging; the id
		// written back below acts as the face's cache.
		uint alignedRefPlaneId = planarFace.AlignedRefPlaneId;
		if (Element.InvalidId != alignedRefPlaneId)
		{
			return _inventorObjectManager.FindElementById<ReferencePlane>(alignedRefPlaneId);
		}
		_logWriter.StartLog("ReferencePlane");
		alignedRefPlaneId = Element.InvalidId;
		try
		{
			// The new element gets the clone rather than the face's own Plane instance.
			Plane plane = planarFace.Plane.Clone() as Plane;
			ReferencePlane referencePlane = CreateReferencePlane(plane, new ReferencePlane.AlignToFaceDefinition());
			_partElementFactory.RegisterElement(referencePlane, false);
			planarFace.AlignedRefPlaneId = referencePlane.Id;
			alignedRefPlaneId = referencePlane.Id;
			return referencePlane;
		}
		catch (ReferencePlaneExtractorException ex)
		{
			// Failures raised as ReferencePlaneExtractorException, such as the normal check in
			// CreateReferencePlane, are logged and rethrown, and EndLog then receives InvalidId.
			_logWriter.ReportError(ex.ErrorCode, ex.Message);
			throw;
		}
		finally
		{
			_logWriter.EndLog(alignedRefPlaneId);
		}
	}

	/// <summary>
	/// Unlike the work plane and face overloads, the point-and-normal overloads neither cache, log
	/// nor map an Inventor object, so each call registers a new plane.
	/// </summary>
	public ReferencePlane Extract(Point point, Vector normal)
	{
		try
		{
			ReferencePlane referencePlane = CreateReferencePlane(_planeExtractor.Extract(point, normal), new ReferencePlane.AlignToFaceDefinition());
			_partElementFactory.RegisterElement(referencePlane, false);
			return referencePlane;
		}
		catch (PlaneExtractorException innerException)
		{
			// Geometry failures use NoAxisParameter, the same code CreateReferencePlane uses for
			// an oblique normal; that exception passes through unwrapped.
			throw new ReferencePlaneExtractorException("extract plane geometry failed.", innerException, ErrorDefinitions.ErrorCode.NoAxisParameter);
		}
	}

	public ReferencePlane Extract(global::Inventor.Point invPoint, global::Inventor.UnitVector invNormal)
	{
		try
		{
			// Same flow as the overload above, but the Inventor point and normal are handed
			// straight to the plane extractor for conversion.
			ReferencePlane referencePlane = CreateReferencePlane(_planeExtractor.Extract(invPoint, invNormal), new ReferencePlane.AlignToFaceDefinition());
			_partElementFactory.RegisterElement(referencePlane, false);
			return referencePlane;
		}
		catch (PlaneExtractorException innerException)
		{
			throw new ReferencePlaneExtractorException("extract plane geometry failed.", innerException, ErrorDefinitions.ErrorCode.NoAxisParameter);
		}
	}

	/// <summary>
	/// Scans an offset plane's driving objects for one model parameter and one plane source (a work
	/// plane or a face), stopping once both are found. Until then, a later item of the same kind
	/// overwrites an earlier one. A ReferencePlaneExtractorException, including one from a nested
	/// plane, downgrades the result to an orphan definition, so the dependent plane is still
	/// created.
	/// </summary>
	public virtual ReferencePlane.ReferencePlaneDefinition ExtractOffsetWorkPlaneDefinition(global::Inventor.ObjectCollection invDrivenBy)
	{
		try
		{
			ReferencePlane referencePlane = null;
			uint drivenParameterId = Element.InvalidId;
			foreach (object item in invDrivenBy)
			{
				// The check sits at the top of the loop, so the break happens on the item after
				// the second match.
				if (referencePlane != null && drivenParameterId != Element.InvalidId)
				{
					break;
				}
				if (item is global::Inventor.ModelParameter)
				{
					drivenParameterId = _inventorObjectManager.FindInventorObjectId(item as global::Inventor.ModelParameter);
					continue;
				}
				if (item is global::Inventor.WorkPlane)
				{
					// Recursive: the driving work plane is extracted (or taken from the cache)
					// first, so chains of offset planes resolve from the base plane up.
					referencePlane = Extract(item as global::Inventor.WorkPlane);
					continue;
				}
				if (item is global::Inventor.Face)
				{
					PlanarFace planarFace = null;
					try
					{
						planarFace = _planarFaceExtractor.Extract(item as global::Inventor.Face);
					}
					catch (PlanarFaceExtractorException ex)
					{
						throw new ReferencePlaneExtractorException("extract planar face failed.", ex, ex.ErrorCode);
					}
					// Reuses the face's aligned plane if one was already made for it.
					referencePlane = Extract(planarFace);
				}
			}
			if (drivenParameterId != Element.InvalidId)
			{
				// The definition refers to the driving parameter by id, so that parameter is
				// flagged for export.
				_inventorObjectManager.FindElementById<Parameter>(drivenParameterId).NeedExportToRevit = true;
			}
			return new ReferencePlane.DrivenByDefinition
			{
				DrivenByRefPlaneId = ((referencePlane != null) ? referencePlane.Id : Element.InvalidId),
				DrivenParameterId = drivenParameterId
			};
		}
		catch (ReferencePlaneExtractorException ex)
		{
			// A failure inside a nested Extract has already been logged there; here it is logged
			// again as MissingDependenceError.
			_logWriter.ReportError(ErrorDefinitions.ErrorCode.MissingDependenceError, ex.Message);
			return new ReferencePlane.OrphanDefinition();
		}
	}

	public virtual bool IsNormalPerpendicularWithAxis(Vector normal)
	{
		Vector xAxis = new Vector
		{
			X = 1.0,
			Y = 0.0,
			Z = 0.0
		};
		Vector yAxis = new Vector
		{
			X = 0.0,
			Y = 1.0,
			Z = 0.0
		};
		Vector zAxis = new Vector
		{
			X = 0.0,
			Y = 0.0,
			Z = 1.0
		};
		// True when the normal is perpendicular to at least one axis. Example: (0.707, 0.707, 0)
		// has a zero dot product with Z and passes; (0.577, 0.577, 0.577) gives about 0.577
		// against each axis and fails. IsZero decides how close counts as zero.
		if (normal.DotProduct(xAxis).IsZero() || normal.DotProduct(yAxis).IsZero() || normal.DotProduct(zAxis).IsZero())
		{
			return true;
		}
		return false;
	}

	private ReferencePlane CreateReferencePlane(Plane plane, ReferencePlane.ReferencePlaneDefinition definition)
	{
		// Rejects an oblique normal before any element is created; the caller still has to
		// register the returned plane.
		if (!IsNormalPerpendicularWithAxis(plane.Normal))
		{
			throw new ReferencePlaneExtractorException("Reference plane normal is not perpendicular with any axis.", null, ErrorDefinitions.ErrorCode.NoAxisParameter);
		}
		ReferencePlane referencePlane = _partElementFactory.CreateReferencePlane();
		referencePlane.Plane = plane;
		referencePlane.Definition = definition;
		return referencePlane;
	}
}
}
