/*
 * Turns an Inventor part feature into a FeatureAppearanceData record and appends it to the shared
 * AppearancesData. The record pairs the registered feature's id and the element ids of all its
 * faces with the id of its extracted appearance asset. The feature must already be registered, so
 * this runs after feature extraction; faces not yet registered are extracted here on demand.
 * Failures become AppearanceOverridesExtractorException, which is reported once to the feature's
 * log node and rethrown.
 */
using System;
using System.Collections.Generic;
using Inventor;

using Compo = Autodesk.Inventor.RFATranslator.Translate.Component;
using Utils = Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using CompoErr = Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
   /// <summary>
   /// Records which appearance asset a feature uses, linking the extracted Feature id and the ids
   /// of its faces, found or extracted through the face extractor, to the extracted asset id.
   /// </summary>
   internal class FeatureAppearanceExtractor : IAppearanceOverridesDataExtractor
   {
      private Utils.IInventorObjectManager _inventorObjectManager;
      private IFaceExtractorFactory _faceExtractorFactory;
      private IAssetExtractor _assetExtractor;
      private Utils.IExtractorLogWriter _logWriter;

      public FeatureAppearanceExtractor(Utils.IInventorObjectManager inventorObjectManager,
                                        IFaceExtractorFactory faceExtractorFactory,
                                        IAssetExtractor assetExtractor,
                                        Utils.IExtractorLogWriter logWriter)
      {
         _inventorObjectManager = inventorObjectManager;
         _faceExtractorFactory = faceExtractorFactory;
         _assetExtractor = assetExtractor;
         _logWriter = logWriter;
      }

      public Compo.AppearanceOverridesData Extract(object invObject, Compo.AppearancesData appearancesData)
      {
         PartFeature invFeature = invObject as PartFeature;
         if (invFeature == null)
         {
            // Thrown before StartLog, so a wrong object type leaves no log node.
            throw new ArgumentException("input inventor object is not a part feature");
         }

         _logWriter.StartLog("FeatureAppearanceOverrides", invFeature);
         try
         {
            // Only a feature that was extracted and registered can carry an appearance override.
            var feature = _inventorObjectManager.FindElementByInventorObject<Compo.Feature>(invFeature);
            if (feature == null)
            {
               // Thrown outside the inner try, so it reaches the outer catch as it is instead of
               // being rewrapped with the extract-failure code.
               throw new Utils.AppearanceOverridesExtractorException("Feature not extracted.");
            }

            try
            {
               var faceIds = new List<uint>();
               // FeatureFaceIds keeps the order in which the Faces collection yields the faces; a
               // feature with no faces gives an empty list.
               foreach (Face invFace in invFeature.Faces)
               {
                  // A registered face keeps its element; only an unregistered face goes to the
                  // extractor chosen for its face type.
                  var face = _inventorObjectManager.FindElementByInventorObject(invFace)
                     ?? (Compo.Element)_faceExtractorFactory.GetFaceExtractor(invFace).ExtractFace(invFace);
                  faceIds.Add(face.Id);
               }
               var assetComponent = _assetExtractor.Extract(invFeature.Appearance);
               var featureAppearanceData = new Compo.FeatureAppearanceData()
               {
                  AssetId = assetComponent.Id,
                  FeatureId = feature.Id,
                  FeatureFaceIds = faceIds
               };

               // Added only after every face and the asset succeeded, so a failure leaves no
               // partial record in the list.
               appearancesData.FeatureAppearanceOverridesData.Add(featureAppearanceData);
               return featureAppearanceData;
            }
            catch (Exception ex)
            {
               // Inventor API, face and asset failures alike.
               throw new Utils.AppearanceOverridesExtractorException("Failed to extract feature appearance.", ex,
                                                                     CompoErr.ErrorCode.ExtractAppearanceExtractFailure);
            }
         }
         catch (Utils.AppearanceOverridesExtractorException ex)
         {
            // Both the missing-feature error and wrapped failures arrive here, so each is reported
            // once under this feature's log node.
            _logWriter.ReportError(ex.ErrorCode, "FeatureAppearanceExtractor error");
            throw;
         }
         finally
         {
            _logWriter.EndLog();
         }
      }
   }
}
