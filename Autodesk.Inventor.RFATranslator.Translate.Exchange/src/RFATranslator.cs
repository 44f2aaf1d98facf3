using System;
using System.Collections.Generic;
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange
{
    /// <summary>
    /// The translator's entry point, called by the host's add-in: checks a part's features,
    /// extracts it as a native RFA part, or exports a static RFA or IFC file through the broker.
    /// Each route writes its log as report data.
    /// </summary>
    public class RFATranslator
    {
        private readonly List<IRFAProgressObserver> _progressObservers = new List<IRFAProgressObserver>();
        private IRFAProgressController _progressController;

        public RFATranslator(InventorServer inventorServer)
        {
            GlobalCache.InventorServer = inventorServer;
        }

        public void AddProgressObserver(IRFAProgressObserver progressObserver)
        {
            _progressObservers.Add(progressObserver);
        }

        public void SetProgressController(IRFAProgressController progressController)
        {
            _progressController = progressController;
        }

        /// <summary>
        /// Runs the feature checks, writes the check report to htmlReportPath and returns whether
        /// the part passed with no error or warning.
        /// </summary>
        public bool CheckFeatures(PartDocument document, RFAExportSettings.RevitFamilyTemplateType templateType, string htmlReportPath)
        {
            var logWriter = new ExtractorLogWriter();
            try
            {
                new PartExtractor(templateType, logWriter).Check(document);
            }
            catch (PartExtractorException)
            {
                // Already in the log, so the report shows it.
            }

            var reportWriter = new HtmlReportWriter
            {
                TransformFolder = BIMPaths.GetConfigurationPathWithLanguageName(GlobalCache.InventorServer),
                ReportFilePath = htmlReportPath
            };
            reportWriter.WriteReport(logWriter.ExportLogData(null, null), ReportType.FeatureCheckReport);
            return !logWriter.HasErrorOrWarning();
        }

        /// <summary>
        /// Extracts the part's features into the component model, oriented and in Revit units.
        /// </summary>
        public Part ExtractNativeRFA(PartDocument document, RFAExportSettings.RevitFamilyTemplateType templateType, int nRCEVer, string targetPath, out string reportData)
        {
            var progressHandler = new NativeFeaturesRFAProgressHandler();
            var logWriter = new ExtractorLogWriter();
            DateTime start = DateTime.Now;
            Begin(progressHandler, document);
            try
            {
                Part part = new PartExtractor(templateType, logWriter).Extract(document, nRCEVer);
                var orientationVisitor = new ComponentOrientationVisitor(part.OrientationTransform);
                var unitConvertVisitor = new ElementUnitConvertVisitor(new ParameterUtils(document.UnitsOfMeasure));
                foreach (Element element in part.ElementManager.Elements)
                {
                    element.Accept(orientationVisitor);
                    element.Accept(unitConvertVisitor);
                }
                progressHandler.OnExtractingEnd();
                return part;
            }
            finally
            {
                reportData = End(progressHandler, logWriter, new NativeRFALogContext(), document, targetPath, start, null);
            }
        }

        public string ExportStaticRFA(Document document, object substituteGeometry, string rfaFilePath, bool isSatSupported, int nRCEVer, out string reportData)
        {
            return Export(new StaticRFAProgressHandler(), new StaticRFALogContext(), document, substituteGeometry, rfaFilePath, isSatSupported, nRCEVer, out reportData,
                (data, isMetric, warnings) => BrokerWrapper.CreateRFAWithBroker(new DerivedSubstituteRFAExportSettings { FilePath = rfaFilePath, Data = data },
                    GlobalCache.InventorServer, TranslatorUtil.GetRCEPath(), isMetric, warnings));
        }

        public string ExportIFC(Document document, object substituteGeometry, string ifcFilePath, bool isSatSupported, int nRCEVer, out string reportData)
        {
            return Export(new IFCProgressHandler(), new StaticIFCLogContext(), document, substituteGeometry, ifcFilePath, isSatSupported, nRCEVer, out reportData,
                (data, isMetric, warnings) => BrokerWrapper.CreateIFCWithBroker(new DerivedSubstituteIFCExportSettings { FilePath = ifcFilePath, Data = data },
                    GlobalCache.InventorServer, TranslatorUtil.GetRCEPath(), isMetric, warnings));
        }

        /// <summary>
        /// Extracts the derived-substitute data and, unless the progress controller then says abort, hands it to the broker;
        /// returns the broker's answer.
        /// </summary>
        private string Export(ProgressHandler progressHandler, LogContext logContext, Document document, object substituteGeometry, string filePath,
            bool isSatSupported, int nRCEVer, out string reportData, Func<DerivedSubstituteData, bool, List<string>, string> createWithBroker)
        {
            var logWriter = new ExtractorLogWriter();
            var warnings = new List<string>();
            DateTime start = DateTime.Now;
            Begin(progressHandler, document);
            try
            {
                DerivedSubstituteData data = new DerivedSubstituteDataExtractor(logWriter).Extract(document, substituteGeometry, isSatSupported, nRCEVer);
                progressHandler.UpdateAbortStatus();
                progressHandler.OnExtractingEnd();
                if (progressHandler.Aborted)
                {
                    return "The export was aborted.";
                }
                progressHandler.OnCreatingBegin();
                UnitsTypeEnum lengthUnits = document.UnitsOfMeasure.LengthUnits;
                bool isMetric = lengthUnits != UnitsTypeEnum.kInchLengthUnits && lengthUnits != UnitsTypeEnum.kFootLengthUnits;
                string answer = createWithBroker(data, isMetric, warnings);
                progressHandler.OnCreatingEnd();
                return answer;
            }
            finally
            {
                reportData = End(progressHandler, logWriter, logContext, document, filePath, start, warnings);
            }
        }

        private void Begin(ProgressHandler progressHandler, Document document)
        {
            progressHandler.SetProgressController(_progressController);
            _progressObservers.ForEach(progressHandler.AddProgressObserver);
            progressHandler.OnBegin(document);
            progressHandler.OnExtractingBegin();
        }

        /// <summary>
        /// Ends the route's progress and returns its report data, also written as a debugging report beside the target file.
        /// An extractor that refuses its arguments throws before its log starts: then there is no report, and the host gets
        /// the extractor's exception.
        /// </summary>
        private static string End(ProgressHandler progressHandler, ExtractorLogWriter logWriter, LogContext logContext, Document document,
            string targetPath, DateTime start, List<string> warnings)
        {
            progressHandler.OnEnd();
            if (!logWriter.IsStarted)
            {
                return null;
            }
            logContext.ExtractFromDocument(GlobalCache.InventorServer, document, targetPath, DateTime.Now - start);
            string reportData = logWriter.ExportLogData(logContext, warnings);
            new DebuggingReportWriter { ReportFilePath = targetPath + ".log.html" }.WriteReport(reportData, ReportType.TranslateReport);
            return reportData;
        }
    }
}
