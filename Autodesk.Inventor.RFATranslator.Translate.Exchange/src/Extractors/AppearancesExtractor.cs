/*
 * Gathers a part document's appearance data into one AppearancesData object. It reads the
 * document's active appearance, turns it into an Asset through the asset extractor and stores that
 * asset's id. It then walks the component definition's appearance override objects, and for each
 * one the factory picks an extractor that writes into the same AppearancesData. Log start and end
 * bracket the whole run. A failure on one override is reported and the loop moves on. Inventor COM
 * and asset failures end the run; they are wrapped, reported and not rethrown, so the caller gets
 * the partly filled object.
 */
using System;
using System.Runtime.InteropServices;
using Autodesk.Inventor.RFATranslator.Translate.Component;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Asset = Autodesk.Inventor.RFATranslator.Translate.Component.Asset;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// An extractor for extracting AppearancesData and other Appearance related Data from Inventor PartDocument.
    /// </summary>
    internal class AppearancesExtractor : IAppearancesExtractor
    {

        #region Private Member Variables

        private IPartElementFactory                             _partElementFactory;
        private IAssetExtractor                                 _assetExtractor;
        /// <summary>
        /// Chooses an override extractor for each override object. The catch around its use shows
        /// it throws NotSupportedException for objects it has no extractor for.
        /// </summary>
        private IAppearanceOverridesDataExtractorFactory        _appearanceOverridesDataExtractorFactory;
        private IExtractorLogWriter                             _logWriter;                                

        #endregion 

        #region Constructor

        /// <summary> 
        /// The constructor. 
        /// </summary>
        /// <param name="partElementFactory">IPartElementFactory.</param>
        /// <param name="assetExtractor">IAssetExtractor.</param> 
        /// <param name="appearanceOverridesDataExtractorFactory">IAppearanceOverridesDataExtractorFactory.</param>
        /// <param name="logWriter">ExtractorLogWriter.</param>
        public AppearancesExtractor(IPartElementFactory partElementFactory, 
                                    IAssetExtractor assetExtractor,
                                    IAppearanceOverridesDataExtractorFactory appearanceOverridesDataExtractorFactory,
                                    IExtractorLogWriter logWriter)
        {
            _partElementFactory = partElementFactory;
            _assetExtractor = assetExtractor;
            _appearanceOverridesDataExtractorFactory = appearanceOverridesDataExtractorFactory;
            _logWriter = logWriter;
        }

        #endregion

        /// <summary>
        /// This method extracts appearance data from an Inventor Part Document.
        /// </summary>
        /// <param name="invPartDoc">The specified Inventor part document.</param>
        /// <returns>An AppearanceData object containing the extracted appearance data.</returns>
        public AppearancesData Extract(global::Inventor.PartDocument invPartDoc)
        {
            AppearancesData appearancesData = null;
            // Called before the try, so the EndLog in the finally block always closes a log that
            // was opened here.
            _logWriter.StartLog("Appearances", invPartDoc);
            try
            {
                try
                {
                    // Created before any Inventor call, so every caught failure below returns this
                    // object (possibly partly filled) rather than null.
                    appearancesData = new AppearancesData();

                    //Extract the master appearance's asset references.
                    global::Inventor.Asset invAssetAppr = invPartDoc.ActiveAppearance;
                    // Returns the cached Asset when this Inventor asset was already registered, so
                    // a shared appearance keeps one id; its AssetExtractorException is wrapped at
                    // the second catch below.
                    Asset assetAppr = _assetExtractor.Extract(invAssetAppr);
                    appearancesData.AppearanceId = assetAppr.Id;

                    //Extract the appearance data.
                    foreach (object obj in invPartDoc.ComponentDefinition.AppearanceOverridesObjects)
                    {
                        try
                        {
                            IAppearanceOverridesDataExtractor extractor = null;
                            try
                            {
                                // A NotSupportedException skips only this object; the remaining
                                // overrides are still processed.
                                extractor = _appearanceOverridesDataExtractorFactory
                                    .GetAppearanceOverridesDataExtractor(obj);
                            }
                            catch (NotSupportedException)
                            {
                                //Unsupported appearance override object, skip this one
                                continue;
                            }

                            // Writes into the shared appearancesData rather than returning a
                            // result.
                            extractor.Extract(obj, appearancesData);
                        }
                        catch (AppearanceOverridesExtractorException aoee)
                        {
                            // Reporting here instead of rethrowing keeps one bad override from
                            // dropping the rest. COMException from the extractor is not caught
                            // here and ends the whole loop.
                            _logWriter.ReportError(aoee.ErrorCode, "AppearanceOverridesExtractor error");
                        }
                    }
                }
                catch (COMException ex)
                {
                    // Covers COM errors from reading ActiveAppearance, enumerating overrides, or
                    // any override extractor.
                    throw new AppearancesExtractorException(
                        "Inventor API error.", ex, ErrorCode.ExtractAppearanceExtractFailure);
                }
                catch (AssetExtractorException aee)
                {
                    throw new AppearancesExtractorException(
                        "Failed to extract appearance asset.", aee, ErrorCode.ExtractAppearanceExtractFailure);
                }
            }
            catch (AppearancesExtractorException ape)
            {
                // The wrapped exceptions stop here; the caller learns of the failure only through
                // the log.
                _logWriter.ReportError(ape.ErrorCode, "AppearancesExtractor error");
            }
            finally
            {
                _logWriter.EndLog();

            }
            return appearancesData;
        }
    }
}
