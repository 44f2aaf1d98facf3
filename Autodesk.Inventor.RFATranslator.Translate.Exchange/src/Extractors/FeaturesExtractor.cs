using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Checkers;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// Walks the unsuppressed features of a part in order. Each feature gets a log node that holds
    /// its check results: "UnsupportedFeature" (whose tips the report shows) when a check found an
    /// error or no extractor exists for its type, otherwise "Feature", under which it is
    /// extracted. A failing feature is logged and skipped, never ending the walk.
    /// </summary>
    internal class FeaturesExtractor : IFeaturesExtractor
    {
        private IFeatureExtractorFactory _featureExtractorFactory;
        private IFeatureCheckerFactory _featureCheckerFactory;
        private ISolidBodiesExtractor _solidBodiesExtractor;
        private RFAExportSettings.RevitFamilyTemplateType _revitFamilyTemplateType;
        private IExtractorLogWriter _logWriter;

        /// <summary>
        /// No extractor changes the document, so the transaction manager is not needed.
        /// </summary>
        public FeaturesExtractor(IFeatureExtractorFactory featureExtractorFactory,
                                 IFeatureCheckerFactory featureCheckerFactory,
                                 ISolidBodiesExtractor solidBodiesExtractor,
                                 global::Inventor.TransactionManager transactionManager,
                                 RFAExportSettings.RevitFamilyTemplateType revitFamilyTemplateType,
                                 IExtractorLogWriter logWriter)
        {
            _featureExtractorFactory = featureExtractorFactory;
            _featureCheckerFactory = featureCheckerFactory;
            _solidBodiesExtractor = solidBodiesExtractor;
            _revitFamilyTemplateType = revitFamilyTemplateType;
            _logWriter = logWriter;
        }

        public IEnumerable<Feature> Extract(global::Inventor.PartFeatures invPartFeatures, global::Inventor.PartDocument invPartDoc)
        {
            _logWriter.StartLog("Features", invPartFeatures);
            try
            {
                // Faces look up the id of their body, so every body is registered first.
                _solidBodiesExtractor.Extract(invPartDoc.ComponentDefinition.SurfaceBodies);

                var features = new List<Feature>();
                foreach (global::Inventor.PartFeature invPartFeature in invPartFeatures)
                {
                    // Suppressed features are left out; patterns skip them among their parents too.
                    if (invPartFeature.Suppressed)
                        continue;

                    var errors = CheckFeature(invPartFeature);
                    IFeatureExtractor featureExtractor = GetFeatureExtractor(invPartFeature, errors);
                    StartFeatureLog(invPartFeature, errors, null != featureExtractor);
                    try
                    {
                        if (null != featureExtractor)
                        {
                            Feature feature = featureExtractor.Extract(invPartFeature);
                            // The bodies are registered already, so this only looks them up.
                            foreach (SolidBody solidBody in _solidBodiesExtractor.Extract(invPartFeature.SurfaceBodies))
                            {
                                feature.SolidBodyIds.Add(solidBody.Id);
                                feature.Visible |= solidBody.Visible;
                            }
                            features.Add(feature);
                            if (featureExtractor.NeedPostExtract())
                            {
                                featureExtractor.PostExtract(invPartFeature, feature);
                            }
                        }
                    }
                    catch (ExtractorException)
                    {
                        // Already reported by the extractor that threw it.
                    }
                    finally
                    {
                        _logWriter.EndLog();
                    }
                }
                return features;
            }
            finally
            {
                _logWriter.EndLog();
            }
        }

        public void Check(global::Inventor.PartFeatures invPartFeatures, global::Inventor.PartDocument invPartDoc)
        {
            _logWriter.StartLog("Features", invPartFeatures);
            try
            {
                foreach (global::Inventor.PartFeature invPartFeature in invPartFeatures)
                {
                    if (invPartFeature.Suppressed)
                        continue;

                    var errors = CheckFeature(invPartFeature);
                    StartFeatureLog(invPartFeature, errors, null != GetFeatureExtractor(invPartFeature, errors));
                    _logWriter.EndLog();
                }
            }
            finally
            {
                _logWriter.EndLog();
            }
        }

        /// <summary>
        /// Runs the unsupported, general and detailed checkers in turn, stopping after the first
        /// one that finds anything (later ones are null for an unsupported type). A checker that
        /// throws its ExtractorException is recorded as an unexpected check error with its message.
        /// </summary>
        private Dictionary<ErrorCode, string> CheckFeature(global::Inventor.PartFeature invPartFeature)
        {
            var errors = new Dictionary<ErrorCode, string>();
            FeatureChecker featureChecker = _featureCheckerFactory.GetFeatureChecker(invPartFeature.Type, _revitFamilyTemplateType);
            foreach (IFeatureChecker checker in new[] { featureChecker.UnsupportedChecker, featureChecker.GeneralChecker, featureChecker.DetailedChecker })
            {
                if (null == checker || errors.Count > 0)
                    break;
                try
                {
                    foreach (ErrorCode errorCode in checker.Check(invPartFeature))
                    {
                        errors[errorCode] = errorCode.ToString();
                    }
                }
                catch (ExtractorException e)
                {
                    errors[ErrorCode.ErrorCheckFeatureUnexpectedError] = e.Message;
                }
            }
            return errors;
        }

        /// <summary>
        /// The extractor for a feature that passed its checks, or null; a type with no extractor
        /// gets the unsupported error with the factory's message, in the check as in extraction.
        /// </summary>
        private IFeatureExtractor GetFeatureExtractor(global::Inventor.PartFeature invPartFeature, Dictionary<ErrorCode, string> errors)
        {
            if (!IsSupported(errors))
                return null;
            try
            {
                return _featureExtractorFactory.GetFeatureExtractor(invPartFeature.Type, _revitFamilyTemplateType);
            }
            catch (NotImplementedException e)
            {
                errors[ErrorCode.UnsupportedFeatureTypeError] = e.Message;
                return null;
            }
        }

        /// <summary>
        /// Warnings, such as an ignored sweep orientation, leave a feature supported.
        /// </summary>
        private static bool IsSupported(Dictionary<ErrorCode, string> errors)
        {
            return errors.Keys.All(errorCode => ErrorDefinitions.GetStatus(errorCode) < Status.Error);
        }

        private void StartFeatureLog(global::Inventor.PartFeature invPartFeature, Dictionary<ErrorCode, string> errors, bool isSupported)
        {
            _logWriter.StartLog(isSupported ? "Feature" : "UnsupportedFeature", invPartFeature);
            foreach (KeyValuePair<ErrorCode, string> error in errors)
            {
                _logWriter.ReportError(error.Key, error.Value);
            }
        }
    }
}
