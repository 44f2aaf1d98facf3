namespace RFATranslator.Example
{
    using System;
    using System.Collections.Generic;
    using Inventor;

    /// <summary>
    /// Builds, in the host stand-in, a part the translator can extract: a 100 x 60 mm rectangle sketched on the XY
    /// work plane, extruded by the model parameter d0 (50 mm) into one solid body of six planar faces, the user
    /// parameter Width = d0 * 2, and a pipe connector on the top face, sized by the model parameter d2.
    /// </summary>
    public static class SamplePart
    {
        public const string FileName = "SampleBlock.ipt";
        public const int CategoryId = 1;
        public const string CategoryName = "Pipe Accessories";
        public const string FamilyType = "DN20";

        /// <summary>
        /// The part document in folder, owned by server; its Revit category is added to the server's list.
        /// </summary>
        public static PartDocument Build(InventorServer server, string folder)
        {
            const double w = 10, h = 6, d = 5; // cm, the host's database length unit
            var doc = new PartDocument { Parent = server, FullFileName = System.IO.Path.Combine(folder, FileName) };
            doc.UnitsOfMeasure.LengthUnits = UnitsTypeEnum.kMillimeterLengthUnits;
            var summary = new PropertySet { Name = "Inventor Summary Information" };
            summary.Add(new Property { Name = "Author", DisplayName = "Author", Value = "RFATranslator example" });
            doc.PropertySets.Add(summary);
            doc.ActiveAppearance = new Asset { Name = "Default", DisplayName = "Default", ProteinAsset = new byte[] { 0 }, ReferenceLabel = "Default" };

            PartComponentDefinition def = doc.ComponentDefinition;
            Parameter distance = AddParameter(def, new ModelParameter(), "d0", "50 mm", "mm", d);
            Parameter taper = AddParameter(def, new ModelParameter(), "d1", "0 deg", "deg", 0);
            Parameter diameter = AddParameter(def, new ModelParameter(), "d2", "20 mm", "mm", 2);
            AddParameter(def, new Parameter(), "Width", "d0 * 2", "mm", 2 * d);

            var xyPlane = new WorkPlane { Name = "XY Plane", Plane = new Plane(new Point(0, 0, 0), new UnitVector(0, 0, 1)), DefinitionType = WorkPlaneDefinitionEnum.kFixedWorkPlane };
            var sketch = new PlanarSketch { Name = "Sketch1", PlanarEntity = xyPlane };
            var profile = new Profile { Parent = sketch };
            var path = new ProfilePath { Parent = profile };
            profile.Add(path);
            Point2d[] corners = { new(0, 0), new(w, 0), new(w, h), new(0, h) };
            for (int i = 0; i < 4; i++)
            {
                path.Add(new ProfileEntity { SketchEntity = new SketchLine { Parent = sketch, Geometry = new LineSegment2d(corners[i], corners[(i + 1) % 4]) } });
            }

            var extrude = new ExtrudeFeature
            {
                Name = "Extrusion1", Parent = def, TaperAngle = taper,
                Definition = new ExtrudeDefinition
                {
                    Parent = def, Profile = profile, Operation = PartFeatureOperationEnum.kNewBodyOperation, ExtentType = PartFeatureExtentEnum.kDistanceExtent,
                    Extent = new DistanceExtent { Direction = PartFeatureExtentDirectionEnum.kPositiveExtentDirection, Distance = distance }
                }
            };
            var body = new SurfaceBody { Name = "Solid1", Appearance = doc.ActiveAppearance };
            def.Features.Add(extrude);
            extrude.SurfaceBodies.Add(body);
            def.SurfaceBodies.Add(body);

            // Corners 0-3 at the bottom (z = 0), 4-7 above them at the top (z = d); each face lists its outer loop.
            var points = new Point[8];
            for (int i = 0; i < 4; i++)
            {
                points[i] = new Point(corners[i].X, corners[i].Y, 0);
                points[i + 4] = new Point(corners[i].X, corners[i].Y, d);
            }
            var edges = new Dictionary<(int, int), Edge>();
            extrude.StartFaces.Add(AddFace(extrude, body, points, edges, new UnitVector(0, 0, -1), 0, 3, 2, 1));
            Face top = AddFace(extrude, body, points, edges, new UnitVector(0, 0, 1), 4, 5, 6, 7);
            extrude.EndFaces.Add(top);
            for (int i = 0; i < 4; i++)
            {
                Vector2d side = corners[i].VectorTo(corners[(i + 1) % 4]);
                AddFace(extrude, body, points, edges, new UnitVector(side.Y, -side.X, 0), i, (i + 1) % 4, (i + 1) % 4 + 4, i + 4);
            }

            var connector = new BIMConnector { Name = "Pipe Connector 1" };
            connector.Definition = new BIMPipeConnectorDefinition
            {
                Parent = connector, Shape = BIMConnectorShapeEnum.kRoundConnectorShape, Geometry = { top },
                Origin = new Point(w / 2, h / 2, d), Direction = new UnitVector(0, 0, 1), Diameter = diameter,
                FlowConfiguration = BIMPipeFlowConfigurationEnum.kConstant, FlowDirection = BIMFlowDirectionEnum.kOutFlow, FlowValue = 0.5,
                LossMethod = BIMPipeLossMethodEnum.kCoefficient, LossValue = 1, SystemType = BIMPipeSystemTypeEnum.kSupplyHydronic, Description = "Outlet"
            };
            def.BIMComponent = new BIMComponent
            {
                ComponentDescription = { RevitFamilyCategory = CategoryId, FamilyType = FamilyType, OrientationType = BIMComponentOrientationTypeEnum.kBIMComponentModelOrigin },
                Connectors = { connector }
            };
            server.FileManager.RFAFamilyCategories[CategoryId] = CategoryName;
            return doc;
        }

        /// <summary>
        /// Adds parameter with value in database units (cm, rad).
        /// </summary>
        private static Parameter AddParameter(PartComponentDefinition def, Parameter parameter, string name, string expression, string units, double value)
        {
            parameter.Name = name;
            parameter.Expression = expression;
            parameter.Units = units;
            parameter.Value = value;
            parameter.ModelValue = value;
            def.Parameters.Add(parameter);
            return parameter;
        }

        /// <summary>
        /// Adds a planar face to feature and body, bounded by the corners in loop; edges are shared with the faces beside it.
        /// </summary>
        private static Face AddFace(PartFeature feature, SurfaceBody body, Point[] points, Dictionary<(int, int), Edge> edges, UnitVector normal, params int[] loop)
        {
            var face = new Face { Geometry = new Plane(points[loop[0]].Copy(), normal), CreatedByFeature = feature, SurfaceBody = body };
            var outer = new EdgeLoop { IsOuterEdgeLoop = true };
            for (int i = 0; i < loop.Length; i++)
            {
                int a = loop[i], b = loop[(i + 1) % loop.Length];
                var key = (Math.Min(a, b), Math.Max(a, b));
                if (!edges.TryGetValue(key, out Edge edge))
                {
                    edges[key] = edge = new Edge { Geometry = new LineSegment(points[a].Copy(), points[b].Copy()) };
                }
                edge.Faces.Add(face);
                outer.Edges.Add(edge);
            }
            face.EdgeLoops.Add(outer);
            body.Faces.Add(face);
            feature.Faces.Add(face);
            return face;
        }
    }
}
