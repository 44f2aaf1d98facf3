/*
 * Builds the sample part, changes it in one way per test, then runs one part extractor to check it
 * and another to extract it. It asserts on the check's pass flag, the extracted Part and the
 * extraction's XML log. Most changes add a second extrusion named Bad through AddExtrusion; the
 * log must report each such variant under its own node while the sample's extrusion and connector
 * still come out. Every change has to happen before Run, which reads _doc as it stands, and xUnit
 * makes a new instance, and so a new document, for each test.
 */
namespace RFATranslator.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using Autodesk.Inventor.RFATranslator.Translate.Component;
    using Autodesk.Inventor.RFATranslator.Translate.Exchange;
    using Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors;
    using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
    using global::RFATranslator.Example;
    using Xunit;
    using Inv = Inventor;
    using Template = Autodesk.Inventor.RFATranslator.Translate.Component.RFAExportSettings.RevitFamilyTemplateType;

    /// <summary>The sample part, as built or with a second feature, through PartExtractor.Check and Extract.</summary>
    public class PartExtractionTests
    {
        /// <summary>
        /// Stores a new server in GlobalCache.InventorServer as a side effect, then builds the
        /// sample in the temp folder with that server.
        /// </summary>
        private readonly Inv.PartDocument _doc = SamplePart.Build(GlobalCache.InventorServer = new Inv.InventorServer(), Path.GetTempPath());

        /// <summary>
        /// Index 1 is the sample's own extrusion, the first feature; features the tests add come
        /// after it.
        /// </summary>
        private Inv.ExtrudeFeature Extrusion1 => (Inv.ExtrudeFeature)_doc.ComponentDefinition.Features[1];

        /// <summary>
        /// Check and Extract each get their own extractor and log writer, so the pass flag comes
        /// only from the check's messages and the returned log holds only what extraction reported.
        /// </summary>
        private (bool passed, Part part, XElement log) Run(Template template = Template.GenericModel)
        {
            var check = new ExtractorLogWriter();
            new PartExtractor(template, check).Check(_doc);
            var log = new ExtractorLogWriter();
            Part part = new PartExtractor(template, log).Extract(_doc, 1);
            // With no context the log data is XML text, parsed here to its root for Node and
            // Errors.
            return (!check.HasErrorOrWarning(), part, XDocument.Parse(log.ExportLogData(null, null)).Root);
        }

        /// <summary>A second extrusion, Bad, on the sample's profile.</summary>
        private void AddExtrusion(Action<Inv.ExtrudeFeature> change)
        {
            // Bad copies the sample's parent, profile, extent type, extent and taper, and only the
            // operation is fixed to join, so Bad differs from the sample only in what change
            // alters.
            var d = Extrusion1.Definition;
            var feature = new Inv.ExtrudeFeature
            {
                Name = "Bad", Parent = d.Parent, TaperAngle = Extrusion1.TaperAngle,
                Definition = new Inv.ExtrudeDefinition { Parent = d.Parent, Profile = d.Profile, Operation = Inv.PartFeatureOperationEnum.kJoinOperation, ExtentType = d.ExtentType, Extent = d.Extent }
            };
            change(feature);
            _doc.ComponentDefinition.Features.Add(feature);
        }

        /// <summary>The part goes on: only the sample's extrusion comes out, with the connector.</summary>
        private static void AssertOnlySampleExtrusion(Part part)
        {
            // Assert.Same ties the only feature to the only Extrusion element, so Bad left no
            // extrusion anywhere in the element manager.
            Assert.Same(Assert.Single(part.Features), Assert.Single(part.ElementManager.Elements.OfType<Extrusion>()));
            Assert.Single(part.Connectors);
        }

        /// <summary>
        /// Single fails on zero or several matches, so a lookup also proves the feature was logged
        /// once under that node name.
        /// </summary>
        private static XElement Node(XElement log, string node, string name) => log.Descendants(node).Single(e => (string)e.Attribute("Name") == name);

        /// <summary>
        /// Keeps every message whose Type is not Tip and gives their display texts in log order.
        /// </summary>
        private static string[] Errors(XElement node) => node.Element("Messages").Elements("Message")
                .Where(m => (string)m.Attribute("Type") != "Tip").Select(m => m.Element("DisplayText").Value).ToArray();

        [Fact]
        public void TheSampleGivesItsExtrusionWithSketchProfileDistanceAndFaces()
        {
            var (passed, part, _) = Run();
            Assert.True(passed);
            var extrusion = Assert.IsType<Extrusion>(Assert.Single(part.Features));
            var def = Assert.IsType<Extrusion.ExtrusionDistanceDef>(extrusion.Definition);
            ElementManager elements = part.ElementManager;
            Assert.NotNull(elements.FindElement<Sketch>(def.SketchId));
            // One profile with one path of four entities: the block's rectangular base.
            Assert.Equal(4, Assert.Single(Assert.Single(def.Profiles).ProfilePaths).Count);
            Parameter d0 = elements.FindElement<Parameter>(def.GetExtrudeParameterId());
            // Extracted straight from the part, the depth stays 5.0, while the translator's native
            // route gives the same depth as 5 / 30.48 feet.
            Assert.Equal(("d0", 5.0), (d0.Name, d0.NumericalValue));
            Assert.Equal((Feature.OperationType.NewBody, Feature.FeatureExtentDirection.Positive, 0.0, 5.0), (extrusion.Operation, def.Direction, def.StartOffset, def.EndOffset));
            // The start and end planes align to the bottom and top faces the extrusion made.
            foreach (var (id, z) in new[] { (extrusion.StartReferencePlaneId, 0.0), (extrusion.EndReferencePlaneId, 5.0) })
            {
                // Single demands exactly one planar face aligned with each reference plane.
                PlanarFace face = elements.Elements.OfType<PlanarFace>().Single(f => f.AlignedRefPlaneId == id);
                Assert.Equal((extrusion.Id, z, z), (face.CreatedByFeatureId, face.Plane.RootPoint.Z, elements.FindElement<ReferencePlane>(id).Plane.RootPoint.Z));
            }
        }

        [Theory]
        [InlineData("through all", "ExtrusionThroughAllError")]
        [InlineData("taper", "ExtrusionTaperAngleError")]
        [InlineData("to a tilted plane", "ExtrusionExtentDirectionError")]
        [InlineData("sick and tapered", "InvFeatureHealthStatusFailureError")]
        public void AFeatureTheChecksRejectIsReportedAndLeftOutButThePartGoesOn(string variant, string error)
        {
            AddExtrusion(f =>
            {
                var d = f.Definition;
                // "sick and tapered" matches both the taper and the sick tests below, so that Bad
                // is tapered and sick at once.
                if (variant == "through all")
                    (d.ExtentType, d.Extent) = (Inv.PartFeatureExtentEnum.kThroughAllExtent, new Inv.ThroughAllExtent());
                // The target plane's normal (1, 0, 1) leans off the Z axis along which the sample
                // extrudes from z = 0 to z = 5.
                if (variant == "to a tilted plane")
                    (d.ExtentType, d.Extent) = (Inv.PartFeatureExtentEnum.kToExtent, new Inv.ToExtent { ToEntity = new Inv.WorkPlane { Plane = new Inv.Plane(new Inv.Point(0, 0, 9), new Inv.UnitVector(1, 0, 1)) } });
                if (variant.Contains("taper"))
                    f.TaperAngle = new Inv.ModelParameter { Name = "d9", Value = 0.1 };
                if (variant.StartsWith("sick"))
                    f.HealthStatus = Inv.HealthStatusEnum.kSickHealth;
            });
            var (passed, part, log) = Run();
            Assert.False(passed);
            // A failed check stops the later checkers, so a sick feature gets only the health error.
            Assert.Equal(new[] { error }, Errors(Node(log, "UnsupportedFeature", "Bad")));
            AssertOnlySampleExtrusion(part);
        }

        [Fact]
        public void AFeatureThatFailsToExtractIsLoggedAndSkippedButThePartGoesOn()
        {
            // The checks let a cut from a face pass; the extent extractor knows no such extent.
            AddExtrusion(f => (f.Definition.ExtentType, f.Definition.Operation) = (Inv.PartFeatureExtentEnum.kDistanceFromFaceExtent, Inv.PartFeatureOperationEnum.kCutOperation));
            var (_, part, log) = Run();
            // The error sits under the Extrusion node's ExtrusionDef child, and Single means it is
            // the only non-tip message there.
            Assert.Contains("Not supported extent type", Assert.Single(Errors(Node(log, "Extrusion", "Bad").Element("ExtrusionDef"))));
            AssertOnlySampleExtrusion(part);
        }

        [Theory]
        [InlineData(Template.GenericModel, false)]
        [InlineData(Template.GenericModelAdaptive, true)]
        public void ALoftIsCheckedAndExtractedOnlyForTheAdaptiveTemplate(Template template, bool supported)
        {
            var loft = new Inv.LoftFeature { Name = "Loft1", Parent = _doc.ComponentDefinition, Operation = Inv.PartFeatureOperationEnum.kJoinOperation };
            // The loft runs from the sample's profile to the extrusion's top face.
            loft.Sections.Add(Extrusion1.Definition.Profile);
            loft.Sections.Add(Extrusion1.EndFaces[1]);
            _doc.ComponentDefinition.Features.Add(loft);
            var (passed, part, log) = Run(template);
            Assert.Equal(supported, passed);
            Assert.Equal(supported, part.Features.OfType<Loft>().Any());
            // A supported loft is logged as a Feature with no messages, so the concatenation is
            // empty; an unsupported loft becomes an UnsupportedFeature with its one type error.
            Assert.Equal(supported ? "" : "UnsupportedFeatureTypeError", string.Concat(Errors(Node(log, supported ? "Feature" : "UnsupportedFeature", "Loft1"))));
        }

        [Fact]
        public void SuppressedFeaturesAndConnectorsAreLeftOutOfCheckAndExtraction()
        {
            // Bad is also sick, which fails the check when the feature is not suppressed, so a
            // pass shows that suppression keeps it out of the checks.
            AddExtrusion(f => (f.Suppressed, f.HealthStatus) = (true, Inv.HealthStatusEnum.kSickHealth));
            // This is the sample's only connector, so once it is suppressed none comes out.
            _doc.ComponentDefinition.BIMComponent.Connectors[1].Suppressed = true;
            var (passed, part, _) = Run();
            Assert.True(passed);
            Assert.Single(part.Features);
            Assert.Empty(part.Connectors);
        }
    }
}
