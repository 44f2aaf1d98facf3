/*
 * Converts an Inventor revolve feature with two angle extents into a RevolutionAsymmetricAngleDef
 * holding start and end angles and their parameter ids. Both angle parameters must already be
 * registered in the object manager. It uses the same orientation test as the single-angle
 * extractor, but compares it with no extent direction. The test picks which side gets an auxiliary
 * parameter built with a factor of -1.0: the start when the rotation agrees with the sketch
 * normal, otherwise the end. Exactly one side is replaced.
 */
using System.Runtime.InteropServices;

using Autodesk.Inventor.RFATranslator.Translate.Component;
using static Autodesk.Inventor.RFATranslator.Translate.Component.Feature;
using static Autodesk.Inventor.RFATranslator.Translate.Component.Revolution;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;

using InvApp = global::Inventor.Application;
using PlaneExtractorException = Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils.PlaneExtractorException;
using RevolutionDef = Autodesk.Inventor.RFATranslator.Translate.Component.Revolution.RevolutionDef;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
internal class RevolutionAsymmetricAngleDefExtractor : IRevolutionDefExtractor
{
	private global::Inventor.RevolveFeature _invRevolution;

	private IPartElementFactory _partElementFactory;

	private IInventorObjectManager _inventorObjectManager;

	private ILineExtractor _lineExtractor;

	private IPlaneExtractor _planeExtractor;

	private IPointExtractor _pointExtractor;

	private IAuxiliaryParameterExtractor _auxiliaryParameterExtractor;

	private IInventorGeometryUtil _invGeometryUtil;

	private IExtractorLogWriter _logWriter;

	public RevolutionAsymmetricAngleDefExtractor(global::Inventor.RevolveFeature invRevolution, IPartElementFactory partElementFactory, IInventorObjectManager inventorObjectManager, ILineExtractor lineExtractor, IPlaneExtractor planeExtractor, IPointExtractor pointExtractor, IAuxiliaryParameterExtractor auxiliaryParameterExtractor, IInventorGeometryUtil invGeometryUtil, IExtractorLogWriter logWriter)
	{
		_invRevolution = invRevolution;
		_partElementFactory = partElementFactory;
		_inventorObjectManager = inventorObjectManager;
		_lineExtractor = lineExtractor;
		_planeExtractor = planeExtractor;
		_pointExtractor = pointExtractor;
		_auxiliaryParameterExtractor = auxiliaryParameterExtractor;
		_invGeometryUtil = invGeometryUtil;
		_logWriter = logWriter;
	}

	/// <summary>
	/// Unlike the single-angle version, this also wraps COM errors from reading the profile, sketch
	/// and axis into RevolutionDefExtractorException.
	/// </summary>
	private bool IsRotationDirectionIdenticalToSketchPlaneNormal()
	{
		try
		{
			global::Inventor.Profile profile = _invRevolution.Profile;
			global::Inventor.PlanarSketch invSketch = profile.Parent as global::Inventor.PlanarSketch;
			Vector normal = _planeExtractor.Extract(invSketch.PlanarEntityGeometry).Normal;
			global::Inventor.SketchLine invAxis = _invRevolution.AxisEntity as global::Inventor.SketchLine;
			Line axis = _lineExtractor.Extract(invAxis.Geometry3d);
			global::Inventor.Point profileCentroidPoint = _invGeometryUtil.GetProfileCentroidPoint(profile);
			Component.Point resultRotateOrigin = _pointExtractor.Extract(profileCentroidPoint);
			Vector resultCrossVector;
			bool isIdentical = GeometryUtil.IsRotationDirectionIdenticalToSketchPlaneNormal(axis, resultRotateOrigin, normal, out resultCrossVector);
			// Orientation correction: the answer is inverted when the part maps the sketch normal
			// onto -Z.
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
		catch (COMException innerException)
		{
			throw new RevolutionDefExtractorException("Inventor API failed to read revolve feature data.", innerException, ErrorDefinitions.ErrorCode.ExtractRevolutionFailed);
		}
		catch (PlaneExtractorException innerException)
		{
			throw new RevolutionDefExtractorException("Failed to extract profile sketch plane.", innerException, ErrorDefinitions.ErrorCode.ExtractRevolutionFailed);
		}
		catch (LineExtractorException innerException)
		{
			throw new RevolutionDefExtractorException("Failed to extract rotation axis line.", innerException, ErrorDefinitions.ErrorCode.ExtractRevolutionFailed);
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
				RevolutionAsymmetricAngleDef revolutionAsymmetricAngleDef = new RevolutionAsymmetricAngleDef();
				// Extent is treated as the start side and ExtentTwo as the end side; both are
				// expected to be angle extents.
				global::Inventor.AngleExtent invStartAngleExtent = _invRevolution.Extent as global::Inventor.AngleExtent;
				global::Inventor.AngleExtent invEndAngleExtent = _invRevolution.ExtentTwo as global::Inventor.AngleExtent;
				Component.Parameter startParameter = _inventorObjectManager.FindElementByInventorObject<Component.Parameter>(invStartAngleExtent.Angle);
				Component.Parameter endParameter = _inventorObjectManager.FindElementByInventorObject<Component.Parameter>(invEndAngleExtent.Angle);
				// Both parameters are checked before either is flagged or replaced, so a missing
				// one leaves neither flagged.
				if (startParameter == null || endParameter == null)
				{
					throw new RevolutionDefExtractorException("Parameters should have been extracted!", ErrorDefinitions.ErrorCode.ExtractRevolutionFailed);
				}
				// Originals are flagged for export even when one of them is replaced by an
				// auxiliary parameter below.
				startParameter.NeedExportToRevit = true;
				endParameter.NeedExportToRevit = true;
				// Example: if identical, StartAngle comes from the Revolution_StartAngle auxiliary
				// parameter and EndAngle from the original end parameter; otherwise the start
				// stays original and the end uses Revolution_EndAngle.
				if (IsRotationDirectionIdenticalToSketchPlaneNormal())
				{
					startParameter = _auxiliaryParameterExtractor.Extract(startParameter, -1.0, "Revolution_StartAngle");
				}
				else
				{
					endParameter = _auxiliaryParameterExtractor.Extract(endParameter, -1.0, "Revolution_EndAngle");
				}
				// Each angle value is read from the same parameter whose id is stored, keeping
				// each id paired with its value.
				revolutionAsymmetricAngleDef.StartAngleParamId = startParameter.Id;
				revolutionAsymmetricAngleDef.StartAngle = startParameter.NumericalValue;
				revolutionAsymmetricAngleDef.EndAngleParamId = endParameter.Id;
				revolutionAsymmetricAngleDef.EndAngle = endParameter.NumericalValue;
				return revolutionAsymmetricAngleDef;
			}
			catch (COMException innerException)
			{
				throw new RevolutionDefExtractorException("Inventor API failed to read revolve feature data.", innerException, ErrorDefinitions.ErrorCode.ExtractRevolutionFailed);
			}
		}
		catch (RevolutionDefExtractorException ex)
		{
			// Logged and rethrown; EndLog in the finally block closes the entry whether or not
			// extraction succeeded.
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
