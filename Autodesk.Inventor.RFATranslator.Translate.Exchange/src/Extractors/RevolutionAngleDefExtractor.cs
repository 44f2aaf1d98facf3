/*
 * Converts an Inventor revolve feature with a single angle extent into a RevolutionAngleDef that
 * starts at 0 and ends at the extent's angle parameter. That parameter must already be registered
 * in the object manager by an earlier extraction step. One test checks whether the rotation agrees
 * with the sketch normal, corrected for part orientation. Its result is compared with the extent
 * direction to choose the end-angle parameter: either the original or an auxiliary one built from
 * it with a factor of -1.0.
 */
using System.Runtime.InteropServices;

using Autodesk.Inventor.RFATranslator.Translate.Component;
using static Autodesk.Inventor.RFATranslator.Translate.Component.Feature;
using static Autodesk.Inventor.RFATranslator.Translate.Component.Revolution;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;

using InvApp = global::Inventor.Application;
using PlaneExtractorException = Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils.PlaneExtractorException;
using FeatureExtentDirection = Autodesk.Inventor.RFATranslator.Translate.Component.Feature.FeatureExtentDirection;
using RevolutionDef = Autodesk.Inventor.RFATranslator.Translate.Component.Revolution.RevolutionDef;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
internal class RevolutionAngleDefExtractor : IRevolutionDefExtractor
{
	private global::Inventor.RevolveFeature _invRevolution;

	private IPartElementFactory _partElementFactory;

	private IInventorObjectManager _inventorObjectManager;

	private IFeatureItemExtractor _featureItemExtractor;

	private ILineExtractor _lineExtractor;

	private IPlaneExtractor _planeExtractor;

	private IPointExtractor _pointExtractor;

	private IAuxiliaryParameterExtractor _auxiliaryParameterExtractor;

	private IInventorGeometryUtil _invGeometryUtil;

	private IExtractorLogWriter _logWriter;

	public RevolutionAngleDefExtractor(global::Inventor.RevolveFeature invRevolution, IPartElementFactory partElementFactory, IInventorObjectManager inventorObjectManager, IFeatureItemExtractor featureItemExtractor, ILineExtractor lineExtractor, IPlaneExtractor planeExtractor, IPointExtractor pointExtractor, IAuxiliaryParameterExtractor auxiliaryParameterExtractor, IInventorGeometryUtil invGeometryUtil, IExtractorLogWriter logWriter)
	{
		_invRevolution = invRevolution;
		_partElementFactory = partElementFactory;
		_inventorObjectManager = inventorObjectManager;
		_featureItemExtractor = featureItemExtractor;
		_lineExtractor = lineExtractor;
		_planeExtractor = planeExtractor;
		_pointExtractor = pointExtractor;
		_auxiliaryParameterExtractor = auxiliaryParameterExtractor;
		_invGeometryUtil = invGeometryUtil;
		_logWriter = logWriter;
	}

	/// <summary>
	/// Feeds the profile's sketch-plane normal, the revolve axis and the profile centroid to
	/// GeometryUtil to tell whether the rotation agrees with the normal. Geometry extractor
	/// failures become RevolutionDefExtractorException; COM errors pass through to Extract, which
	/// wraps them.
	/// </summary>
	private bool IsRotationDirectionIdenticalToSketchPlaneNormal()
	{
		try
		{
			global::Inventor.Profile profile = _invRevolution.Profile;
			// Assumes the profile's parent is a planar sketch and the axis entity below is a
			// sketch line.
			global::Inventor.PlanarSketch invSketch = profile.Parent as global::Inventor.PlanarSketch;
			Vector normal = _planeExtractor.Extract(invSketch.PlanarEntityGeometry).Normal;
			global::Inventor.SketchLine invAxis = _invRevolution.AxisEntity as global::Inventor.SketchLine;
			Line axis = _lineExtractor.Extract(invAxis.Geometry3d);
			global::Inventor.Point profileCentroidPoint = _invGeometryUtil.GetProfileCentroidPoint(profile);
			Component.Point resultRotateOrigin = _pointExtractor.Extract(profileCentroidPoint);
			Vector resultCrossVector;
			bool isIdentical = GeometryUtil.IsRotationDirectionIdenticalToSketchPlaneNormal(axis, resultRotateOrigin, normal, out resultCrossVector);
			// Example: if GeometryUtil says identical but the part orientation maps the normal
			// onto (0, 0, -1), the method returns false.
			if (_partElementFactory.GetPart().TransformByOrientation(normal).IsEqualTo(new Vector
			{
				X = 0.0,
				Y = 0.0,
				Z = -1.0
			}))
			{
				isIdentical = !isIdentical;
			}
			return isIdentical;
		}
		catch (PlaneExtractorException innerException)
		{
			throw new RevolutionDefExtractorException("Failed to extract profile sketch plane.", innerException, ErrorDefinitions.ErrorCode.ExtractRevolutionFailed);
		}
		catch (LineExtractorException innerException)
		{
			throw new RevolutionDefExtractorException("Failed to extract axis line.", innerException, ErrorDefinitions.ErrorCode.ExtractRevolutionFailed);
		}
		catch (PointExtractorException innerException)
		{
			throw new RevolutionDefExtractorException("Failed to extract profile centroid point.", innerException, ErrorDefinitions.ErrorCode.ExtractRevolutionFailed);
		}
	}

	public RevolutionDef Extract()
	{
		_logWriter.StartLog("RevolutionDef", _invRevolution);
		try
		{
			try
			{
				RevolutionAngleDef revolutionAngleDef = new RevolutionAngleDef();
				// The feature is expected to use an AngleExtent; both the direction and the angle
				// parameter come from it.
				global::Inventor.AngleExtent invAngleExtent = _invRevolution.Extent as global::Inventor.AngleExtent;
				revolutionAngleDef.Direction = _featureItemExtractor.ExtractExtentDirection(invAngleExtent.Direction);
				// The parameter must have been extracted before this runs; a missing one is a hard
				// failure, not a fallback.
				Component.Parameter parameter = _inventorObjectManager.FindElementByInventorObject<Component.Parameter>(invAngleExtent.Angle);
				if (parameter == null)
				{
					throw new RevolutionDefExtractorException("Parameters should have been extracted!", ErrorDefinitions.ErrorCode.ExtractRevolutionFailed);
				}
				revolutionAngleDef.StartAngle = 0.0;
				// The original parameter is flagged for export even when an auxiliary parameter
				// replaces it below.
				parameter.NeedExportToRevit = true;
				// The auxiliary parameter is used when both tests agree: identical with a Positive
				// direction, or not identical with any other direction. Mixed cases keep the
				// original.
				if (IsRotationDirectionIdenticalToSketchPlaneNormal() == (revolutionAngleDef.Direction == FeatureExtentDirection.Positive))
				{
					parameter = _auxiliaryParameterExtractor.Extract(parameter, -1.0, "Revolution_EndAngle");
				}
				revolutionAngleDef.ParamId = parameter.Id;
				// EndAngle is read from the same parameter whose id is stored, so the id and the
				// value always match.
				revolutionAngleDef.EndAngle = parameter.NumericalValue;
				return revolutionAngleDef;
			}
			catch (COMException innerException)
			{
				throw new RevolutionDefExtractorException("Inventor API failed to read revolve feature data.", innerException, ErrorDefinitions.ErrorCode.ExtractRevolutionFailed);
			}
			catch (FeatureItemExtractorException innerException)
			{
				throw new RevolutionDefExtractorException("Failed to extract revolve feature extent direction.", innerException, innerException.ErrorCode);
			}
		}
		catch (RevolutionDefExtractorException ex)
		{
			// Logged and rethrown; EndLog in the finally block runs on both success and failure,
			// with no element id.
			_logWriter.ReportError(ex.ErrorCode, ex.Message);
			throw;
		}
		finally
		{
			_logWriter.EndLog();
		}
	}
}
}
