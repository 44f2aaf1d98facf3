/*
 * Builds the angle definition of a symmetric-angle revolve from the parameter already extracted
 * for its extent angle, so parameter extraction must run before this. The start and end angles are
 * stored both as auxiliary parameter Ids and as those parameters' current values. Every step runs
 * inside one log node.
 */
using System.Runtime.InteropServices;

using Autodesk.Inventor.RFATranslator.Translate.Component;
using static Autodesk.Inventor.RFATranslator.Translate.Component.Revolution;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;

using RevolutionDef = Autodesk.Inventor.RFATranslator.Translate.Component.Revolution.RevolutionDef;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
/// <summary>
/// Converts a symmetric angle revolve into start and end angles of minus and plus half the driving
/// angle, each driven by an auxiliary parameter. Being symmetric, it needs no rotation sense.
/// </summary>
internal class RevolutionSymmetricAngleDefExtractor : IRevolutionDefExtractor
{
	/// <summary>
	/// The feature this extractor was built for; Extract reads its extent each time.
	/// </summary>
	private global::Inventor.RevolveFeature _invRevolution;

	private IInventorObjectManager _inventorObjectManager;

	private IAuxiliaryParameterExtractor _auxiliaryParameterExtractor;

	private IExtractorLogWriter _logWriter;

	public RevolutionSymmetricAngleDefExtractor(global::Inventor.RevolveFeature invRevolution, IPartElementFactory partElementFactory, IInventorObjectManager inventorObjectManager, IAuxiliaryParameterExtractor auxiliaryParameterExtractor, IExtractorLogWriter logWriter)
	{
		_invRevolution = invRevolution;
		_inventorObjectManager = inventorObjectManager;
		_auxiliaryParameterExtractor = auxiliaryParameterExtractor;
		_logWriter = logWriter;
	}

	public RevolutionDef Extract()
	{
		_logWriter.StartLog("RevolutionDef", _invRevolution);
		try
		{
			try
			{
				RevolutionAsymmetricAngleDef revolutionDef = new RevolutionAsymmetricAngleDef();
				global::Inventor.AngleExtent invAngleExtent = _invRevolution.Extent as global::Inventor.AngleExtent;
				// Looks up the parameter registered for the extent's Inventor angle parameter; no
				// new one is created here.
				Component.Parameter parameter = _inventorObjectManager.FindElementByInventorObject<Component.Parameter>(invAngleExtent.Angle);
				if (parameter == null)
				{
					throw new RevolutionDefExtractorException("Parameters should have been extracted!", ErrorDefinitions.ErrorCode.ExtractRevolutionFailed);
				}
				// The angle parameter must reach Revit because the auxiliary start and end
				// parameters are derived from it.
				parameter.NeedExportToRevit = true;
				// Example: a 90 degree angle gives -45 and 45.
				Component.Parameter startParameter = _auxiliaryParameterExtractor.Extract(parameter, -0.5, "Revolution_StartAngle");
				Component.Parameter endParameter = _auxiliaryParameterExtractor.Extract(parameter, 0.5, "Revolution_EndAngle");
				revolutionDef.StartAngleParamId = startParameter.Id;
				// The stored angles are the auxiliary parameters' own values, so they match the
				// parameters that drive them.
				revolutionDef.StartAngle = startParameter.NumericalValue;
				revolutionDef.EndAngleParamId = endParameter.Id;
				revolutionDef.EndAngle = endParameter.NumericalValue;
				return revolutionDef;
			}
			catch (COMException innerException)
			{
				// Only COM errors are wrapped; other exception types pass out without being
				// reported, though EndLog still runs.
				throw new RevolutionDefExtractorException("Inventor API failed to read revolve feature data.", innerException, ErrorDefinitions.ErrorCode.ExtractRevolutionFailed);
			}
		}
		catch (RevolutionDefExtractorException ex)
		{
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
