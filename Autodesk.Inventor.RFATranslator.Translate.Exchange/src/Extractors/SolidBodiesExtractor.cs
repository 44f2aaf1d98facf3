/*
 * Collects SolidBody elements for the solid bodies in an Inventor SurfaceBodies collection,
 * passing each solid body to the per-body extractor. Non-solid bodies are skipped. A body that
 * fails is reported and left out, so one failure does not stop the rest. The result is a new list,
 * which is empty when the collection holds no solid bodies.
 */
using System.Collections.Generic;
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal class SolidBodiesExtractor : ISolidBodiesExtractor
    {
        private ISolidBodyExtractor _solidBodyExtractor;
        private IExtractorLogWriter _logWriter;

        public SolidBodiesExtractor(ISolidBodyExtractor solidBodyExtractor,
                                    IExtractorLogWriter logWriter)
        {
            _solidBodyExtractor = solidBodyExtractor;
            _logWriter = logWriter;
        }

        public IEnumerable<SolidBody> Extract(global::Inventor.SurfaceBodies invSurfaceBodies)
        {
            _logWriter.StartLog("SolidBodies", invSurfaceBodies);

            try
            {
                var solidBodies = new List<SolidBody>();
                foreach (global::Inventor.SurfaceBody invSolidBody in invSurfaceBodies)
                {
                    // IsSolid filters the collection, so surface-only bodies never reach the
                    // per-body extractor and produce no log entry.
                    if (invSolidBody.IsSolid)
                    {
                        try
                        {
                            var solidBody = _solidBodyExtractor.Extract(invSolidBody);
                            solidBodies.Add(solidBody);
                        }
                        catch (SolidBodyExtractorException e)
                        {
                            // The message is fixed and only the error code is taken from the
                            // exception. Other exception types are not caught and end the loop,
                            // after which EndLog runs in the finally block.
                            _logWriter.ReportError(e.ErrorCode, "SolidBodyExtractor error.");
                        }
                    }
                }

                return solidBodies;
            }
            finally
            {
                // EndLog is called without an element id, unlike the per-element extractors,
                // because this pass produces no single element.
                _logWriter.EndLog();
            }
        }
    }
}
