/*
 * Records which appearance asset a surface body carries, as an override that links an extracted
 * asset to the solid element already extracted for that body. Extract checks the input type, looks
 * up the matching SolidBody, runs the asset extractor on the body's appearance, then appends the
 * link to the shared appearances collection and returns it. Errors from reading the appearance or
 * extracting the asset become BodyAppearanceExtractorException; these are reported to the log
 * writer and rethrown. The log section opened after the type check is closed on every exit.
 */
using System;
using System.Runtime.InteropServices;
using Inventor;

using Compo = Autodesk.Inventor.RFATranslator.Translate.Component;
using Utils = Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using CompoErr = Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
   internal class BodyAppearanceExtractor : IAppearanceOverridesDataExtractor
   {
      private Utils.IInventorObjectManager _inventorObjectManager;
      private IAssetExtractor _assetExtractor;
      private Utils.IExtractorLogWriter _logWriter;

      public BodyAppearanceExtractor(Utils.IInventorObjectManager inventorObjectManager, 
                                     IAssetExtractor assetExtractor,
                                     Utils.IExtractorLogWriter logWriter)
      {
         _inventorObjectManager = inventorObjectManager;
         _assetExtractor = assetExtractor;
         _logWriter = logWriter;
      }

      /// <summary>
      /// The body must already have been extracted as a SolidBody and registered with the object
      /// manager, or the lookup below fails.
      /// </summary>
      public Compo.AppearanceOverridesData Extract(object invObject, Compo.AppearancesData appearancesData)
      {
         SurfaceBody invBody = invObject as SurfaceBody;
         if (invBody == null)
         {
            // Thrown before StartLog, so a wrong input type opens no log section and reports
            // nothing.
            throw new ArgumentException("input inventor object is not a surface body");
         }

         _logWriter.StartLog("BodyAppearanceOverrides", invBody);
         try
         {
            // A null result means no SolidBody was registered for this Inventor body.
            var solid = _inventorObjectManager.FindElementByInventorObject<Compo.SolidBody>(invBody);
            if (solid == null)
            {
               // Thrown outside the inner try, so it skips the rewrapping below and goes straight
               // to the outer report-and-rethrow.
               throw new Utils.BodyAppearanceExtractorException("SolidBody not extracted.");
            }

            try
            {
               var asset = invBody.Appearance;
               var assetComponent = _assetExtractor.Extract(asset);
               var bodyAppearanceData = new Compo.BodyAppearanceData()
               {
                  AssetId = assetComponent.Id,
                  BodyId = solid.Id
               };

               // Appended only after the asset extracted cleanly, so a failure leaves no partial
               // entry in the collection.
               appearancesData.BodyAppearanceOverridesData.Add(bodyAppearanceData);
               return bodyAppearanceData;
            }
            catch (COMException ex)
            {
               throw new Utils.BodyAppearanceExtractorException("Inventor API error.", ex, 
                                                                CompoErr.ErrorCode.FailedToExtractBody);
            }
            catch (Utils.AssetExtractorException ex)
            {
               throw new Utils.BodyAppearanceExtractorException("Failed to extract Asset", ex,
                                                                CompoErr.ErrorCode.FailedToExtractBody);
            }
            catch (Exception ex)
            {
               // Kept last so the COM and asset handlers above match first; any other error still
               // ends up as FailedToExtractBody.
               throw new Utils.BodyAppearanceExtractorException("Unexpected error", ex,
                                                                CompoErr.ErrorCode.FailedToExtractBody);
            }
         }
         catch (Utils.BodyAppearanceExtractorException ex)
         {
            _logWriter.ReportError(ex.ErrorCode, "BodyAppearanceExtractor error");
            // Rethrown with throw; so the caller sees the original stack trace after the error is
            // logged.
            throw;
         }
         finally
         {
            // Runs on success and on failure, pairing with StartLog.
            _logWriter.EndLog();
         }
      }
   }
}
