// Stands in for the CAD host's API: the server application, its services and two plain translator add-ins.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Inventor
{
    public class Application { }

    public class InventorServer : Application
    {
        private const string DWGTranslatorClientId = "{C24E3AC2-122E-11D5-8E91-0010B541CD80}";
        private const string SATTranslatorClientId = "{89162634-02B6-11D5-8E80-0010B541CD80}";

        public InventorServer()
        {
            this.ApplicationAddIns.Add(new TranslatorAddIn(DWGTranslatorClientId, "DWG")
            {
                DefaultOptions = { ["Solid"] = true, ["Surface"] = true, ["Sketch"] = false, ["DwgVersion"] = (int)DwgVersionEnum.kAutoCAD2013Version }
            });
            this.ApplicationAddIns.Add(new TranslatorAddIn(SATTranslatorClientId, "SAT") { DefaultOptions = { ["IncludeSketches"] = false } });
        }

        // Windows locale id, 1033 for en-US.
        public int Locale { get; set; } = 1033;
        public bool SilentOperation { get; set; }
        public TransientGeometry TransientGeometry { get; } = new TransientGeometry();
        public TransientObjects TransientObjects { get; } = new TransientObjects();
        public TransactionManager TransactionManager { get; } = new TransactionManager();
        public ApplicationAddIns ApplicationAddIns { get; } = new ApplicationAddIns();
        public DesignProjectManager DesignProjectManager { get; set; } = new DesignProjectManager();
        public FileOptions FileOptions { get; set; } = new FileOptions();
        public SoftwareVersion SoftwareVersion { get; set; } = new SoftwareVersion();
        public FileManager FileManager { get; set; } = new FileManager();
    }

    /// <summary>
    /// Empty in this stub, unlike the host's TransactionManager, which starts undoable transactions
    /// through StartTransaction. No such calls exist here.
    /// </summary>
    public class TransactionManager { }

    public class ApplicationAddIns : HostCollection<ApplicationAddIn>
    {
        public ApplicationAddIn get_ItemById(string clientId) => this.FirstOrDefault(a => a.ClientId == clientId);
    }

    public class ApplicationAddIn
    {
        public string ClientId { get; set; }
        public string DisplayName { get; set; }
        // The stand-in translators are ready as made: activating loads nothing.
        public void Activate() { }
    }

    // A plain translator: SaveCopyAs writes a text file naming the document and the options it got.
    public class TranslatorAddIn : ApplicationAddIn
    {
        public TranslatorAddIn(string clientId, string displayName) { this.ClientId = clientId; this.DisplayName = displayName; }

        // The options the translator offers, with their default values.
        public Dictionary<string, object> DefaultOptions { get; } = new Dictionary<string, object>();

        // Fills options with the translator's defaults; true when it offers any.
        public bool get_HasSaveCopyAsOptions(object document, TranslationContext context, NameValueMap options)
        {
            foreach (KeyValuePair<string, object> option in this.DefaultOptions) options.set_Value(option.Key, option.Value);
            return this.DefaultOptions.Count > 0;
        }

        public void SaveCopyAs(object document, TranslationContext context, NameValueMap options, DataMedium targetData)
        {
            StringBuilder text = new StringBuilder($"{this.DisplayName} copy of {(document as Document)?.FullFileName}\n");
            for (int i = 1; i <= options.Count; i++) text.Append($"{options.get_Name(i)}={options.get_Value(options.get_Name(i))}\n");
            System.IO.File.WriteAllText(targetData.FileName, text.ToString());
        }
    }

    public class TransientObjects
    {
        public TranslationContext CreateTranslationContext() => new TranslationContext();
        public NameValueMap CreateNameValueMap() => new NameValueMap();
        public DataMedium CreateDataMedium() => new DataMedium();
    }

    public class TranslationContext
    {
        public IOMechanismEnum Type { get; set; }
    }

    public class DataMedium
    {
        public string FileName { get; set; }
    }

    // Named values in the order first set; names count from 1.
    public class NameValueMap
    {
        private readonly List<string> names = new List<string>();
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public int Count => this.names.Count;
        public string get_Name(int index) => this.names[index - 1];
        public object get_Value(string name) => this.values[name];

        public void set_Value(string name, object value)
        {
            if (!this.values.ContainsKey(name)) this.names.Add(name);
            this.values[name] = value;
        }
    }

    public class DesignProjectManager
    {
        public DesignProject ActiveDesignProject { get; set; }
    }

    public class DesignProject
    {
        public string DesignDataPath { get; set; }
    }

    public class FileOptions
    {
        public string DesignDataPath { get; set; } = string.Empty;
    }

    public class SoftwareVersion
    {
        public string ProductName { get; set; }
        public string DisplayName { get; set; }
    }

    // RFAFamilyCategories maps each Revit family category id to its name; both lists come in id order.
    public class FileManager
    {
        public SortedDictionary<int, string> RFAFamilyCategories { get; } = new SortedDictionary<int, string>();
        public string[] GetRFAFamilyCategories(bool localized) => this.RFAFamilyCategories.Values.ToArray();
        public int[] GetRFAFamilyCategoryIds() => this.RFAFamilyCategories.Keys.ToArray();
    }
}
