namespace RFATranslator.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Text;
    using RceBrokerUtils;
    using Xunit;

    public class BrokerTests : IDisposable
    {
        private const string Settings = @"<?xml version=""1.0"" encoding=""utf-16""?>
<DerivedSubstituteRFAExportSettings xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"">
  <Data>
    <ParameterManager><Parameters><Parameter><Id>2</Id><Name>Width</Name></Parameter></Parameters></ParameterManager>
    <Connectors><BIMConnector><Id>3</Id><Name>Duct 1</Name></BIMConnector></Connectors>
    <SingleFamilyType>Type A</SingleFamilyType>
  </Data>
</DerivedSubstituteRFAExportSettings>";

        /// <summary>
        /// xUnit makes a new class instance for each test, so each test gets its own temporary
        /// folder, and Dispose removes it.
        /// </summary>
        private readonly string _dir = Directory.CreateTempSubdirectory("broker").FullName;

        public void Dispose() => Directory.Delete(_dir, true);

        /// <summary>The stand-in broker's fixed build folder (out/broker at the repo root).</summary>
        internal static string BrokerFolder([CallerFilePath] string testFile = "") => Path.Combine(Path.GetDirectoryName(testFile), "..", "out", "broker");

        /// <summary>Calls BimFileGenerator as BrokerWrapper does.</summary>
        private string Create(string rcePath, string output, string cadFile, List<string> warnings)
        {
            var xmlFile = Path.Combine(_dir, "settings.xml");
            // Written as UTF-16 with a byte order mark, to match the encoding that the XML
            // declaration names.
            File.WriteAllText(xmlFile, Settings, Encoding.Unicode);
            // 1033 is the en-US locale id.
            BimFileGenerator.EnsureInitRce(Path.Combine(rcePath, "ATFRevitBroker.exe"), Path.Combine(rcePath, "ATFRevitRCEHost.exe"), rcePath, 1033);
            return BimFileGenerator.CreateRfaFile(output, cadFile, xmlFile, true, warnings);
        }

        [Fact]
        public void BrokerMakesTheFileWithWhatItReceived()
        {
            var cadFile = Path.Combine(_dir, "part.dwg");
            File.WriteAllText(cadFile, "dwg");
            var output = Path.Combine(_dir, "part.rfa");
            var warnings = new List<string>();
            Assert.Equal("", Create(BrokerFolder(), output, cadFile, warnings));
            Assert.Empty(warnings);
            var lines = File.ReadAllLines(output);
            // The CAD file holds the text "dwg", so the broker should report 3 bytes of geometry.
            foreach (var line in new[] { "Family type: Type A", "Parameter: Width", "Connector: Duct 1", "CAD file: " + cadFile, "Units: metric", "Geometry: 3 bytes" })
                Assert.Contains(line, lines);
        }

        [Fact]
        public void MissingCadFileGivesFileWithoutGeometryAndWarning()
        {
            var cadFile = Path.Combine(_dir, "missing.dwg");
            var output = Path.Combine(_dir, "part.rfa");
            var warnings = new List<string>();
            Assert.Equal("", Create(BrokerFolder(), output, cadFile, warnings));
            // A missing CAD file still gives an empty result and an output file, with exactly one
            // warning that names the path.
            Assert.Contains(cadFile, Assert.Single(warnings));
            Assert.DoesNotContain(File.ReadAllLines(output), l => l.StartsWith("Geometry"));
        }
    }
}
