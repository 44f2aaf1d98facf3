/*
 * Builds a referenced connector location from an Inventor connector definition. The direction goes
 * through the vector extractor, and the definition's selected geometry is scanned for a planar
 * face and an edge on it. The face goes through the planar face extractor. A found edge goes
 * through a curve extractor chosen by its geometry type; otherwise the first edge of the face's
 * first outer loop generation is used. Failures from COM and the helper extractors are rethrown as
 * ConnectorDefinitionBaseExtractorException with a code per cause.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Inventor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    class ReferencedConnectorLocationExtractor : IConnectorLocationExtractor
    {
        public ReferencedConnectorLocationExtractor(IVectorExtractor vectorExtractor, IPlanarFaceExtractor planarFaceExtractor, 
            ICurveExtractorFactory curveExtractorFactory)
        {
            _vectorExtractor = vectorExtractor;
            _planarFaceExtractor = planarFaceExtractor;
            _curveExtractorFactory = curveExtractorFactory;
        }

        public Component.BIMConnector.BIMConnectorLocation Extract(BIMConnectorDefinition invBIMConnectorDefinition)
        {
            // Filled step by step; if the scan finds no face, FaceLocation stays null and the
            // check after the catch clauses throws.
            Component.BIMConnector.ReferencedConnectorLocation connectorLocation = new Component.BIMConnector.ReferencedConnectorLocation();
            try
            {
                //extract direction
                connectorLocation.Direction = _vectorExtractor.Extract(invBIMConnectorDefinition.Direction);

                //extract geometry
                global::Inventor.Face planarFace = null;
                Edge edgeOnPlanarFace = null;
                // An edge returned without a face is ignored, because the edge branch runs only
                // inside the face branch.
                GetConnectorLocation(invBIMConnectorDefinition.Geometry, out planarFace, out edgeOnPlanarFace);
                if (null != planarFace)
                {
                    connectorLocation.FaceLocation = _planarFaceExtractor.Extract(planarFace);

                    if (null != edgeOnPlanarFace)
                    {
                        //selected geometry is an edge
                        ICurveExtractor curveExtractor = _curveExtractorFactory.GetCurveExtractor(edgeOnPlanarFace.GeometryType);
                        // The curve extractor comes from the factory by the edge's geometry type
                        // and is handed the edge's geometry object.
                        connectorLocation.EdgeOnLoopLocation = curveExtractor.Extract(edgeOnPlanarFace.Geometry);
                    }
                    else
                    {
                        //no geometry is selected, first edge of outer loop is used as geometry
                        Geometry firstEdge = connectorLocation.FaceLocation.OuterLoopGenerations.First().Edges.First();
                        // First throws InvalidOperationException if there is no outer loop
                        // generation or that generation has no edges, and no catch clause below
                        // handles that type. The stored value is what Clone returns, not the
                        // loop's own edge object.
                        connectorLocation.EdgeOnLoopLocation = firstEdge.Clone() as Geometry;
                    }
                }
            }
            catch(COMException ex)
            {
                throw new ConnectorDefinitionBaseExtractorException("Inventor API failed to read common connector definition data.", 
                    ex, ErrorCode.ConnectorDefinitionBaseExtractor_DefaultErrorCode);
            }
            catch(ConnectorItemExtractorException ex)
            {
                // Keeps the item extractor's own error code instead of the default.
                throw new ConnectorDefinitionBaseExtractorException("Failed to extract connector enumerator values.", ex, ex.ErrorCode);
            }
            catch (VectorExtractorException ex)
            {
                throw new ConnectorDefinitionBaseExtractorException("Failed to extract direction of connector definition.", 
                    ex, ErrorCode.ConnectorDefinitionBaseExtractor_DefaultErrorCode);
            }
            catch (PlanarFaceExtractorException ex)
            {
                // Planar face failures get the location-failed code, the same code used when no
                // face is found.
                throw new ConnectorDefinitionBaseExtractorException("Failed to extract geometry of connector definition.", 
                    ex, ErrorCode.ConnectorDefinitionBaseExtractor_LocationExtractorFailed);
            }
            catch (ApplicationException ex)
            {
                // Catches any ApplicationException not matched by the clauses above and maps it to
                // the default code.
                throw new ConnectorDefinitionBaseExtractorException("Failed to read common connector definition data.", 
                    ex, ErrorCode.ConnectorDefinitionBaseExtractor_DefaultErrorCode);
            }

            if (null == connectorLocation.FaceLocation)
            {
                throw new ConnectorDefinitionBaseExtractorException("Can't extract connector's location planar face from Connector definition's geometry.",
                    ErrorCode.ConnectorDefinitionBaseExtractor_LocationExtractorFailed);
            }
            return connectorLocation;
        }

        /// <summary>
        /// Scans the selection in order. The first face is kept, with an edge of it selected before or
        /// after it; an edge is kept only when exactly one of its faces is planar, or when it lies on
        /// a planar face already collected.
        /// </summary>
        private void GetConnectorLocation(ObjectCollection invConnectorLocationObjects, out global::Inventor.Face invPlanarFace, out Edge invEdgeOnPlanarFace)
        {
            invPlanarFace = null;
            invEdgeOnPlanarFace = null;

            List<global::Inventor.Face> planarFaceCandidateList = new List<global::Inventor.Face>();
            foreach (object invObject in invConnectorLocationObjects)
            {
                global::Inventor.Face face = invObject as global::Inventor.Face;
                // Only the first face is taken, without a surface type test; later faces fail the
                // Edge cast below and are skipped.
                if (null != face && null == invPlanarFace)
                {
                    // Example: edge E on planar faces A and B, then face A. E is held with both
                    // candidates, A is kept, E lies on A, and the scan stops with A and E.
                    invPlanarFace = face;
                    // An edge held back as ambiguous before it stays when it lies on this face.
                    if (null != invEdgeOnPlanarFace && IsEdgeOnPlanarFace(invEdgeOnPlanarFace, face))
                        break;
                    // Edges selected after it are matched against this face alone.
                    invEdgeOnPlanarFace = null;
                    // Replacing the candidates with just this face drops any planar faces gathered
                    // for an earlier edge.
                    planarFaceCandidateList = new List<global::Inventor.Face> { face };
                    continue;
                }

                Edge edge = invObject as Edge;
                if (null != edge)
                {
                    // Empty candidates mean neither a face nor an ambiguous edge has been seen, so
                    // the edge's own faces are searched.
                    if (planarFaceCandidateList.Count() <= 0)
                    {
                        foreach (global::Inventor.Face faceCandidate in edge.Faces)
                        {
                            if (SurfaceTypeEnum.kPlaneSurface == faceCandidate.SurfaceType)
                            {
                                planarFaceCandidateList.Add(faceCandidate);
                            }
                        }
                        // An edge with no planar face ends the scan with both outputs still null,
                        // so the caller fails with the location error.
                        if (planarFaceCandidateList.Count <= 0)
                            break;

                        // With two planar faces the edge alone is ambiguous, so the candidates
                        // stay, with the edge, and a later face or edge may settle which one is meant.
                        if (planarFaceCandidateList.Count != 1)
                        {
                            invEdgeOnPlanarFace = edge;
                            continue;
                        }

                        // With exactly one planar face, the face and edge are settled and the scan
                        // stops.
                        invPlanarFace = planarFaceCandidateList.First();
                        invEdgeOnPlanarFace = edge;
                        break;
                    }
                    else
                    {
                        //Multi selection of Planar Face and its Edge.
                        //Planar Face has already been collected and it should have the edge.
                        foreach(global::Inventor.Face planarFaceCandidate in planarFaceCandidateList)
                        {
                            // Example: edge E shared by planar faces A and B, then edge G on B
                            // only. E is held with candidates A and B, G matches B, and the result
                            // is B with G, replacing E.
                            if(IsEdgeOnPlanarFace(edge, planarFaceCandidate))
                            {
                                invPlanarFace = planarFaceCandidate;
                                invEdgeOnPlanarFace = edge;
                                // Returning ends the scan; an unmatched edge leaves the outputs
                                // unchanged and the loop moves on.
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True only when one of the edge's faces is planar and Equals the given face, so a
        /// non-planar face never matches any edge.
        /// </summary>
        private bool IsEdgeOnPlanarFace(Edge invEdge, global::Inventor.Face invFace)
        {
            foreach (global::Inventor.Face faceCandidate in invEdge.Faces)
            {
                if (SurfaceTypeEnum.kPlaneSurface == faceCandidate.SurfaceType && (faceCandidate.Equals(invFace)))
                {
                    return true;
                }
            }
            return false;
        }

        private IVectorExtractor _vectorExtractor;
        private IPlanarFaceExtractor _planarFaceExtractor;
        private ICurveExtractorFactory _curveExtractorFactory;
    }
}
