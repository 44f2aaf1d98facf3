/*
 * Command-line sample that builds a part, points the translator at a broker folder and runs its
 * four routes in turn: a feature check, a native RFA extraction, a static RFA export and an IFC
 * export. The extracted Part is printed feature by feature and parameter by parameter. Report data
 * from each later route goes through ComposeHTMLReport and is written beside the outputs when HTML
 * comes back. Export answers are printed as success when empty, followed by each line of the
 * produced file. Names derive from the document's file name, so a part named P gives P.check.html,
 * P.native.rfa, P.rfa and P.ifc.
 */
namespace RFATranslator.Example
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Autodesk.Inventor.RFATranslator.Translate.Component;
    using Autodesk.Inventor.RFATranslator.Translate.Exchange;

    /// <summary>
    /// The host's part: builds the sample part in the host stand-in and runs the translator's four routes on it,
    /// writing the files and HTML reports into the output folder (args[0]); args[1] may name the broker folder.
    /// </summary>
    internal static class Program
    {
        private const RFAExportSettings.RevitFamilyTemplateType Template = RFAExportSettings.RevitFamilyTemplateType.GenericModel;
        private const int RCEVersion = 1;

        private static int Main(string[] args)
        {
            // Only args[0] is required; without it the usage line is printed and 1 is returned
            // before any server is created.
            if (args.Length < 1)
            {
                Console.WriteLine("usage: RFATranslator.Example <output folder> [<broker folder>]");
                return 1;
            }
            // CreateDirectory also returns an existing folder, and FullName keeps later combined
            // paths absolute even for a relative argument.
            string folder = Directory.CreateDirectory(args[0]).FullName;
            var server = new Inventor.InventorServer();
            Inventor.PartDocument document = SamplePart.Build(server, folder);
            // An explicit args[1] wins; otherwise FindBrokerFolder searches and yields null when
            // no out/broker folder exists above either start folder.
            TranslatorUtil.SetRCEPath(args.Length > 1 ? args[1] : FindBrokerFolder());
            var translator = new RFATranslator(server);
            string name = Path.GetFileNameWithoutExtension(document.FullFileName);

            // The check writes its report straight to the given path, while the later routes
            // return report data through an out parameter for WriteReport to render.
            bool passed = translator.CheckFeatures(document, Template, Path.Combine(folder, name + ".check.html"));
            Console.WriteLine("CheckFeatures: " + (passed ? "passed" : "not passed") + ", report " + name + ".check.html");

            Part part = translator.ExtractNativeRFA(document, Template, RCEVersion, Path.Combine(folder, name + ".native.rfa"), out string report);
            // Connectors may be null, in which case the count falls back to 0.
            Console.WriteLine($"ExtractNativeRFA: family type {part.SingleFamilyType}, {part.Features.Count()} feature(s), " +
                $"{part.Connectors?.Count() ?? 0} connector(s), {WriteReport(folder, name + ".native.html", report)}");
            foreach (Feature feature in part.Features)
            {
                Console.WriteLine("  " + Describe(part, feature));
            }
            foreach (Parameter parameter in part.ParameterManager.Parameters)
            {
                Console.WriteLine($"  parameter {parameter.Name} = {parameter.Expression} ({parameter.Units}{(parameter.NeedExportToRevit ? ", exported" : "")})");
            }

            // report is reused: each route overwrites it through its out parameter, so it is
            // written out before the next call.
            string answer = translator.ExportStaticRFA(document, null, Path.Combine(folder, name + ".rfa"), false, RCEVersion, out report);
            PrintExport("ExportStaticRFA", answer, WriteReport(folder, name + ".static.html", report), Path.Combine(folder, name + ".rfa"));

            answer = translator.ExportIFC(document, null, Path.Combine(folder, name + ".ifc"), true, RCEVersion, out report);
            PrintExport("ExportIFC", answer, WriteReport(folder, name + ".ifc.html", report), Path.Combine(folder, name + ".ifc"));
            return 0;
        }

        /// <summary>
        /// The nearest out/broker folder above the program or the current folder.
        /// </summary>
        private static string FindBrokerFolder()
        {
            // Ancestors of the program folder are tried first, then those of the current folder,
            // each climbing from the folder itself to the root; for a program in /a/bin the
            // candidates begin /a/bin/out/broker, /a/out/broker, /out/broker.
            return new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() }.SelectMany(Ancestors)
                .Select(d => Path.Combine(d, "out", "broker")).FirstOrDefault(Directory.Exists);
        }

        private static IEnumerable<string> Ancestors(string folder)
        {
            for (var d = new DirectoryInfo(folder); d != null; d = d.Parent)
            {
                yield return d.FullName;
            }
        }

        private static string Describe(Part part, Feature feature)
        {
            // Counts planar faces anywhere in the part whose CreatedByFeatureId equals this
            // feature's id.
            int faces = part.ElementManager.Elements.OfType<PlanarFace>().Count(f => f.CreatedByFeatureId == feature.Id);
            // Only extrusions get the detailed line; any other feature shows just its type, id and
            // face count.
            if (!(feature is Extrusion extrusion))
            {
                return $"{feature.Type} #{feature.Id}, {faces} planar face(s)";
            }
            Extrusion.ExtrusionDef def = extrusion.Definition;
            // The as-cast yields null when the element found is not a Parameter, and the
            // null-conditional accesses below then print an empty name and expression.
            Parameter distance = part.ElementManager.FindElement(def.GetExtrudeParameterId()) as Parameter;
            // Entities are summed over every path of every profile: two profiles whose paths hold
            // 4 and 1 entities print "2 profile(s) of 5 entities".
            return $"{feature.Type} #{feature.Id}: {def.GetType().Name}, sketch #{def.SketchId}, " +
                $"{def.Profiles.Count()} profile(s) of {def.Profiles.Sum(p => p.ProfilePaths.Sum(path => path.Count))} entities, " +
                $"distance {distance?.Name} = {distance?.Expression}, offsets {def.StartOffset:0.###} to {def.EndOffset:0.###}, {faces} planar face(s)";
        }

        /// <summary>
        /// Writes the route's report as HTML, unless the report has no HTML view (as for IFC); says which.
        /// </summary>
        private static string WriteReport(string folder, string fileName, string reportData)
        {
            new RFATranslatorUI().ComposeHTMLReport(reportData, out string html);
            if (html.Length == 0)
            {
                return "no HTML view of the report";
            }
            File.WriteAllText(Path.Combine(folder, fileName), html);
            return "report " + fileName;
        }

        private static void PrintExport(string route, string answer, string report, string file)
        {
            Console.WriteLine($"{route}: broker {(answer.Length == 0 ? "made " + Path.GetFileName(file) : "failed: " + answer)}, {report}");
            // When the export left no file, one "no file" line is printed instead; otherwise the
            // output is echoed line by line, each prefixed with its file name.
            foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new[] { "no file" })
            {
                Console.WriteLine($"  {Path.GetFileName(file)}: {line}");
            }
        }
    }
}
