// Stand-in for the outside broker program ATFRevitBroker.exe, which makes Revit families (.rfa) and IFC files from a CAD file and a settings XML.
namespace ATFRevitBroker
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    internal static class Program
    {
        private static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";

        private static int Main(string[] args)
        {
            if (args.Length != 8 || args[0] != "/create")
            {
                Console.WriteLine("ATFRevitBroker commands:");
                Console.WriteLine("  /?       lists these commands");
                Console.WriteLine("  /create <output .rfa or .ifc> <CAD file> <settings XML> <metric|imperial> <log file> <host> <locale>");
                Console.WriteLine("           makes the output file; writes 'Warning: ' and 'Error: ' lines to the log file");
                return args.Length == 1 && args[0] == "/?" ? 0 : 1;
            }
            var log = new List<string>();
            try
            {
                Create(args[1], args[2], args[3], args[4], args[6], args[7], log);
            }
            catch (Exception e)
            {
                log.Add("Error: " + e.Message);
            }
            File.WriteAllLines(args[5], log);
            return log.Any(l => l.StartsWith("Error: ")) ? 1 : 0;
        }

        private static void Create(string output, string cadFile, string xmlFile, string units, string host, string locale, List<string> log)
        {
            var format = Path.GetExtension(output).TrimStart('.').ToUpperInvariant();
            if (format != "RFA" && format != "IFC")
                throw new ArgumentException("cannot make a '" + Path.GetExtension(output) + "' file: " + output);
            var settings = XDocument.Load(xmlFile);
            var lines = new List<string> { "ATFRevitBroker stand-in " + format + " from " + settings.Root.Name.LocalName };
            lines.AddRange(settings.Descendants().Where(e => TypeName(e).EndsWith("FamilyType") && !e.HasElements).Select(e => "Family type: " + e.Value).Distinct());
            lines.AddRange(Named(settings, "Parameter").Select(n => "Parameter: " + n));
            lines.AddRange(Named(settings, "Connector").Select(n => "Connector: " + n));
            lines.Add("Units: " + units);
            lines.Add("Host: " + host + ", locale " + locale);
            lines.Add("CAD file: " + cadFile);
            if (File.Exists(cadFile))
                lines.Add("Geometry: " + new FileInfo(cadFile).Length + " bytes");
            else
                log.Add("Warning: CAD file not found, " + Path.GetFileName(output) + " has no geometry: " + cadFile);
            // Writes plain text lines naming the settings' root, family types, parameters,
            // connectors, units, host and the CAD file's size, instead of the Revit family or IFC
            // model that the broker this imitates produces.
            File.WriteAllLines(output, lines);
        }

        /// <summary>
        /// The elements whose XML type name ends with kind, by their Name (else Id).
        /// </summary>
        private static IEnumerable<string> Named(XDocument settings, string kind)
        {
            return settings.Descendants().Where(e => TypeName(e).EndsWith(kind))
                .Select(e => (string)e.Element(e.Name.Namespace + "Name") ?? (string)e.Element(e.Name.Namespace + "Id"))
                .Where(n => !string.IsNullOrEmpty(n)).Distinct();
        }

        private static string TypeName(XElement e)
        {
            return (string)e.Attribute(Xsi + "type") ?? e.Name.LocalName;
        }
    }
}
