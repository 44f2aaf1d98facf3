/*
 * Builds a tree of log nodes that mirrors the walk of an extraction, collects error items on those
 * nodes, and serializes the tree to an XML string. Callers bracket each extracted object with
 * StartLog and EndLog. StartLog pushes a node under the current one and EndLog pops back to its
 * parent. ReportError, called in between, attaches codes to the current node and copies fatal ones
 * up to every ancestor. EndLog with an element id files the node in an id map, which later lets
 * CombineCreatorErrors, the monitored-object check and FilterExportedParameters find nodes by id
 * after the walk is over. ExportLogData then walks the tree depth first and writes each node's
 * attributes, messages and children, skipping any node whose NeedExportToXml is false together
 * with its whole subtree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using Autodesk.Inventor.RFATranslator.Translate.Component;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    /// <summary>
    /// Provide methods to collect and write extract message. 
    /// Step 1: Call StartLog to open default TreeNode as root. 
    /// Step 2: Call Report to add Error in current TreeNode.
    /// Step3: Call method to write all logging.
    /// </summary>
    class ExtractorLogWriter : IExtractorLogWriter
    {
        #region Constructors
        public ExtractorLogWriter()
        {
            // Maps each code to the resource text shown to the user. Many extract and creator
            // codes share one generic unknown message, so their specific detail reaches the XML
            // only through DebugComments. A code left out of this map still exports:
            // ExportNodeInformation then shows the reporter's AdditionalInformation as the display
            // text instead.
            this._mapErrorCodeToMessage = new Dictionary<ErrorDefinitions.ErrorCode, string>()
            {
                {ErrorDefinitions.ErrorCode.Undefined, Resources.ErrorMessages.ErrorUndefined},
                {ErrorDefinitions.ErrorCode.Unknown, Resources.ErrorMessages.ErrorUnknown},
                {ErrorDefinitions.ErrorCode.NotSupportedFeatureType, Resources.ErrorMessages.ErrorNotSupportFeatureType},
                {ErrorDefinitions.ErrorCode.NotSupportedSickStatus, Resources.ErrorMessages.ErrorNotSupportedSickStatus},
                {ErrorDefinitions.ErrorCode.NotSupportedExtrusionExtent, Resources.ErrorMessages.ErrorNotSupportedExtrusionExtent},
                {ErrorDefinitions.ErrorCode.NotSupportedToNext, Resources.ErrorMessages.ErrorNotSupportedToNext},
                {ErrorDefinitions.ErrorCode.NotSupportedAllForNewSolid, Resources.ErrorMessages.ErrorNotSupportedAllForNewSolid},
                {ErrorDefinitions.ErrorCode.NotSupportedAllForJoin, Resources.ErrorMessages.ErrorNotSupportedAllForJoin},
                {ErrorDefinitions.ErrorCode.NotSupportedIntersection, Resources.ErrorMessages.ErrorNotSupportedIntersection},
                {ErrorDefinitions.ErrorCode.NotSupportedTaperAngle, Resources.ErrorMessages.ErrorNotSupportedTaperAngle},
                {ErrorDefinitions.ErrorCode.NotSupportedSketchProfile, Resources.ErrorMessages.ErrorNotSupportedSketchProfile},
                {ErrorDefinitions.ErrorCode.NotSupportedAxisBetweenProfile, Resources.ErrorMessages.ErrorNotSupportedAxisBetweenProfile},
                {ErrorDefinitions.ErrorCode.NotSupportedRevolveExtent, Resources.ErrorMessages.ErrorNotSupportedRevolveExtent},
                {ErrorDefinitions.ErrorCode.NotSupportedSweepType, Resources.ErrorMessages.ErrorNotSupportedSweepType},
                {ErrorDefinitions.ErrorCode.NotSupportedSweepOrientation, Resources.ErrorMessages.ErrorNotSupportedSweepOrientation},
                {ErrorDefinitions.ErrorCode.NotSupportedSweepSketchPlane, Resources.ErrorMessages.ErrorNotSupportedSweepSketchPlane},
                {ErrorDefinitions.ErrorCode.NotSupportedSweepPath, Resources.ErrorMessages.ErrorNotSupportedSweepPath},
                //Extract 
                {ErrorDefinitions.ErrorCode.ExtractUnknown, Resources.ErrorMessages.ErrorUnknown},
                {ErrorDefinitions.ErrorCode.ExtractFeatureAggregation, Resources.ErrorMessages.ErrorUnknown},
                {ErrorDefinitions.ErrorCode.ExtractSolid, Resources.ErrorMessages.ErrorUnknown},
                {ErrorDefinitions.ErrorCode.ExtractGeometry, Resources.ErrorMessages.ErrorUnknown},
                {ErrorDefinitions.ErrorCode.ExtractParameter, Resources.ErrorMessages.ErrorUnknown},
                {ErrorDefinitions.ErrorCode.ExtractParameterAggregation, Resources.ErrorMessages.ErrorUnknown},
                {ErrorDefinitions.ErrorCode.ExtractParameterUnit, Resources.ErrorMessages.ErrorUnknown},
                {ErrorDefinitions.ErrorCode.ExtractParameterFormula, Resources.ErrorMessages.ErrorUnknown},
                {ErrorDefinitions.ErrorCode.ExtractSketch, Resources.ErrorMessages.ErrorUnknown},
                {ErrorDefinitions.ErrorCode.ExtractSketchPlane, Resources.ErrorMessages.ErrorUnknown},
                {ErrorDefinitions.ErrorCode.ExtractSketchAggregation, Resources.ErrorMessages.ErrorUnknown},
                {ErrorDefinitions.ErrorCode.ExtractSketchCurveAggregation, Resources.ErrorMessages.ErrorUnknown},
                {ErrorDefinitions.ErrorCode.ExtractSketchCurve, Resources.ErrorMessages.ErrorUnknown},
                {ErrorDefinitions.ErrorCode.ExtractSketchDimension, Resources.ErrorMessages.ErrorUnknown},
                {ErrorDefinitions.ErrorCode.ExtractFace, Resources.ErrorMessages.ErrorUnknown},
                {ErrorDefinitions.ErrorCode.ExtractEdge, Resources.ErrorMessages.ErrorUnknown},
                {ErrorDefinitions.ErrorCode.ExtractLine, Resources.ErrorMessages.ErrorUnknown},
                {ErrorDefinitions.ErrorCode.ExtractArc, Resources.ErrorMessages.ErrorUnknown},
                {ErrorDefinitions.ErrorCode.ExtractCircle, Resources.ErrorMessages.ErrorUnknown},
                {ErrorDefinitions.ErrorCode.ExtractEllipse, Resources.ErrorMessages.ErrorUnknown},
                {ErrorDefinitions.ErrorCode.ExtractSpline, Resources.ErrorMessages.ErrorUnknown},
                {ErrorDefinitions.ErrorCode.ExtractPoint, Resources.ErrorMessages.ErrorUnknown},
                {ErrorDefinitions.ErrorCode.ExtractProperty, Resources.ErrorMessages.ErrorUnknown},
                {ErrorDefinitions.ErrorCode.ExtractPropertyAggregation, Resources.ErrorMessages.ErrorUnknown},
                {ErrorDefinitions.ErrorCode.ExtractConnector, Resources.ErrorMessages.ErrorExtractConnector},
                {ErrorDefinitions.ErrorCode.ExtractConnectorAggregation, Resources.ErrorMessages.ErrorExtractConnector},
                {ErrorDefinitions.ErrorCode.ExtractConnectorLinkeAggregation, Resources.ErrorMessages.ErrorExtractConnector},
                {ErrorDefinitions.ErrorCode.ExtractConnectorGeometry, Resources.ErrorMessages.ErrorExtractConnectorGeometry},
                {ErrorDefinitions.ErrorCode.ExtractConnectorLink, Resources.ErrorMessages.ErrorExtractConnectorLink},
                // Creator error codes.
                {ErrorDefinitions.ErrorCode.CreatorUnkown, Resources.ErrorMessages.ErrorCreatorUnknown},
                {ErrorDefinitions.ErrorCode.CreatorLost, Resources.ErrorMessages.ErrorCreatorUnknown},
                {ErrorDefinitions.ErrorCode.CreatorParamaterName, Resources.ErrorMessages.ErrorCreatorUnknown},
                {ErrorDefinitions.ErrorCode.CreatorParameterFamilyType, Resources.ErrorMessages.ErrorCreatorUnknown},
                {ErrorDefinitions.ErrorCode.CreatorParameterUnitType, Resources.ErrorMessages.ErrorCreatorUnknown},
                {ErrorDefinitions.ErrorCode.CreatorParameterProperty, Resources.ErrorMessages.ErrorCreatorUnknown},
                {ErrorDefinitions.ErrorCode.CreatorParameterFormula, Resources.ErrorMessages.ErrorCreatorUnknown},
                {ErrorDefinitions.ErrorCode.CreatorParameterCreation, Resources.ErrorMessages.ErrorCreatorUnknown},
                {ErrorDefinitions.ErrorCode.CreatorParameterValue, Resources.ErrorMessages.ErrorCreatorUnknown},
                {ErrorDefinitions.ErrorCode.CreatorSketchPlane, Resources.ErrorMessages.ErrorCreatorUnknown},
                {ErrorDefinitions.ErrorCode.CreatorFaceBySketchPlane, Resources.ErrorMessages.ErrorCreatorUnknown},
                {ErrorDefinitions.ErrorCode.CreatorFaceBySketching, Resources.ErrorMessages.ErrorCreatorUnknown},
                {ErrorDefinitions.ErrorCode.CreatorFaceAggregation, Resources.ErrorMessages.ErrorCreatorUnknown},
                {ErrorDefinitions.ErrorCode.CreatorFaceBySolidCutting, Resources.ErrorMessages.ErrorCreatorUnknown},
                {ErrorDefinitions.ErrorCode.CreatorEdges, Resources.ErrorMessages.ErrorCreatorUnknown},
                {ErrorDefinitions.ErrorCode.CreatorSketch, Resources.ErrorMessages.ErrorCreatorUnknown},
                {ErrorDefinitions.ErrorCode.CreatorSketchDimension, Resources.ErrorMessages.ErrorCreatorUnknown},
                {ErrorDefinitions.ErrorCode.CreatorSketchCurveThree, Resources.ErrorMessages.ErrorCreatorUnknown},
                {ErrorDefinitions.ErrorCode.CreatorSketckCurveAggregation, Resources.ErrorMessages.ErrorCreatorUnknown},
                {ErrorDefinitions.ErrorCode.CreatorFamilyParameterBySketching, Resources.ErrorMessages.ErrorCreatorUnknown},
                {ErrorDefinitions.ErrorCode.CreatorFamilyParameterByModelGeometry, Resources.ErrorMessages.ErrorCreatorUnknown},
                {ErrorDefinitions.ErrorCode.CreatorParameterShared, Resources.ErrorMessages.ErrorCreatorUnknown},
                {ErrorDefinitions.ErrorCode.CreatorSolid, Resources.ErrorMessages.ErrorCreatorUnknown},
                {ErrorDefinitions.ErrorCode.CreatorProperty, Resources.ErrorMessages.ErrorCreatorUnknown},
                {ErrorDefinitions.ErrorCode.CreatorPropertyAggregation, Resources.ErrorMessages.ErrorCreatorUnknown},
                {ErrorDefinitions.ErrorCode.CreatorPropertyValue, Resources.ErrorMessages.ErrorCreatorUnknown},
                // Combine node error code
                {ErrorDefinitions.ErrorCode.CreatorConnector, Resources.ErrorMessages.ErrorCreateConnector},
                {ErrorDefinitions.ErrorCode.CreatorConnectorAttachment, Resources.ErrorMessages.ErrorCreateConnectorAttachmentMissing},
                {ErrorDefinitions.ErrorCode.CreatorConnectorLink, Resources.ErrorMessages.ErrorCreateConnectorLink},
                {ErrorDefinitions.ErrorCode.CreatorConnectorLinkConnectorFail, Resources.ErrorMessages.ErrorCreateConnectorLinkConnectorFail},
                {ErrorDefinitions.ErrorCode.CreatorElement, Resources.ErrorMessages.ErrorCreateObjectCreatingNotFinished},
                {ErrorDefinitions.ErrorCode.ExportSurfaceGeometries, Resources.ErrorMessages.ErrorNotSupportedSurface},
                {ErrorDefinitions.ErrorCode.ExportParameterUnit, Resources.ErrorMessages.WarningCreateParameterUnsupportedUnit},
                {ErrorDefinitions.ErrorCode.ExportParameterFormula, Resources.ErrorMessages.WarningCreateParameterUnsupportedFormula }
            };
        }
        #endregion

        #region Interface Methods

        /// <summary>
        /// Requires a current node, so StartLog must have run and the tree must not have been fully
        /// unwound by EndLog; otherwise _currentNode is null and the loop below throws.
        /// </summary>
        public void ReportError(ErrorDefinitions.ErrorCode errorCode, string additionalInformation)
        {
            // Check duplication
            foreach (var item in this._currentNode.ErrorItems)
            {
                // A code already on the current node is ignored, even with different additional
                // information, so only the first report of each code per node is kept. The check
                // looks at this node alone, so the same code can still appear on a sibling or a
                // parent.
                if (item.ErrorCode == errorCode)
                {
                    return;
                }
            }

            // Add the error code list of current node
            ErrorItem errItem = new ErrorItem()
            {
                ErrorCode = errorCode,
                AdditionalInformation = additionalInformation
            };
            // AddErrorItem also raises the node's Status to the code's status when that ranks
            // higher.
            this._currentNode.AddErrorItem(errItem);

            // If the error code status is fatal, add to the parent node
            if (ErrorDefinitions.GetStatus(errorCode) == ErrorDefinitions.Status.Fatal)
            {
                // Fatal items are copied to every ancestor up to the root, so a fatal failure deep
                // in the tree marks each enclosing node fatal too. For example, a fatal code
                // reported three levels below the root adds one item each to the current node, its
                // parent, its grandparent and the root. These ancestor copies skip the duplicate
                // check above.
                for (TreeNode parentNode = this._currentNode.Parent; parentNode != null; parentNode = parentNode.Parent)
                {
                    parentNode.AddErrorItem(errItem);
                }
            }
        }

        public void StartLog(string name)
        {
            // Passing null makes the two-argument overload build a plain node with no display
            // name.
            this.StartLog(name, null);
        }

        public void StartLog(string name, dynamic extractingObject)
        {
            TreeNode newNode = null;
            // A null object gets a plain TreeNode with no display name.
            if (null == extractingObject)
            {
                newNode = this.CreateTreeNode(name);
            }
            else
            {
                // Because extractingObject is dynamic, the CreateTreeNode overload is chosen at
                // run time from the argument's type. That lets features, parameters, connectors,
                // links and properties each get their own node subclass, while other objects fall
                // to the overload that reads DisplayName or Name. A dynamic call returns dynamic,
                // hence the cast.
                newNode = (TreeNode)this.CreateTreeNode(name, extractingObject);
            }
            // The first node ever started becomes the root and stays the root; later nodes never
            // replace it.
            if (null == this._root)
            {
                this._root = newNode;
            }
            // With no current node the new node becomes current without a parent; otherwise it is
            // linked as a child and becomes current, so nesting follows the StartLog/EndLog
            // bracketing.
            if (null == this._currentNode)
            {
                this._currentNode = newNode;
            }
            else
            {
                // AddChild ignores a node that is already a child. This matters when the
                // ReferenceFeature overload hands back a node it created earlier: starting it
                // again under the same parent makes it current without duplicating it in Children.
                this._currentNode.AddChild(newNode);
                this._currentNode = newNode; // Move to new child node.
            }
        }

        public void EndLog(uint elementId)
        {
            // A node that ends with a status ranked below Normal is lifted to Normal; statuses
            // above Normal, set by error items, are kept.
            if (this._currentNode.Status < ErrorDefinitions.Status.Normal)
            {
                this._currentNode.Status = ErrorDefinitions.Status.Normal;
            }
            this._currentNode.ElementId = elementId;

            // Only a real id is filed. Dictionary.Add throws on an id already present, so each
            // valid element id may be ended only once per log. This map is how
            // CombineCreatorErrors, ReportObjectsCreatingErrors and FilterExportedParameters find
            // the node later.
            if (elementId != Component.Element.InvalidId)
            {
                this._mapIdToTreeNode.Add(elementId, this._currentNode);
            }

            // Pops back to the parent. Ending the root leaves _currentNode null, after which
            // ReportError and EndLog have no node to work on.
            this._currentNode = this._currentNode.Parent; // Move back to father.
        }

        public void EndLog()
        {
            // Ends the node without filing it by id, so no later id-based lookup can reach it.
            this.EndLog(Component.Element.InvalidId);
        }
        /// <summary>
        /// Monitor objects in the collection if creating is complete.
        /// </summary>
        public void MonitorObjectsCreatingStatus(IEnumerable<uint> objectsToMonitor)
        {
            // Ids are only collected here; they are checked against the finished list when
            // CombineCreatorErrors runs ReportObjectsCreatingErrors.
            foreach (uint objId in objectsToMonitor)
            {
                this._objectsCreatingToMonitor.Add(objId);
            }
        }

        /// <summary>
        /// Record objects finished creating received from Revit.
        /// </summary>
        public void ReportObjectsFinishedCreating(IList<uint> objectsFinishedCreating)
        {
            // Replaces, rather than extends, any list recorded earlier; CombineCreatorErrors may
            // replace it again if given a non-null list.
            this._objectsFinishedCreating = objectsFinishedCreating;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Create TreeNode without additional information.
        /// </summary>
        private TreeNode CreateTreeNode(string name)
        {
            // Plain node with no display name, so WriteSpecificAttributes omits the Name
            // attribute.
            return new TreeNode(name);
        }

        /// <summary>
        /// Create TreeNode with object's name.
        /// </summary>
        private TreeNode CreateTreeNode(string name, dynamic invObject)
        {
            // Fallback for objects that no typed overload matches. DisplayName is tried first and
            // Name second. If the object has neither, the runtime binder throws, the exception is
            // swallowed and the name stays empty, which again leaves out the Name attribute.
            string displayName = string.Empty;
            if (null != invObject)
            {
                try
                {
                    displayName = invObject.DisplayName;
                }
                catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException)
                {
                    try
                    {
                        displayName = invObject.Name;
                    }
                    catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException) { }
                }
            }

            return new TreeNode(name)
            {
                DisplayName = displayName
            };
        }

        /// <summary>
        /// Used for a feature-collection node: the node itself carries no name, but creating it
        /// prepares the name map that later ReferenceFeature nodes rely on.
        /// </summary>
        private TreeNode CreateTreeNode(string name, global::Inventor.PartFeatures invPartFeatures)
        {
            TreeNode node = new TreeNode(name);
            node.DisplayName = string.Empty;

            // Prepare the map between derived name and real inventor display name.
            if (invPartFeatures.Count > 0)
            {
                // Inventor collections are indexed from 1, so this is the first feature; its
                // parent definition gives access to the part's derived assembly components.
                global::Inventor.PartFeature firstEditableFeature = invPartFeatures[1];
                global::Inventor.PartComponentDefinition partCompDef = firstEditableFeature.Parent as global::Inventor.PartComponentDefinition;
                // A parent that is not a PartComponentDefinition yields null from the as cast, and
                // ProvideCombineObjectsMap then returns without doing anything.
                this.ProvideCombineObjectsMap(partCompDef);
            }

            return node;
        }

        /// <summary>
        /// Reference features are grouped into one node per combine component. Other features get
        /// one node each, with a Type code that FeatureTreeNode.WriteSpecificMessage uses to pick
        /// tips.
        /// </summary>
        private TreeNode CreateTreeNode(string name, global::Inventor.PartFeature invPartFeature)
        {
            // Customized combine node.
            if (invPartFeature is global::Inventor.ReferenceFeature)
            {
                global::Inventor.ReferenceFeature referenceFeature = invPartFeature as global::Inventor.ReferenceFeature;

                string realDisplayName; // Get actual display name from inventor.
                // The map filled by ProvideCombineObjectsMap turns a reference feature's name into
                // the name of the derived component that holds it. Without an entry, the
                // referenced component's name is used, or the feature's own name if there is no
                // referenced component.
                if (!this._mapDisplayNameToCombineObjectName.TryGetValue(referenceFeature.Name, out realDisplayName))
                {
                    if (null != referenceFeature.ReferenceComponent) // Refer to a part or assembly file.
                    {
                        realDisplayName = referenceFeature.ReferenceComponent.Name;
                    }
                    else
                    {
                        realDisplayName = referenceFeature.Name;
                    }
                }

                TreeNode combineTreeNode = null;
                // Reference features that resolve to the same display name share a single node, so
                // their errors collect in one place. For example, two features both mapped to
                // component C both return the node created for the first one.
                if (this._mapDisplayNameToCombineObjectNode.TryGetValue(realDisplayName, out combineTreeNode))
                {
                    return combineTreeNode;
                }

                FeatureTreeNode featureNode = new FeatureTreeNode(name);
                featureNode.DisplayName = realDisplayName;
                // Type 0 falls to the default branch in WriteSpecificMessage, which emits the
                // generic unsupported-type tip.
                featureNode.Type = 0; // Not enough information.
                this._mapDisplayNameToCombineObjectNode.Add(realDisplayName, featureNode);
                return featureNode;
            }

            // Other feature
            FeatureTreeNode node = new FeatureTreeNode(name);
            node.DisplayName = invPartFeature.Name;
            // Type codes 1, 2 and 3 match the extrusion, revolution and sweep cases in
            // FeatureTreeNode.WriteSpecificMessage; any other feature type gets 0.
            switch (invPartFeature.Type)
            {
                case global::Inventor.ObjectTypeEnum.kExtrudeFeatureObject:
                    node.Type = 1;
                    break;
                case global::Inventor.ObjectTypeEnum.kRevolveFeatureObject:
                    node.Type = 2;
                    break;
                case global::Inventor.ObjectTypeEnum.kSweepFeatureObject:
                    node.Type = 3;
                    break;
                default:
                    node.Type = 0;
                    break;
            }
            return node;
        }

        /// <summary>
        /// Adds entries to the name map on each call. The indexer assignment overwrites an existing
        /// key instead of throwing, so a feature name seen twice keeps the last component's name.
        /// </summary>
        private void ProvideCombineObjectsMap(global::Inventor.PartComponentDefinition partCompDef)
        {
            if (null == partCompDef)
            {
                return;
            }

            global::Inventor.DerivedAssemblyComponents derAssComps = partCompDef.ReferenceComponents.DerivedAssemblyComponents;
            // Enumerate the derive assemble components (all combine features)
            foreach (global::Inventor.DerivedAssemblyComponent derAssComp in derAssComps)
            {
                string compName = derAssComp.Name; // Actually display name

                global::Inventor.ReferenceFeatures refeFeatures = derAssComp.ReferenceFeatures;
                if (null != refeFeatures)
                {
                    // Inside the combine feature = combine feature name + node name.
                    foreach (global::Inventor.ReferenceFeature refeFeature in refeFeatures)
                    {
                        // Keyed by each reference feature's name and valued by its containing
                        // component's name; this is the lookup used in the ReferenceFeature branch
                        // of CreateTreeNode.
                        this._mapDisplayNameToCombineObjectName[refeFeature.Name] = compName;
                    }
                }
            }
        }

        /// <summary>
        /// Parameters read from Inventor are marked non-auxiliary and keep the Inventor expression
        /// text for the Expression attribute.
        /// </summary>
        private TreeNode CreateTreeNode(string name, global::Inventor.Parameter invParameter)
        {
            // The null returns in these typed overloads are not reached from StartLog, which calls
            // them only with a non-null object.
            if (null == invParameter)
            {
                return null;
            }

            return new ParameterTreeNode(name)
            {
                DisplayName = invParameter.Name,
                IsAuxiliary = false,
                InventorExpression = invParameter.Expression
            };
        }

        /// <summary>
        /// Auxiliary parameters come from the translator's own Component.Parameter type and are
        /// marked IsAuxiliary; otherwise they are written the same way as Inventor parameters.
        /// </summary>
        private TreeNode CreateTreeNode(string name, Component.Parameter auxiliaryParameter)
        {
            if (null == auxiliaryParameter)
            {
                return null;
            }

            return new ParameterTreeNode(name)
            {
                DisplayName = auxiliaryParameter.Name,
                IsAuxiliary = true,
                InventorExpression = auxiliaryParameter.Expression
            };
        }

        private TreeNode CreateTreeNode(string name, global::Inventor.BIMConnector invBIMConnector)
        {
            if (null == invBIMConnector)
            {
                return null;
            }

            ConnectorTreeNode node = new ConnectorTreeNode(name);
            node.DisplayName = invBIMConnector.Name;
            // Connector Type codes 1 to 5 follow the listed definition kinds; an unlisted kind
            // leaves Type at its int default of 0.
            switch (invBIMConnector.DefinitionType)
            {
                case global::Inventor.BIMConnectorDefinitionTypeEnum.kBIMReferenceDefinition:
                    node.Type = 1;
                    break;
                case global::Inventor.BIMConnectorDefinitionTypeEnum.kBIMSketchedDefinition:
                    node.Type = 2;
                    break;
                case global::Inventor.BIMConnectorDefinitionTypeEnum.kBIMDerivedDefinition:
                    node.Type = 3;
                    break;
                case global::Inventor.BIMConnectorDefinitionTypeEnum.kBIMExtractedDefinition:
                    node.Type = 4;
                    break;
                case global::Inventor.BIMConnectorDefinitionTypeEnum.kBIMSurfaceDefinition:
                    node.Type = 5;
                    break;
                default:
                    break;
            }
            return node;
        }

        private TreeNode CreateTreeNode(string name, global::Inventor.BIMConnectorLink invBIMConnectorLink)
        {
            if (null == invBIMConnectorLink)
            {
                return null;
            }

            ConnectorLinkTreeNode node = new ConnectorLinkTreeNode(name);
            node.DisplayName = invBIMConnectorLink.Name;

            // Starts true and is ANDed with the Suppressed flag of each connector that exists. For
            // example, connector one suppressed and connector two not gives false, so the link is
            // exported. A link whose connectors are both null stays true and is left out of the
            // XML by NeedExportToXml.
            node.AreBothConnectorsSuppressed = true; // Prepare to set if it's true.
            global::Inventor.BIMConnector invConnectorOne = invBIMConnectorLink.ConnectorOne;
            if (null != invConnectorOne)
            {
                // A missing connector leaves its name null, which formats as empty text in the
                // link's Name attribute.
                node.ConnectorName1 = invConnectorOne.Name;
                node.AreBothConnectorsSuppressed = node.AreBothConnectorsSuppressed && invConnectorOne.Suppressed;
            }
            global::Inventor.BIMConnector invConnectorTwo = invBIMConnectorLink.ConnectorTwo;
            if (null != invConnectorTwo)
            {
                node.ConnectorName2 = invConnectorTwo.Name;
                node.AreBothConnectorsSuppressed = node.AreBothConnectorsSuppressed && invConnectorTwo.Suppressed;
            }

            return node;
        }

        private TreeNode CreateTreeNode(string name, global::Inventor.BIMComponentProperty invBIMCompProp)
        {
            if (null == invBIMCompProp)
            {
                return null;
            }

            // BIM component properties keep their value string as given.
            return new PropertyTreeNode(name)
            {
                DisplayName = invBIMCompProp.Name,
                InventorValue = invBIMCompProp.Value
            };
        }

        private TreeNode CreateTreeNode(string name, global::Inventor.Property invProp)
        {
            if (null == invProp)
            {
                return null;
            }

            // Values of other properties are stored as their ToString text for the Value
            // attribute.
            return new PropertyTreeNode(name)
            {
                DisplayName = invProp.DisplayName,
                InventorValue = invProp.Value.ToString()
            };
        }
        #endregion

        #region IExtractorLogWriter

        /// <summary>
        /// Combine error information from creator.
        /// </summary>
        public void CombineCreatorErrors(IEnumerable<ErrorDefinitions.CreatorError> errors, IList<uint> objectsFinishedCreating)
        {
            // For all errors.
            foreach (ErrorDefinitions.CreatorError error in errors)
            {
                // Errors whose element id was never filed by EndLog have no node and are dropped.
                TreeNode nodeOwner;
                if (!this._mapIdToTreeNode.TryGetValue(error.ElementId, out nodeOwner))
                {
                    continue;
                }
                ErrorItem errItem = new ErrorItem()
                {
                    ErrorCode = error.ErrCode,
                    AdditionalInformation = error.AdditionalInfomation
                };
                // Unlike ReportError, these items skip the duplicate check and are not copied to
                // ancestor nodes; only the owner's Status is raised.
                nodeOwner.AddErrorItem(errItem);
            }

            // A null list keeps whatever ReportObjectsFinishedCreating recorded earlier.
            if (null != objectsFinishedCreating)
            {
                this._objectsFinishedCreating = objectsFinishedCreating;
            }

            // Complete report after creator is finished.
            this.ReportObjectsCreatingErrors();
        }

        /// <summary>
        /// Report objects not created, set error code CreatorElement
        /// </summary>
        private void ReportObjectsCreatingErrors()
        {
            // Each monitored id that is missing from the finished list but has a filed node gets a
            // CreatorElement item, and unfiled ids are skipped. For example, with monitored {5,
            // 7}, finished {5} and both filed, only node 7 is marked.
            foreach (uint objectId in this._objectsCreatingToMonitor)
            {
                TreeNode node;
                // Contains on an IList is a linear scan, so this check costs the monitored count
                // times the finished count.
                if (!this._objectsFinishedCreating.Contains(objectId) &&
                    this._mapIdToTreeNode.TryGetValue(objectId, out node))
                {
                    ErrorItem errItem = new ErrorItem()
                    {
                        ErrorCode = ErrorDefinitions.ErrorCode.CreatorElement,
                        AdditionalInformation = "Object creating is not processed due to Revit Server crash."
                    };
                    node.AddErrorItem(errItem);
                }
            }
        }

        /// <summary>
        /// False until the first StartLog: a log that never started has nothing to export.
        /// </summary>
        public bool IsStarted => null != this._root;

        /// <summary>
        /// Expects a started log, since the recursive overload dereferences the root; check
        /// IsStarted first.
        /// </summary>
        public bool HasErrorOrWarning()
        {
            return this.HasErrorOrWarning(this._root);
        }

        /// <summary>
        /// Depth-first search that stops at the first node whose Status ranks above Normal, so the
        /// whole tree is visited only when no such node exists.
        /// </summary>
        private bool HasErrorOrWarning(TreeNode node)
        {
            // True if current node has a status worse than Normal.
            if (node.Status > ErrorDefinitions.Status.Normal)
            {
                return true;
            }

            // True if any of it's children has status == true.
            foreach (TreeNode childNode in node.Children)
            {
                if (this.HasErrorOrWarning(childNode))
                {
                    return true;
                }
            }

            // False
            return false;
        }

        public void FilterExportedParameters(Component.ParameterManager parameterMgr)
        {
            foreach (Component.Parameter parameter in parameterMgr.Parameters)
            {
                if (parameter.NeedExportToRevit)
                {
                    TreeNode nodeOwner;
                    // An id that was never filed leaves nodeOwner null, and a node of another type
                    // fails the as cast; either way the parameter is skipped.
                    this._mapIdToTreeNode.TryGetValue(parameter.Id, out nodeOwner);

                    ParameterTreeNode node = nodeOwner as ParameterTreeNode;
                    if (null != node)
                    {
                        node.IsExportToRevit = true;
                    }
                }
            }
        }

        public string ExportLogData(LogContext context, List<string> warnings)
        {
            StringBuilder sb = new StringBuilder();
            // The XmlWriter writes into the StringBuilder and must be disposed, which flushes it,
            // before the builder's text is read.
            using (XmlWriter xmlWriter = XmlWriter.Create(sb))
            {
                // Root node
                xmlWriter.WriteStartElement("LogData");

                // Context log information
                if (null != context)
                {
                    context.WriteToXml(xmlWriter);
                }

                // Warnings from shared parameters
                if (null != warnings && warnings.Count > 0)
                {
                    int countWarnings = 0;
                    foreach (string warningMsg in warnings)
                    {
                        // Export warning message to xml
                        var warning = new ErrorItem()
                        {
                            ErrorCode = ErrorDefinitions.ErrorCode.CreatorParameterShared,
                            AdditionalInformation = warningMsg
                        };
                        // Requires a root; warnings are attached to it, not to any nested node.
                        _root.AddErrorItem(warning);
                        // The counter is incremented after each warning is added, so the loop
                        // stops after the eleventh: at most eleven items reach the root, and any
                        // further warnings are dropped.
                        if (++countWarnings > 10)
                        {
                            // Limit the number of warnings written to log information.
                            break;
                        }
                    }
                    // Set root node status to fatal to notify front end that don't init an Revit ui file.
                    this._root.Status = ErrorDefinitions.Status.Fatal;
                }

                // TreeNode element
                ExportNodeInformation(xmlWriter, this._root);

                // End of root node
                xmlWriter.WriteEndElement();
            }

            // Read only after the using block has closed the writer, so all buffered output is
            // included.
            return sb.ToString();
        }

        private void ExportNodeInformation(XmlWriter writer, TreeNode node)
        {
            // A node that declines export is skipped together with all of its children, since the
            // recursion below is never reached.
            if (!node.NeedExportToXml())
            {
                // Do not export current node
                return;
            }

            // NodeName becomes the element name, so the name given to StartLog must be a valid XML
            // element name.
            writer.WriteStartElement(node.NodeName);

            // Attributes
            node.WriteSpecificAttributes(writer);

            // Messages
            writer.WriteStartElement("Messages");
            foreach (var item in node.ErrorItems)
            {
                // Message
                writer.WriteStartElement("Message");

                ErrorDefinitions.ErrorCode errorCode = item.ErrorCode;
                // Type is the status of each code, so one node's messages can carry different
                // statuses while the node's own Status attribute shows the highest.
                writer.WriteAttributeString("Type", ErrorDefinitions.GetStatus(errorCode).ToString());

                // The code's message where the map has one; any other code shows its reporter's text.
                writer.WriteStartElement("DisplayText");
                writer.WriteCData(this._mapErrorCodeToMessage.ContainsKey(errorCode) ? this.TranslateErrorCodeToMessage(errorCode) : item.AdditionalInformation);
                writer.WriteEndElement(); // </DisplayText>


                writer.WriteStartElement("DebugComments");
                // DebugComments always carries the reporter's text, whether or not a mapped
                // message was shown as DisplayText.
                writer.WriteCData(item.AdditionalInformation);
                writer.WriteEndElement();

                writer.WriteEndElement(); // </Message>
            }

            // Specific information
            node.WriteSpecificMessage(writer);

            // </ Messages>
            writer.WriteEndElement();

            // Objects between 
            foreach (TreeNode child in node.Children)
            {
                // Children are written inside the node's element after its Messages, so the XML
                // nesting mirrors the StartLog nesting.
                this.ExportNodeInformation(writer, child);
            }

            writer.WriteEndElement();
        }

        private string TranslateErrorCodeToMessage(ErrorDefinitions.ErrorCode errorCode)
        {
            string message = string.Empty;
            this._mapErrorCodeToMessage.TryGetValue(errorCode, out message);

            // Reached from ExportNodeInformation only for codes in the map, so this fallback
            // applies when a mapped resource string is null or empty. The text then names the
            // code, e.g. "ErrorCode: CreatorLost, message translation missing!".
            if (string.IsNullOrEmpty(message))
            {
                message = string.Format("ErrorCode: {0}, message translation missing!",
                    errorCode.ToString());
            }
            return message;
        }
        #endregion

        #region Inner Classes

        /// <summary>
        /// One log entry: element name, optional display name, element id, highest status so far,
        /// error items and children. Subclasses add attributes and messages, or decline export, by
        /// overriding the three virtual methods at the end.
        /// </summary>
        private class TreeNode
        {
            public TreeNode(string name)
            {
                this.NodeName = name;
            }
            public string NodeName { get; private set; }
            public string DisplayName { get; set; }
            /// <summary>
            /// Holds the id passed to EndLog, or the invalid id when none was given.
            /// </summary>
            public UInt32 ElementId { get; set; }
            public ErrorDefinitions.Status Status { get; set; }

            public IEnumerable<ErrorItem> ErrorItems
            {
                get
                {
                    return this._errorItems;
                }
            }
            public void AddErrorItem(ErrorItem item)
            {
                // Add to current node
                this._errorItems.Add(item);
                // Update my status
                ErrorDefinitions.Status itemStatus = ErrorDefinitions.GetStatus(item.ErrorCode);
                // Status only rises. An item ranked lower leaves it unchanged, so Status ends as
                // the highest of all item statuses and whatever value it started with.
                if (itemStatus > this.Status)
                {
                    this.Status = itemStatus;
                }
            }

            private List<ErrorItem> _errorItems = new List<ErrorItem>();

            public TreeNode Parent
            {
                get
                {
                    return this._parent;
                }
                // Only AddChild sets the parent, which keeps Parent and Children consistent with
                // each other.
                private set
                {
                    this._parent = value;
                }
            }

            public IEnumerable<TreeNode> Children
            {
                get
                {
                    return this._children;
                }
            }
            public void AddChild(TreeNode childNode)
            {
                // A node is added at most once; TreeNode does not override Equals, so this is a
                // reference comparison.
                if (!this._children.Contains(childNode))
                {
                    childNode.Parent = this; // Set child's parent
                    this._children.Add(childNode); // Add to my children
                }
            }

            private TreeNode _parent;
            private List<TreeNode> _children = new List<TreeNode>();

            public virtual void WriteSpecificAttributes(XmlWriter writer)
            {
                string displayName = this.DisplayName;
                // Name is written only when a display name was found; Status is always written.
                if (!string.IsNullOrEmpty(displayName))
                {
                    writer.WriteAttributeString("Name", displayName);
                }

                writer.WriteAttributeString("Status", this.Status.ToString());
            }
            public virtual void WriteSpecificMessage(XmlWriter writer)
            {
            }

            public virtual bool NeedExportToXml()
            {
                // Base nodes are always exported; ConnectorLinkTreeNode overrides this to hide
                // links whose connectors are both suppressed.
                return true;
            }
        }

        private class ParameterTreeNode : TreeNode
        {
            public bool IsExportToRevit { get; set; }
            public bool IsAuxiliary { get; set; }
            public string InventorExpression { get; set; }
            public ParameterTreeNode(string name)
                : base(name)
            {
                // Stays false unless FilterExportedParameters finds this node's id among the
                // parameters marked for export.
                this.IsExportToRevit = false;
            }

            // Write whether it's exported to revit and whether is a auxiliary parameter.
            public override void WriteSpecificAttributes(XmlWriter writer)
            {
                base.WriteSpecificAttributes(writer);

                // Booleans are written as "1" or "0".
                writer.WriteAttributeString("IsExportToRevit", this.IsExportToRevit ? "1" : "0");
                writer.WriteAttributeString("IsAuxiliary", this.IsAuxiliary ? "1" : "0");

                writer.WriteAttributeString("Expression", this.InventorExpression);

            }
        }

        private class FeatureTreeNode : TreeNode
        {
            public FeatureTreeNode(string name)
                : base(name)
            {
            }

            /// <summary>
            /// 0 means only the generic tip; 1, 2 and 3 are set by the PartFeature overload of
            /// CreateTreeNode.
            /// </summary>
            public int Type { get; set; }

            public override void WriteSpecificAttributes(XmlWriter writer)
            {
                base.WriteSpecificAttributes(writer);

                writer.WriteAttributeString("Type", this.Type.ToString());
            }

            public override void WriteSpecificMessage(XmlWriter writer)
            {
                base.WriteSpecificMessage(writer);

                // Tips are only added for nodes named UnsupportedFeature; other feature nodes
                // write no extra messages.
                if (this.NodeName != "UnsupportedFeature")
                {
                    return;
                }

                List<string> tips = new List<string>();
                // Tip sets per Type: extrusion and revolution get four each, sweep gets seven, and
                // any other value gets the single unsupported-type tip.
                switch (this.Type)
                {
                    case 1: // Extrusion
                        tips.Add(Resources.ErrorMessages.TipExtrusionExtentType);
                        tips.Add(Resources.ErrorMessages.TipFeatureOperation);
                        tips.Add(Resources.ErrorMessages.TipFeatureTaperAngle);
                        tips.Add(Resources.ErrorMessages.TipFeatureSketchProfile);
                        break;
                    case 2: // Revolution
                        tips.Add(Resources.ErrorMessages.TipRevolutionExtentType);
                        tips.Add(Resources.ErrorMessages.TipFeatureOperation);
                        tips.Add(Resources.ErrorMessages.TipRevolutionAxisBetweenProfile);
                        tips.Add(Resources.ErrorMessages.TipFeatureSketchProfile);
                        break;
                    case 3: // Sweep
                        tips.Add(Resources.ErrorMessages.TipSweepType);
                        tips.Add(Resources.ErrorMessages.TipSweepOrientation);
                        tips.Add(Resources.ErrorMessages.TipFeatureTaperAngle);
                        tips.Add(Resources.ErrorMessages.TipFeatureOperation);
                        tips.Add(Resources.ErrorMessages.TipFeatureSketchProfile);
                        tips.Add(Resources.ErrorMessages.TipSweepPath);
                        tips.Add(Resources.ErrorMessages.TipSweepSketchProfilePlane);
                        break;
                    default: // Other feature
                        tips.Add(Resources.ErrorMessages.TipFeatureTypeUnsupported);
                        break;
                }

                foreach (string tip in tips)
                {
                    // Tip messages use the literal Type "Tip" instead of a status and have
                    // DisplayText but no DebugComments. They land inside the Messages element
                    // because ExportNodeInformation calls this method before closing it.
                    writer.WriteStartElement("Message");
                    writer.WriteAttributeString("Type", "Tip");
                    writer.WriteStartElement("DisplayText");
                    writer.WriteCData(tip);
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
            }
        }

        private class ConnectorTreeNode : TreeNode
        {
            public ConnectorTreeNode(string name)
                : base(name)
            {
            }

            /// <summary>
            /// 0 for definition kinds not matched in the BIMConnector overload, 1 to 5 otherwise.
            /// </summary>
            public int Type { get; set; }

            public override void WriteSpecificAttributes(XmlWriter writer)
            {
                base.WriteSpecificAttributes(writer);

                writer.WriteAttributeString("Type", this.Type.ToString());
            }
        }

        private class ConnectorLinkTreeNode : TreeNode
        {
            public ConnectorLinkTreeNode(string name)
                : base(name)
            {
            }

            public string ConnectorName1 { get; set; }
            public string ConnectorName2 { get; set; }
            public bool AreBothConnectorsSuppressed { get; set; }

            public override void WriteSpecificAttributes(XmlWriter writer)
            {
                // Overrides the base attributes without calling them, so that Name can include
                // both connector names. For example, DisplayName "L1" with connectors "A" and "B"
                // gives Name "L1(A, B)". Without a display name no Name is written, as in the base
                // class.
                string displayName = this.DisplayName;
                if (!string.IsNullOrEmpty(displayName))
                {
                    displayName = string.Format("{0}({1}, {2})", this.DisplayName, this.ConnectorName1, this.ConnectorName2);
                    writer.WriteAttributeString("Name", displayName);
                }

                writer.WriteAttributeString("Status", this.Status.ToString());
            }

            public override bool NeedExportToXml()
            {
                // A link is exported unless both connectors were found suppressed; see the
                // BIMConnectorLink overload for how the flag is built.
                return !this.AreBothConnectorsSuppressed;
            }
        }

        private class PropertyTreeNode : TreeNode
        {
            public PropertyTreeNode(string name)
                : base(name)
            {
            }

            public string InventorValue { get; set; }

            public override void WriteSpecificAttributes(XmlWriter writer)
            {
                base.WriteSpecificAttributes(writer);

                // Written after the base Name and Status attributes.
                writer.WriteAttributeString("Value", this.InventorValue);
            }
        }
        #endregion

        #region Members

        /// <summary>
        /// Set by the first StartLog and never replaced; ExportLogData, HasErrorOrWarning and
        /// IsStarted all start from it.
        /// </summary>
        private TreeNode _root;
        /// <summary>
        /// The node that ReportError and EndLog act on; StartLog moves it down to a new child and
        /// EndLog moves it back up to the parent.
        /// </summary>
        private TreeNode _currentNode;

        
        /// <summary>
        /// Because this is a struct, an item added to several nodes, as with fatal codes in
        /// ReportError, is stored as a separate copy in each node's list.
        /// </summary>
        private struct ErrorItem
        {
            public ErrorDefinitions.ErrorCode ErrorCode;
            public string AdditionalInformation;
        }

        private readonly Dictionary<ErrorDefinitions.ErrorCode, string> _mapErrorCodeToMessage;

        /// <summary>
        /// Filled by EndLog with valid ids only.
        /// </summary>
        private Dictionary<uint, TreeNode> _mapIdToTreeNode = new Dictionary<uint, TreeNode>();

        /// <summary>
        /// Ids registered by MonitorObjectsCreatingStatus; they accumulate and are never cleared.
        /// </summary>
        private IList<uint> _objectsCreatingToMonitor = new List<uint>();
        /// <summary>
        /// Starts empty, so if no finished list is ever given, every monitored and filed id is
        /// reported as not created.
        /// </summary>
        private IList<uint> _objectsFinishedCreating = new List<uint>();

        // Map of display name to component file name. Generate when we start extracting combine extrusion.
        private Dictionary<string, string> _mapDisplayNameToCombineObjectName = new Dictionary<string, string>();
        /// <summary>
        /// One node per resolved display name, so repeated reference features reuse the same node.
        /// </summary>
        private Dictionary<string, TreeNode> _mapDisplayNameToCombineObjectNode = new Dictionary<string, TreeNode>();

        #endregion 
    }
}
