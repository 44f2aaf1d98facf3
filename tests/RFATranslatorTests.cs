namespace RFATranslator.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using Autodesk.Inventor.RFATranslator.Translate.Component;
    using Autodesk.Inventor.RFATranslator.Translate.Exchange;
    using global::RFATranslator.Example;
    using Xunit;
    using Translator = Autodesk.Inventor.RFATranslator.Translate.Exchange.RFATranslator;

    /// <summary>The routes on the sample part, as the example runs them; the check reads the support folder.</summary>
    [Collection("SupportFolder")]
    public class RFATranslatorTests : IDisposable
    {
        private const RFAExportSettings.RevitFamilyTemplateType Template = RFAExportSettings.RevitFamilyTemplateType.GenericModel;
        private readonly string _dir = Directory.CreateTempSubdirectory("translate").FullName;
        private readonly Inventor.PartDocument _doc;
        private readonly Translator _translator;

        public RFATranslatorTests()
        {
            var server = new Inventor.InventorServer();
            _doc = SamplePart.Build(server, _dir);
            TranslatorUtil.SetRCEPath(BrokerTests.BrokerFolder());
            _translator = new Translator(server);
        }

        public void Dispose() => Directory.Delete(_dir, true);

        private string At(string name) => Path.Combine(_dir, name);

        [Fact]
        public void CheckFeaturesPassesTheSampleAndWritesTheReport()
        {
            Assert.True(_translator.CheckFeatures(_doc, Template, At("check.html")));
            string html = File.ReadAllText(At("check.html"));
            Assert.Contains("<title>Feature Check Report</title>", html);
            Assert.Contains("Name: Extrusion1 Status: Normal", html);
        }

        [Fact]
        public void ExtractNativeRFAGivesThePartInRevitUnitsAndReportsItsNodes()
        {
            Part part = _translator.ExtractNativeRFA(_doc, Template, 1, At("part.rfa"), out string report);
            var extrusion = Assert.IsType<Extrusion>(Assert.Single(part.Features));
            Assert.Equal(5 / 30.48, extrusion.Definition.EndOffset, 9);
            Assert.Subset(XDocument.Parse(report).Root.Descendants().Select(e => e.Name + ":" + (string)e.Attribute("Name")).ToHashSet(), new[] { "Part:SampleBlock.ipt", "Feature:Extrusion1", "Parameter:d0", "Connector:Pipe Connector 1" }.ToHashSet());
            Assert.True(File.Exists(At("part.rfa.log.html")));
        }

        [Theory]
        [InlineData(false, "part.rfa")]
        [InlineData(true, "part.ifc")]
        public void ExportsHandThePartToTheBrokerWhichWritesTheFile(bool ifc, string name)
        {
            Assert.Equal("", ifc ? _translator.ExportIFC(_doc, null, At(name), true, 1, out _) : _translator.ExportStaticRFA(_doc, null, At(name), false, 1, out _));
            Assert.Subset(File.ReadAllLines(At(name)).ToHashSet(), new[] { "Family type: DN20", "Parameter: d0", "Parameter: Width", "Units: metric" }.ToHashSet());
        }
    }
}
