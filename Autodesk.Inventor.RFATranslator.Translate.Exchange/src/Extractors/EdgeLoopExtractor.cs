using System;
using Inventor;
using Autodesk.Inventor.RFATranslator.Translate.Component;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using EdgeLoop = Autodesk.Inventor.RFATranslator.Translate.Component.EdgeLoop;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// Converts an Inventor edge loop into a list of curves, one per supported edge.
    /// </summary>
    internal class EdgeLoopExtractor : IEdgeLoopExtractor
    {
        private ICurveExtractorFactory _curveExtractorFactory;

        public EdgeLoopExtractor(ICurveExtractorFactory curveExtractorFactory)
        {
            _curveExtractorFactory = curveExtractorFactory;
        }

        /// <summary>
        /// Extract edge loop data from Inventor EdgeLoop.
        /// Different Curve instances are extracted according to the EdgeLoop.
        /// </summary>
        /// <param name="invEdgeLoop">The input Inventor EdgeLoop object.</param>
        /// <returns>Extracted EdgeLoop object.</returns>
        public EdgeLoop Extract(global::Inventor.EdgeLoop invEdgeLoop)
        {
            EdgeLoop edgeLoop = new EdgeLoop();

            // Extract all the edges
            foreach (global::Inventor.Edge edge in invEdgeLoop.Edges)
            {
                try
                {
                    var curveExtractor = _curveExtractorFactory.GetCurveExtractor(edge.GeometryType);
                    edgeLoop.Edges.Add(curveExtractor.Extract(edge.Geometry));
                }
                catch (System.NotSupportedException)
                {
                    // Skip this edge, continue to the next one
                }
            }

            return edgeLoop;
        }

    }
}
