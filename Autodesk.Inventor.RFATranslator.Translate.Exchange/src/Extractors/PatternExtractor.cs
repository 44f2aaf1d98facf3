/*
 * Extracts a rectangular or circular Inventor pattern feature into a Component.Pattern. The
 * pattern holds the ids of its unsuppressed parent features and the transforms of its pattern
 * elements, except the one with an identity transform. Each parent is looked up in the object
 * manager by its Inventor object, so parents have to be registered there before this runs. The new
 * pattern is registered with the element factory and its id is mapped to the Inventor feature.
 * That id is passed to EndLog when extraction succeeds. No post-extraction step is needed.
 */
using System;
using System.Runtime.InteropServices;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal class PatternExtractor : IFeatureExtractor
    {
        public PatternExtractor(
            IPartElementFactory partElementFactory,
            IInventorObjectManager inventorObjectManager,
            IExtractorLogWriter logWriter,
            IMatrixExtractor matrixExtractor)
        {
            _partElementFactory = partElementFactory;
            _inventorObjectManager = inventorObjectManager;
            _matrixExtractor = matrixExtractor;
            _logWriter = logWriter;
        }

        /// <summary>
        /// The feature type is decided with as-casts; any other type throws before StartLog, so
        /// that error is neither reported nor followed by EndLog.
        /// </summary>
        public Component.Feature Extract(global::Inventor.PartFeature invPartFeature)
        {
            global::Inventor.ObjectCollection invParentFeatures = null; 
            global::Inventor.FeaturePatternElements invPatternElements = null; 
            global::Inventor.RectangularPatternFeature rectangularPatternFeature = invPartFeature as global::Inventor.RectangularPatternFeature;
            global::Inventor.CircularPatternFeature circularPatternFeature = invPartFeature as global::Inventor.CircularPatternFeature;
            
            if(null != rectangularPatternFeature)
            {
                invParentFeatures = rectangularPatternFeature.ParentFeatures;
                invPatternElements = rectangularPatternFeature.PatternElements;
                _logWriter.StartLog("RectangularPattern", rectangularPatternFeature);
            }
            else if(null != circularPatternFeature)
            {
                invParentFeatures = circularPatternFeature.ParentFeatures;
                invPatternElements = circularPatternFeature.PatternElements;
                _logWriter.StartLog("CircularPattern", circularPatternFeature);
            }
            else
            {
                throw new PatternExtractorException("Invalid argument: invPartFeature");
            }

            // patternId stays InvalidId until the pattern is fully built and registered, so EndLog
            // receives InvalidId on every failure.
            uint patternId = Component.Element.InvalidId;
            Component.Pattern pattern = null;
            try
            {
                try
                {
                    pattern = _partElementFactory.CreatePattern();
                    // Every pattern is stored with the Add operation, whatever the parents' own
                    // operations are.
                    pattern.Operation = Component.Feature.OperationType.Add;

                    //Store parent feature ids
                    foreach(dynamic invParent in invParentFeatures)
                    {
                        // Parents that are not PartFeature or are suppressed are skipped, so
                        // PatternedFeatures can hold fewer ids than ParentFeatures has items.
                        global::Inventor.PartFeature partFeature = invParent as global::Inventor.PartFeature;
                        if((null != partFeature) && !partFeature.Suppressed)
                        {
                            var parent = _inventorObjectManager.
                                FindElementByInventorObject<Component.Feature>(partFeature);
                            pattern.PatternedFeatures.Add(parent.Id);
                        }
                    }

                    //Store transformation matrices
                    foreach(global::Inventor.FeaturePatternElement invPatternElement in invPatternElements)
                    {
                        var element = new Component.Pattern.PatternOccurrence();
                        element.Transform = _matrixExtractor.Extract(invPatternElement.Transform);

                        // If the matrix is identity, it means this is the element we need to extract.
                        // Other elements are aggregated into an array.
                        if (!element.Transform.IsIdentityMatrix())
                        {
                            // For example, if a 2 by 3 rectangular pattern reports six elements
                            // and one of them has the identity transform, five occurrences are
                            // stored.
                            pattern.Occurrences.Add(element);
                        }
                    }

                    // Registering gives the pattern its id, and the id is then mapped to the
                    // Inventor feature so that FindElementByInventorObject can later resolve this
                    // feature to the pattern.
                    _partElementFactory.RegisterElement(pattern);

                    if (null != rectangularPatternFeature)
                    {
                        _inventorObjectManager.RegisterInventorObjectId(rectangularPatternFeature, pattern.Id);
                    }
                    else
                    {
                        _inventorObjectManager.RegisterInventorObjectId(circularPatternFeature, pattern.Id);
                    }

                    // patternId is set only after both registrations succeed.
                    patternId = pattern.Id;

                    return pattern;
                }
                catch(COMException e)
                {
                    throw new PatternExtractorException("Inventor API failed when reading pattern feature data.", e, 
                        ErrorCode.FeatureExtractPatternError);
                }
                catch(FeatureItemExtractorException e)
                {
                    // The inner error code is kept rather than replaced with the pattern error
                    // code.
                    throw new PatternExtractorException("Failed to extract pattern feature operation type.", e, 
                        e.ErrorCode);
                }
            }
            catch(PatternExtractorException e)
            {
                _logWriter.ReportError(e.ErrorCode, e.Message);
                throw;
            }
            catch(Exception e)
            {
                // Any other exception, for example one raised by a parent lookup, is reported with
                // the generic pattern code and wrapped, so callers only ever get
                // PatternExtractorException from the body of the try.
                _logWriter.ReportError(ErrorCode.FeatureExtractPatternError, 
                    "Unexpected exception in PatternExtractor.Extract.");
                throw new PatternExtractorException("Failed to extract pattern feature.", e,
                    ErrorCode.FeatureExtractPatternError);
            }
            finally
            {
                _logWriter.EndLog(patternId);
            }
        }

        /// <summary>
        /// The pattern is complete after Extract, so no second pass is requested and PostExtract
        /// does nothing.
        /// </summary>
        public bool NeedPostExtract()
        {
            return false;
        }

        public void PostExtract(global::Inventor.PartFeature invPartFeature, Component.Feature feature)
        {
            return;
        }

        private IPartElementFactory _partElementFactory;
        private IInventorObjectManager _inventorObjectManager;
        private IMatrixExtractor _matrixExtractor;
        private IExtractorLogWriter _logWriter;

    }

}
