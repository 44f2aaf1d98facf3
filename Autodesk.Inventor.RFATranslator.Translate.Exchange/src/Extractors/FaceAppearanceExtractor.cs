/*
 * Turns an Inventor face into a FaceAppearanceData record that pairs the face's element id with
 * the id of its extracted appearance asset. The object overload checks the type, delegates to the
 * Face overload and appends the result to the shared AppearancesData list. Called directly, the
 * Face overload adds nothing to any list. A face already registered with the object manager reuses
 * its element; otherwise the face is extracted through the extractor the factory picks for it.
 */
using System;
using Inventor;

using Compo = Autodesk.Inventor.RFATranslator.Translate.Component;
using Utils = Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using CompoErr = Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
   /// <summary>
   /// Records which appearance asset a face uses, linking the face element, found or extracted
   /// through the face extractor, to the extracted asset id.
   /// </summary>
   internal class FaceAppearanceExtractor : IFaceAppearanceExtractor
   {
      private Utils.IInventorObjectManager _inventorObjectManager;
      private IFaceExtractorFactory _faceExtractorFactory;
      private IAssetExtractor _assetExtractor;
      private Utils.IExtractorLogWriter _logWriter;

      public FaceAppearanceExtractor(Utils.IInventorObjectManager inventorObjectManager,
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
         // Any other object, null included, becomes null here and raises ArgumentException before
         // a log node is opened.
         Face invFace = invObject as Face;
         if (invFace == null)
         {
            throw new ArgumentException("input inventor object is not a face");
         }

         var faceAppearanceData = Extract(invFace);
         // Reached only when extraction succeeded, so a thrown exception leaves the list
         // unchanged.
         appearancesData.FaceAppearanceOverridesData.Add(faceAppearanceData);
         return faceAppearanceData;
      }

      public Compo.FaceAppearanceData Extract(Face invFace)
      {
         // The finally block closes this node on every path, keeping StartLog and EndLog paired.
         _logWriter.StartLog("FaceAppearanceOverrides", invFace);
         try
         {
            try
            {
               // The ?? falls back to extraction only for an unregistered face, so a face that is
               // already known is not extracted again.
               var face = _inventorObjectManager.FindElementByInventorObject(invFace)
                  ?? (Compo.Element)_faceExtractorFactory.GetFaceExtractor(invFace).ExtractFace(invFace);
               var assetComponent = _assetExtractor.Extract(invFace.Appearance);
               return new Compo.FaceAppearanceData()
               {
                  AssetId = assetComponent.Id,
                  FaceId = face.Id
               };
            }
            catch (Exception ex)
            {
               // Inventor API, face and asset failures alike.
               throw new Utils.AppearanceOverridesExtractorException("Failed to extract face appearance.", ex,
                                                                     CompoErr.ErrorCode.ExtractAppearanceExtractFailure);
            }
         }
         catch (Utils.AppearanceOverridesExtractorException ex)
         {
            // The inner catch turns every failure into this type, so each one is reported here
            // once, with its code, before being rethrown.
            _logWriter.ReportError(ex.ErrorCode, "FaceAppearanceExtractor error");
            throw;
         }
         finally
         {
            _logWriter.EndLog();
         }
      }
   }
}
