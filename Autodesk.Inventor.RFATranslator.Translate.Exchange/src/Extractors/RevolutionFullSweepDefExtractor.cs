using System;

using static Autodesk.Inventor.RFATranslator.Translate.Component.Revolution;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
/// <summary>
/// A full sweep is one whole turn from 0 to 2pi, with no driving parameter.
/// </summary>
internal class RevolutionFullSweepDefExtractor : IRevolutionDefExtractor
{
	public RevolutionDef Extract()
	{
		return new RevolutionAngleDef
		{
			StartAngle = 0.0,
			EndAngle = 2.0 * Math.PI
		};
	}
}
}
