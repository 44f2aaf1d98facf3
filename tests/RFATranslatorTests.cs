/*
 * Runs the translator's routes on the sample: CheckFeatures writes an HTML check page,
 * ExtractNativeRFA returns the Part and an XML report, and ExportStaticRFA and ExportIFC hand the
 * part to the broker program, which writes the output file. Each test gets a fresh temp folder
 * holding the sample and every output, and Dispose deletes it. The constructor points the static
 * broker path back at the broker folder, because one test moves it. Tests change the document
 * first (a user coordinate system, extra features or connectors, another culture), then call one
 * route and check its results; host lengths in centimetres come back in feet.
 */
namespace RFATranslator.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using Autodesk.Inventor.RFATranslator.Translate.Component;
    using Autodesk.Inventor.RFATranslator.Translate.Exchange;
    using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
    using global::RFATranslator.Example;
    using Xunit;
    using Inv = Inventor;
    using Translator = Autodesk.Inventor.RFATranslator.Translate.Exchange.RFATranslator;

    /// <summary>The routes on the sample part, as the example runs them; the check reads the support folder.</summary>
    [Collection("SupportFolder")]
    public class RFATranslatorTests : IDisposable
    {
        private const RFAExportSettings.RevitFamilyTemplateType Template = RFAExportSettings.RevitFamilyTemplateType.GenericModel;
        /// <summary>
        /// A new, uniquely named folder per test instance keeps each test's sample and outputs
        /// apart.
        /// </summary>
        private readonly string _dir = Directory.CreateTempSubdirectory("translate").FullName;
        private readonly Inventor.PartDocument _doc;
        private readonly Translator _translator;

        public RFATranslatorTests()
        {
            var server = new Inventor.InventorServer();
            _doc = SamplePart.Build(server, _dir);
            // SetRCEPath is static, so setting it here undoes the broker-less folder that
            // AFolderWithoutTheBrokerGivesAnAnswerThatNamesItAndStillTheReports sets.
            TranslatorUtil.SetRCEPath(BrokerTests.BrokerFolder());
            _translator = new Translator(server);
        }

        /// <summary>
        /// Deletes the folder recursively, taking the sample and every output with it.
        /// </summary>
        public void Dispose() => Directory.Delete(_dir, true);

        private string At(string name) => Path.Combine(_dir, name);

        private Inv.PartComponentDefinition Def => _doc.ComponentDefinition;

        private Inv.ExtrudeFeature Block => (Inv.ExtrudeFeature)Def.Features[1];

        /// <summary>
        /// A foot is 30.48 cm, so the block's 5 cm depth becomes about 0.164042 feet.
        /// </summary>
        private static double Feet(double cm) => cm / 30.48;

        /// <summary>
        /// Nine places hide the rounding that turned frames leave, where cos(pi / 2) is about 6e-17
        /// rather than 0.
        /// </summary>
        private static (double, double, double) Rounded(double x, double y, double z) => (Math.Round(x, 9), Math.Round(y, 9), Math.Round(z, 9));

        /// <summary>The host's matrix into model space of the frame with this origin and these x and y axes.</summary>
        private static Inv.Matrix Frame(Inv.Point origin, Inv.Vector x, Inv.Vector y)
        {
            var m = new Inv.Matrix();
            // For the unit, perpendicular axes the callers pass, a z axis of x × y completes a
            // right-handed frame.
            m.SetCoordinateSystem(origin, x, y, x.CrossProduct(y));
            return m;
        }

        /// <summary>A frame turned by angle about the model's Z axis, at origin.</summary>
        private static Inv.Matrix Turned(double angle, Inv.Point origin = null) =>
            Frame(origin ?? new Inv.Point(), new Inv.Vector(Math.Cos(angle), Math.Sin(angle), 0), new Inv.Vector(-Math.Sin(angle), Math.Cos(angle), 0));

        /// <summary>The sample oriented by a user coordinate system at (10, 0, 0) cm whose X axis is the model's Y axis.</summary>
        private void OrientByUserCoordinateSystem()
        {
            var description = Def.BIMComponent.ComponentDescription;
            description.OrientationType = Inv.BIMComponentOrientationTypeEnum.kBIMComponentUserCoordinateSystem;
            // Turned(pi / 2) gives the x axis (0, 1, 0) and the y axis (-1, 0, 0), so a model
            // point (x, y, z) has system coordinates (y, 10 - x, z).
            description.UserCoordinateSystemOrientation = new Inv.UserCoordinateSystem { Name = "UCS1", Transformation = Turned(Math.PI / 2, new Inv.Point(10, 0, 0)) };
        }

        /// <summary>Adds a connector of this definition on the block's top face, at the pipe's origin and, unless it has one, in its direction.</summary>
        private void AddConnector(string name, Inv.BIMConnectorDefinition definition)
        {
            // Connectors[1] is the sample's pipe connector, the first connector; added ones follow
            // it, which fixes their order in part.Connectors.
            var pipe = Def.BIMComponent.Connectors[1].Definition;
            definition.Geometry.Add(Block.EndFaces[1]);
            definition.Origin = pipe.Origin;
            // ??= keeps a direction the caller set, as the duct in the coordinate-system test
            // does.
            definition.Direction ??= pipe.Direction;
            // The connector and its definition point at each other: Parent is the new connector,
            // and that connector's Definition is this definition.
            definition.Parent = new Inv.BIMConnector { Name = name, Definition = definition };
            Def.BIMComponent.Connectors.Add(definition.Parent);
        }

        /// <summary>The messages that a route's report gives the node of the named feature.</summary>
        private static string[] Messages(string report, string name) => XDocument.Parse(report).Root.Descendants()
            .Single(e => (string)e.Attribute("Name") == name).Element("Messages").Elements("Message")
            .Where(m => (string)m.Attribute("Type") != "Tip").Select(m => m.Element("DisplayText").Value).ToArray();

        /// <summary>Checks and extracts the part; returns whether it passed, the check page, the part and the native report.</summary>
        private (bool passed, string html, Part part, string report) CheckAndExtract()
        {
            bool passed = _translator.CheckFeatures(_doc, Template, At("check.html"));
            Part part = _translator.ExtractNativeRFA(_doc, Template, 1, At("part.rfa"), out string report);
            // The page is read only after both routes have run, from the file CheckFeatures wrote.
            return (passed, File.ReadAllText(At("check.html")), part, report);
        }

        [Fact]
        public void CheckFeaturesPassesTheSampleAndWritesTheReport()
        {
            Assert.True(_translator.CheckFeatures(_doc, Template, At("check.html")));
            string html = File.ReadAllText(At("check.html"));
            Assert.Contains("<title>Feature Check Report</title>", html);
            // The page lists each feature by name with its status.
            Assert.Contains("Name: Extrusion1 Status: Normal", html);
        }

        [Fact]
        public void ExtractNativeRFAGivesThePartInRevitUnitsAndReportsItsNodes()
        {
            Part part = _translator.ExtractNativeRFA(_doc, Template, 1, At("part.rfa"), out string report);
            var extrusion = Assert.IsType<Extrusion>(Assert.Single(part.Features));
            // The 5 cm depth comes out as 5 / 30.48, about 0.164042 feet to nine places, where the
            // part extractor alone gave 5.0.
            Assert.Equal(5 / 30.48, extrusion.Definition.EndOffset, 9);
            // Subset passes when the four name pairs are all among the report's element names,
            // whatever else the report holds.
            Assert.Subset(XDocument.Parse(report).Root.Descendants().Select(e => e.Name + ":" + (string)e.Attribute("Name")).ToHashSet(), new[] { "Part:SampleBlock.ipt", "Feature:Extrusion1", "Parameter:d0", "Connector:Pipe Connector 1" }.ToHashSet());
            // Beside the output the route writes a log page, named by adding .log.html to the
            // output path.
            Assert.True(File.Exists(At("part.rfa.log.html")));
        }

        [Theory]
        [InlineData(false, "part.rfa")]
        [InlineData(true, "part.ifc")]
        public void ExportsHandThePartToTheBrokerWhichWritesTheFile(bool ifc, string name)
        {
            // An empty answer means success; the null argument is the substitute geometry, which
            // the argument-error test below sets to a string.
            Assert.Equal("", ifc ? _translator.ExportIFC(_doc, null, At(name), true, 1, out _) : _translator.ExportStaticRFA(_doc, null, At(name), false, 1, out _));
            // The file's lines must include these four, and the broker, not the translator, writes
            // them.
            Assert.Subset(File.ReadAllLines(At(name)).ToHashSet(), new[] { "Family type: DN20", "Parameter: d0", "Parameter: Width", "Units: metric" }.ToHashSet());
        }

        [Fact]
        public void AUserCoordinateSystemGivesTheBlockInItsFrame()
        {
            OrientByUserCoordinateSystem();
            Part part = _translator.ExtractNativeRFA(_doc, Template, 1, At("part.rfa"), out _);
            // The block's base corners (0, 0), (10, 0), (10, 6) and (0, 6) cm, in the system's frame.
            var corners = part.ElementManager.Elements.OfType<SketchLine>().Select(l => ((Line)l.Geometry).StartPoint);
            // In the system's frame (0, 0) becomes (0, 10), (10, 0) becomes (0, 0), (10, 6)
            // becomes (6, 0) and (0, 6) becomes (6, 10) cm, each then turned into feet; comparing
            // sets ignores the order of the lines.
            Assert.Equal(new[] { (0, 10), (0, 0), (6, 0), (6, 10) }.Select(c => Rounded(Feet(c.Item1), Feet(c.Item2), 0)).ToHashSet(),
                corners.Select(p => Rounded(p.X, p.Y, p.Z)).ToHashSet());
        }

        [Fact]
        public void ACircleOnTheXZPlaneSweptAlongAPathOnTheXYPlaneIsCheckedAndExtracted()
        {
            // The sketch's x axis is the model's X and its y axis the model's Z, so the circle of
            // radius 1 centred at (5, 2) lies at model (5, 0, 2).
            var xz = new Inv.PlanarSketch { Name = "Sketch2", SketchToModelTransform = Frame(new Inv.Point(), new Inv.Vector(1, 0, 0), new Inv.Vector(0, 0, 1)) };
            var profile = new Inv.Profile { Parent = xz };
            var loop = new Inv.ProfilePath { Parent = profile };
            loop.Add(new Inv.ProfileEntity { SketchEntity = new Inv.SketchCircle { Parent = xz, Geometry = new Inv.Circle2d(new Inv.Point2d(5, 2), 1) } });
            profile.Add(loop);
            // The path line lies in the block's profile sketch and runs from (5, 0) to (5, -10).
            var line = new Inv.SketchLine { Parent = (Inv.PlanarSketch)Block.Definition.Profile.Parent, Geometry = new Inv.LineSegment2d(new Inv.Point2d(5, 0), new Inv.Point2d(5, -10)) };
            // The path holds one entity that carries both the line's 3D curve and the sketch line
            // itself.
            var path = new Inv.Path { new Inv.PathEntity { Curve = line.Geometry3d, SketchEntity = line } };
            Def.Features.Add(new Inv.SweepFeature
            {
                Name = "Sweep1", Parent = Def, DefinitionType = Inv.SweepDefinitionEnum.kSweepDefinitionPath, Profile = profile, Path = path,
                Operation = Inv.PartFeatureOperationEnum.kJoinOperation, _Definition = new Inv.PathSweepDef { TaperAngle = new Inv.ModelParameter { Name = "d5" } }
            });
            var (passed, _, part, _) = CheckAndExtract();
            Assert.True(passed);
            // A pass plus exactly one Sweep shows that both the check and extraction accept a path
            // sweep.
            Assert.Single(part.Features.OfType<Sweep>());
        }

        [Fact]
        public void RectangularAndCircularPatternsOfTheBlockAreCheckedAndExtracted()
        {
            var rectangular = new Inv.RectangularPatternFeature { Name = "Pattern1", Parent = Def, ParentFeatures = { Block } };
            var circular = new Inv.CircularPatternFeature { Name = "Pattern2", Parent = Def, ParentFeatures = { Block } };
            for (int i = 0; i < 3; i++)
                rectangular.PatternElements.Add(new Inv.FeaturePatternElement { Transform = Turned(0, new Inv.Point(5 * i, 0, 0)) });
            for (int i = 0; i < 4; i++)
                circular.PatternElements.Add(new Inv.FeaturePatternElement { Transform = Turned(i * Math.PI / 2) });
            Def.Features.Add(rectangular);
            Def.Features.Add(circular);
            var (passed, _, part, _) = CheckAndExtract();
            Assert.True(passed);
            Extrusion block = Assert.Single(part.Features.OfType<Extrusion>());
            // The indexing below relies on the patterns coming out in the order they were added,
            // rectangular first.
            Pattern[] patterns = part.Features.OfType<Pattern>().ToArray();
            // Each pattern refers back to the block's id and to nothing else.
            Assert.All(patterns, p => Assert.Equal(block.Id, Assert.Single(p.PatternedFeatures)));
            // Only the moved elements are occurrences: 5 and 10 cm are 0.16404 and 0.32808 feet to
            // five places, and the turns of 90, 180 and 270 degrees put the x axis at (0, 1), (-1,
            // 0) and (0, -1).
            Assert.Equal(new[] { 0.16404, 0.32808 }, patterns[0].Occurrences.Select(o => Math.Round(o.Transform.Translation.X, 5)));
            // Each occurrence of the circular pattern turns by a further quarter: its x axis (cos, sin).
            Assert.Equal(new[] { (0.0, 1.0), (-1.0, 0.0), (0.0, -1.0) }, patterns[1].Occurrences.Select(o => (Math.Round(o.Transform[0, 0], 9), Math.Round(o.Transform[1, 0], 9))));
        }

        /// <summary>
        /// Each row adds one feature named Other1 that both the check and extraction refuse: the
        /// mirror as a bare PartFeature of that type, the revolve as a real one with profile and
        /// axis.
        /// </summary>
        [Theory]
        [InlineData(Inv.ObjectTypeEnum.kMirrorFeatureObject, "The extractor is not implemented.")]
        [InlineData(Inv.ObjectTypeEnum.kRevolveFeatureObject, "RevolveAxisInvalidError")]
        public void AFeatureThatCannotBeExtractedFailsTheCheckWithTheErrorOfTheNativeReport(Inv.ObjectTypeEnum type, string error)
        {
            // The revolve turns about one of the block's edges, which is no sketch line.
            Def.Features.Add(type == Inv.ObjectTypeEnum.kRevolveFeatureObject
                ? new Inv.RevolveFeature { Name = "Other1", Parent = Def, Profile = Block.Definition.Profile, AxisEntity = Block.Faces[1].EdgeLoops[1].Edges[1] }
                : new Inv.PartFeature { Name = "Other1", Type = type, Parent = Def });
            // One call runs both routes, so the same error can be matched on the check page and in
            // the native report.
            var (passed, html, part, report) = CheckAndExtract();
            Assert.False(passed);
            Assert.Contains("UnsupportedFeature</b> Name: Other1 Status: Error", html);
            Assert.Contains("Error: " + error + "</li>", html);
            // The report holds this one error and no other non-tip message for Other1.
            Assert.Equal(new[] { error }, Messages(report, "Other1"));
            // Extraction still goes on and gives the block alone.
            Assert.IsType<Extrusion>(Assert.Single(part.Features));
        }

        [Fact]
        public void ConnectorDirectionsStayUnitLengthAndTurnWithTheUserCoordinateSystem()
        {
            // Applies the quarter-turned system at (10, 0, 0) before the duct is added.
            OrientByUserCoordinateSystem();
            var pipe = (Inv.BIMPipeConnectorDefinition)Def.BIMComponent.Connectors[1].Definition;
            AddConnector("Duct Connector 1", new Inv.BIMDuctConnectorDefinition
            {
                Shape = Inv.BIMConnectorShapeEnum.kRectangularConnectorShape,
                Direction = new Inv.UnitVector(1, 0, 0), WidthDirection = new Inv.UnitVector(0, 1, 0), Width = pipe.Diameter, Height = pipe.Diameter,
                FlowConfiguration = Inv.BIMDuctFlowConfigurationEnum.kFlowRate, FlowDirection = Inv.BIMFlowDirectionEnum.kInFlow,
                LossMethod = Inv.BIMDuctLossMethodEnum.kFixed, SystemType = Inv.BIMDuctSystemTypeEnum.kSupplyAir
            });
            Part part = _translator.ExtractNativeRFA(_doc, Template, 1, At("part.rfa"), out _);
            // Definitions come in connector order, the pipe first and then the duct; the system's
            // z axis is (0, 1, 0) × (-1, 0, 0) = (0, 0, 1), so the pipe's direction along model Z
            // stays (0, 0, 1), model X becomes (0, -1, 0) and model Y becomes (1, 0, 0).
            var definitions = part.Connectors.Select(c => c.Definition).ToArray();
            // The model's x axis is the system's -y axis, its y axis the system's x axis.
            Assert.Equal(new[] { (0.0, 0.0, 1.0), (0.0, -1.0, 0.0), (1.0, 0.0, 0.0) }, new[] { definitions[0].Location.Direction, definitions[1].Location.Direction,
                ((BIMConnector.BIMDuctConnectorDefinition)definitions[1]).WidthDirection }.Select(v => Rounded(v.X, v.Y, v.Z)));
        }

        [Fact]
        public void ConnectorFlowLoadAndLossValuesKeepTheirDecimalPointUnderADecimalCommaCulture()
        {
            var pipe = (Inv.BIMPipeConnectorDefinition)Def.BIMComponent.Connectors[1].Definition;
            // The pressure-drop loss method gives the pipe a loss value to write as a pressure
            // drop, 2.5 Pa.
            pipe.LossMethod = Inv.BIMPipeLossMethodEnum.kPressureDrop;
            pipe.LossValue = 2.5;
            AddConnector("Duct Connector 1", new Inv.BIMDuctConnectorDefinition
            {
                Shape = Inv.BIMConnectorShapeEnum.kRoundConnectorShape, Diameter = pipe.Diameter, FlowConfiguration = Inv.BIMDuctFlowConfigurationEnum.kFlowRate, FlowValue = 1.5,
                FlowDirection = Inv.BIMFlowDirectionEnum.kInFlow, LossMethod = Inv.BIMDuctLossMethodEnum.kFixed, LossValue = 3.5, SystemType = Inv.BIMDuctSystemTypeEnum.kSupplyAir
            });
            // Voltage and load have fractional parts, so a comma separator would show in their
            // expressions.
            AddConnector("Power 1", new Inv.BIMElectricalConnectorDefinition
            {
                Shape = Inv.BIMConnectorShapeEnum.kRoundConnectorShape, SystemType = Inv.BIMElectricalSystemTypeEnum.kNominalLoad,
                PowerFactorState = Inv.BIMElectricalPowerFactorStateEnum.kLagging, Voltage = 230.5, ApparentLoad = 10.25
            });
            CultureInfo culture = CultureInfo.CurrentCulture;
            // de-DE writes decimals with a comma, so 2.5 would read 2,5 if the expressions
            // followed the current culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            Part part;
            try
            {
                part = _translator.ExtractNativeRFA(_doc, Template, 1, At("part.rfa"), out _);
            }
            finally
            {
                // The finally block restores the culture even when extraction throws, so later
                // tests keep the culture they started with.
                CultureInfo.CurrentCulture = culture;
            }
            var definitions = part.Connectors.Select(c => c.Definition).ToArray();
            // The casts rely on connector order: pipe, duct, then electrical, as they were added.
            var (p, d, e) = ((BIMConnector.BIMPipeConnectorDefinition)definitions[0], (BIMConnector.BIMDuctConnectorDefinition)definitions[1], (BIMConnector.BIMElectricalConnectorDefinition)definitions[2]);
            // Every value keeps its decimal point; the pipe's flow of 0.5 L/s is the sample's own,
            // since the test leaves it unchanged.
            Assert.Equal(new[] { "0.5 L/s", "2.5 Pa", "1.5 L/s", "3.5 Pa", "230.5 V", "10.25 W" },
                new[] { p.FlowValueExpression, p.PressureDropExpression, d.FlowValueExpression, d.PressureDropExpression, e.VoltageExpression, e.ApparentLoadExpression });
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AConnectorOnAFaceKeepsTheEdgeSelectedWithItInEitherOrder(bool faceFirst)
        {
            // The top face's third edge runs along y = 6 cm; its first, taken when no edge is selected, along y = 0.
            Inv.Face top = Block.EndFaces[1];
            Inv.Edge edge = top.EdgeLoops[1].Edges[3];
            // The geometry holds the face and the chosen edge, in the order the row picks.
            Def.BIMComponent.Connectors[1].Definition.Geometry = faceFirst ? new Inv.ObjectCollection { top, edge } : new Inv.ObjectCollection { edge, top };
            Part part = _translator.ExtractNativeRFA(_doc, Template, 1, At("part.rfa"), out _);
            // The location is a referenced one, and it carries the chosen edge as a line.
            var line = (Line)((BIMConnector.ReferencedConnectorLocation)part.Connectors.Single().Definition.Location).EdgeOnLoopLocation;
            // Both ends lie at y = 6 cm, about 0.19685 feet, so the selected edge wins over the
            // first edge whichever order the geometry has.
            Assert.Equal(Feet(6), line.StartPoint.Y, 9);
            Assert.Equal(Feet(6), line.EndPoint.Y, 9);
        }

        [Theory]
        [InlineData("geometry", "Argument is invalid: substituteGeometry")]
        [InlineData("server", "Argument is invalid: invDocument")]
        [InlineData("document", "Argument is null: invDocument")]
        public void AnExportGivesTheHostTheExtractorsOwnArgumentError(string wrong, string message)
        {
            // A document with no parent makes the server case, which the extractor reports against
            // invDocument.
            if (wrong == "server")
                _doc.Parent = null;
            // The error reaches the caller of ExportIFC as the extractor's exception type,
            // carrying its message.
            var e = Assert.Throws<DerivedSubstituteDataExtractorException>(() =>
                _translator.ExportIFC(wrong == "document" ? null : _doc, wrong == "geometry" ? "a string" : null, At("part.ifc"), true, 1, out _));
            Assert.Equal(message, e.Message);
        }

        [Fact]
        public void AFolderWithoutTheBrokerGivesAnAnswerThatNamesItAndStillTheReports()
        {
            // The temp folder holds no broker program, and the next test's constructor puts the
            // path back.
            TranslatorUtil.SetRCEPath(_dir);
            // The answer names the broker file the route looked for, in this folder.
            Assert.Contains(Path.Combine(_dir, "ATFRevitBroker.exe"), _translator.ExportStaticRFA(_doc, null, At("part.rfa"), false, 1, out string report));
            // The report and log page are still written, though no output file appears.
            Assert.NotNull(XDocument.Parse(report).Root.Element("DerivedSubstituteData"));
            Assert.True(File.Exists(At("part.rfa.log.html")));
            Assert.False(File.Exists(At("part.rfa")));
        }

        [Fact]
        public void AControllerThatSaysAbortStopsTheExportBeforeTheBroker()
        {
            // One object is both controller and observer, so its single list keeps the question
            // and the events in the order they came.
            var progress = new Progress();
            _translator.SetProgressController(progress);
            _translator.AddProgressObserver(progress);
            // The answer mentions the abort instead of being empty.
            Assert.Contains("aborted", _translator.ExportStaticRFA(_doc, null, At("part.rfa"), false, 1, out _));
            Assert.False(File.Exists(At("part.rfa")));
            // One begin of 2 steps, task 5 begun, one abort question, then the task and the run
            // both ended with abort true; since the first answer is abort, the controller is asked
            // only once.
            Assert.Equal(new[] { "begin 2", "task 5", "asked", "task end True", "end True" }, progress.Events);
        }

        /// <summary>A controller that always says abort, and an observer; both record what they are told.</summary>
        private class Progress : IRFAProgressController, IRFAProgressObserver
        {
            public List<string> Events { get; } = new List<string>();
            public bool AbortAll() { Events.Add("asked"); return true; }
            public void OnBegin(int totalStepCount) => Events.Add("begin " + totalStepCount);
            public void OnEnd(bool abort) => Events.Add("end " + abort);
            public void OnTaskBegin(int taskId) => Events.Add("task " + taskId);
            public void OnTaskEnd(bool abort) => Events.Add("task end " + abort);
        }
    }
}
