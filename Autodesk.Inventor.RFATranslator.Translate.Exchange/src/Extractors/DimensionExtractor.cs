/*
 * Implements IDimensionExtractor for Inventor DimensionConstraint input. Extract returns no
 * Dimension; it throws NotImplementedException whose message names DimensionExtractor.Extract, so
 * any call ends in that exception.
 */
using System;
using Inventor;
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal class DimensionExtractor : IDimensionExtractor
    {
        /// <summary>
        /// Extract dimension.
        /// </summary>
        /// <param name="dimConstraint">Inventor Dimension</param>
        /// <returns>Dimension data.</returns>
        public Dimension Extract(DimensionConstraint dimConstraint)
        {
            throw new NotImplementedException("DimensionExtractor.Extract");
        }
    }
}
