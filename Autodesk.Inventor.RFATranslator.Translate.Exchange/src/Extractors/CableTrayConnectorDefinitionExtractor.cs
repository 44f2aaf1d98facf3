/*
 * Builds the component cable tray connector definition from an Inventor BIM connector definition.
 * The shared base extractor fills the common fields first. When the resulting shape is
 * rectangular, height and width become named parameters through ConnectorDefinitionExtractorUtils,
 * and the width direction is converted by the vector extractor. Failures from base extraction, the
 * COM API and vector conversion become ConnectorDefinitionExtractorException, which is logged with
 * its error code and message and rethrown. The log section opened at the start is closed on every
 * exit.
 */
using System.Runtime.InteropServices;
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Inventor;
using Compo = Autodesk.Inventor.RFATranslator.Translate.Component;
using CompoErr = Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
   internal class CableTrayConnectorDefinitionExtractor : IConnectorDefinitionExtractor
   {
      private IInventorObjectManager _inventorObjectManager;
      private IConnectorDefinitionBaseExtractor _baseExtractor;
      private IConnectorItemExtractor _connectorItemExtractor;
      private IVectorExtractor _vectorExtractor;
      private IAuxiliaryParameterExtractor _auxiliaryParameterExtractor;
      private IExtractorLogWriter _logWriter;

      public CableTrayConnectorDefinitionExtractor(IInventorObjectManager inventorObjectManager,
         IConnectorDefinitionBaseExtractor baseExtractor,
         IConnectorItemExtractor connectorItemExtractor,
         IVectorExtractor vectorExtractor,
         IAuxiliaryParameterExtractor auxiliaryParameterExtractor,
         IExtractorLogWriter logWriter)
      {
         _inventorObjectManager = inventorObjectManager;
         _baseExtractor = baseExtractor;
         _connectorItemExtractor = connectorItemExtractor;
         _vectorExtractor = vectorExtractor;
         _auxiliaryParameterExtractor = auxiliaryParameterExtractor;
         _logWriter = logWriter;
      }

      /// <summary>
      /// Takes the general definition type and casts it to the cable tray type only where cable
      /// tray members are read.
      /// </summary>
      public Compo.BIMConnector.BIMConnectorDefinition Extract(global::Inventor.BIMConnectorDefinition invBIMConnectorDefinition)
      {
         _logWriter.StartLog("BIMConnectorDefinition", invBIMConnectorDefinition);
         try
         {
            var connectorDefinition = new Compo.BIMConnector.BIMCableTrayConnectorDefinition();
            try
            {
               // This must run first, because the shape test below reads ConnectorShape from the
               // object the base extractor has just filled.
               _baseExtractor.Extract(invBIMConnectorDefinition, connectorDefinition);
            }
            catch (ConnectorDefinitionBaseExtractorException ex)
            {
               // Keeps the base extractor's message and error code, so the log entry below shows
               // the original cause.
               throw new ConnectorDefinitionExtractorException(ex.Message, ex, ex.ErrorCode);
            }

            try
            {
               // A failed cast yields null; the cast result is used only inside the rectangle
               // branch.
               var invCableTrayConnectorDefinition = invBIMConnectorDefinition as global::Inventor.BIMCableTrayConnectorDefinition;
               // For any other shape, the definition is returned with only the base fields set: no
               // size parameters and no width direction.
               if (Compo.BIMConnector.BIMConnectorShape.kRectangle == connectorDefinition.ConnectorShape)
               {
                  // Parameter names are built from the parent's name, e.g. a parent named Tray1
                  // gives Tray1_Height and Tray1_Width.
                  string connectorDefName = invBIMConnectorDefinition.Parent.Name;
                  Compo.Parameter heightParameter = ConnectorDefinitionExtractorUtils.ExtractConnectorSizeParameter(
                     invCableTrayConnectorDefinition.Height,
                     _inventorObjectManager,
                     _auxiliaryParameterExtractor, connectorDefName + "_Height");
                  // The definition refers to the size parameter only by its Id.
                  connectorDefinition.HeightParameterId = heightParameter.Id;

                  Compo.Parameter widthParameter = ConnectorDefinitionExtractorUtils.ExtractConnectorSizeParameter(
                     invCableTrayConnectorDefinition.Width,
                     _inventorObjectManager,
                     _auxiliaryParameterExtractor, connectorDefName + "_Width");
                  connectorDefinition.WidthParameterId = widthParameter.Id;

                  // The width direction is read and converted only in the rectangle branch.
                  connectorDefinition.WidthDirection = _vectorExtractor.Extract(invCableTrayConnectorDefinition.WidthDirection);
               }

               return connectorDefinition;
            }
            catch (COMException ex)
            {
               // Covers COM failures from reading Parent.Name, Height, Width or WidthDirection.
               throw new ConnectorDefinitionExtractorException("Inventor API failed to read connector definition data.", ex, 
                  CompoErr.ErrorCode.FailedToExtractConnectorDefinition);
            }
            catch (VectorExtractorException ex)
            {
               throw new ConnectorDefinitionExtractorException("Failed to extract WidthDirection.", ex, 
                  CompoErr.ErrorCode.FailedToExtractConnectorDefinition);
            }

         }
         catch (ConnectorDefinitionExtractorException ex)
         {
            // The exception message doubles as the log text, so wrapped messages pass through
            // unchanged.
            _logWriter.ReportError(ex.ErrorCode, ex.Message);
            throw;
         }
         finally
         {
            // Always runs, closing the section opened by StartLog.
            _logWriter.EndLog();
         }
      }
   }
}
