/*
 * Turns an Inventor Asset into a registered component Asset, creating at most one per Inventor
 * object. A lookup in the object manager returns the existing Asset on a repeat call. Otherwise it
 * reads the names, binary stream and reference label, registers the new element and records the
 * Inventor-to-id mapping that later lookups find. Only new extractions are logged, and EndLog
 * receives the element id, or InvalidId when the extraction fails.
 */
using System.Runtime.InteropServices;
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Asset = Autodesk.Inventor.RFATranslator.Translate.Component.Asset;
using ErrorCode = Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions.ErrorCode;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// An extractor for extracting an Inventor asset.
    /// </summary>
    internal class AssetExtractor : IAssetExtractor
    {
        #region Private Member Variables

        IPartElementFactory                 _partElementFactory;
        IInventorObjectManager              _inventorObjectManager;
        IExtractorLogWriter                 _logWriter;

        #endregion 

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="partElementFactory">IPartElementFactory.</param>
        /// <param name="inventorObjectManager">IInventorObjectManager.</param>
        /// <param name="logWriter">ExtractorLogWriter.</param>
        public AssetExtractor(IPartElementFactory partElementFactory, 
                              IInventorObjectManager inventorObjectManager,
                              IExtractorLogWriter logWriter)
        {
            _partElementFactory = partElementFactory;
            _inventorObjectManager = inventorObjectManager;
            _logWriter = logWriter;
        }

        #endregion

        /// <summary>
        /// This method extracts an asset.
        /// </summary>
        /// <param name="invAsset">An Inventor Asset.</param>
        /// <returns>An Asset.</returns>
        public Asset Extract(global::Inventor.Asset invAsset)
        {
            // Null is rejected before the lookup.
            if (null == invAsset)
            {
                throw new PlanarFaceExtractorException(
                    "Argument is null: invAsset");
            }

            // A cache hit returns before StartLog, so repeat calls add no log entry.
            Asset asset = _inventorObjectManager.FindAssetByInventorObject(invAsset);
            if (null != asset)
            {
                return asset;
            }

            _logWriter.StartLog("Asset", invAsset);
            // Stays InvalidId if anything throws before the id is read, so EndLog records a failed
            // extraction.
            uint elementID = Element.InvalidId;
            try
            {
                string name = invAsset.Name;
                string displayName = invAsset.DisplayName;
                byte[] binaryStream = new byte[1];
                string referenceLabel = null;
                // Replaces the placeholder one-byte array and fills the reference label through
                // out parameters.
                invAsset._GetProteinAsset(out binaryStream, out referenceLabel);

                asset = new Asset
                {
                    Name = name,
                    DisplayName = displayName,
                    BinaryStream = binaryStream,
                    ReferenceLabel = referenceLabel
                };

                // The mapping and elementID both read asset.Id after this call, so registration
                // must come first.
                _partElementFactory.RegisterElement(asset);
                // Makes later calls with the same Inventor asset hit the lookup above.
                _inventorObjectManager.RegisterInventorAssetObjectId(invAsset, asset.Id);
                elementID = asset.Id;

                return asset;
            }
            catch (COMException ex)
            {
                // Only COM errors are wrapped; other exceptions pass through unchanged, and the
                // finally block still closes the log.
                throw new AssetExtractorException(
                    "Inventor API error.", ex, ErrorCode.ExtractAssetFailed);
            }
            finally
            {
                _logWriter.EndLog(elementID);
            }

        }

    } 
}
