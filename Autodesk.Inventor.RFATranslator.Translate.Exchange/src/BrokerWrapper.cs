/*
 * Builds output files by serializing export settings to a temporary XML file and passing its path,
 * along with the target and CAD file paths, to a static bridge type loaded by reflection from an
 * assembly next to this one. The bridge is initialized before each create call. Progress reporting
 * is separate: a base handler keeps an observer list without duplicates and an abort flag polled
 * from an optional controller, and its subclasses map the extracting and creating phases onto
 * numbered tasks. Observers get the total task count from OnBegin, then paired task begin and end
 * notifications, then OnEnd with the abort state.
 */
namespace Autodesk.Inventor.RFATranslator.Translate.Exchange
{
  using Autodesk.Inventor.RFATranslator.Translate.Component;
  using global::Inventor;
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.IO;
  using System.Reflection;
  using System.Xml.Serialization;

  using Text = System.Text;
  using Path = System.IO.Path;

  /// <summary>
  /// This class is responsible for generating Revit and IFC files through the external
  /// broker, based on the export settings of the original Inventor document. Warnings
  /// produced during creation are collected into the supplied list.
  /// </summary>
  internal static class BrokerWrapper
  {
    /// <summary>
    /// Initializes the bridge, writes the settings to a temporary XML file that is deleted when the
    /// using block ends, and returns the bridge's result string. The warnings list object itself is
    /// handed to the bridge.
    /// </summary>
    public static string CreateRFAWithBroker(DerivedSubstituteRFAExportSettings rfaExportSettings, InventorServer invServer, string rcePath, bool isMetric, List<string> warnings)
    {
      EnsureBrokerInitialized(invServer, rcePath);
      using (var randomFile = new RandomFileName("xml"))
      {
        string rfaFile = rfaExportSettings.FilePath;
        string dwgFile = rfaExportSettings.Data.CADFilePath;
        var xmlFile = randomFile.FileName;
        WriteXmlFile(rfaExportSettings, xmlFile);
        // The call stays inside the using block because the bridge needs the XML file to exist;
        // disposal deletes it only after the call returns.
        return CallCreateRfaFile(rfaFile, dwgFile, xmlFile, isMetric, warnings);
      }
    }

    /// <summary>
    /// Follows the same flow as CreateRFAWithBroker and also calls the bridge's CreateRfaFile
    /// method, with the IFC target path as the first argument.
    /// </summary>
    public static string CreateIFCWithBroker(
        DerivedSubstituteIFCExportSettings ifcExportSettings,
        InventorServer invServer, string rcePath, bool isMetric, List<string> warnings)
    {
      EnsureBrokerInitialized(invServer, rcePath);
      using (var randomFile = new RandomFileName("xml"))
      {
        string ifcFile = ifcExportSettings.FilePath;
        string dwgFile = ifcExportSettings.Data.CADFilePath;
        var xmlFile = randomFile.FileName;
        WriteXmlFile(ifcExportSettings, xmlFile);
        return CallCreateRfaFile(ifcFile, dwgFile, xmlFile, isMetric, warnings);
      }
    }

    /// <summary>
    /// Runs the broker executable with /? and returns its standard output. Output is read to the
    /// end before WaitForExit so that a full output buffer cannot stall the child while the parent
    /// waits.
    /// </summary>
    public static string GetBrokerCommands(string rcePath)
    {
      var brokerExe = Path.Combine(rcePath, "ATFRevitBroker.exe");

      using var process = new Process
      {
        StartInfo = new ProcessStartInfo
        {
          FileName = brokerExe,
          UseShellExecute = false,
          Arguments = "/?",
          CreateNoWindow = true,
          RedirectStandardOutput = true,
          RedirectStandardError = false
        }
      };

      process.Start();

      var output = process.StandardOutput.ReadToEnd();
      process.WaitForExit();
      return output;
    }

    private static void WriteXmlFile(DerivedSubstituteRFAExportSettings rfaExportSettings, string rfnFileName)
    {
      WriteToFile(rfaExportSettings, rfnFileName);
    }

    private static void WriteXmlFile(DerivedSubstituteIFCExportSettings ifcExportSettings, string rfnFileName)
    {
      WriteToFile(ifcExportSettings, rfnFileName);
    }

    private static void WriteToFile<T>(T t, string fileName)
    {
      var xml = ToXmlString(t);
      // Writes UTF-16 (Encoding.Unicode), which matches the encoding that the StringWriter-based
      // serializer declares in the XML header.
      File.WriteAllText(fileName, xml, Text.Encoding.Unicode);
    }

    private static string ToXmlString<T>(T t)
    {
      var serializer = new XmlSerializer(typeof(T));
      var writer = new StringWriter();
      serializer.Serialize(writer, t);
      return writer.ToString();
    }

    /// <summary>
    /// Both executables are expected directly inside rcePath. The server's locale id is passed on
    /// to the bridge's EnsureInitRce.
    /// </summary>
    private static void EnsureBrokerInitialized(InventorServer invServer, string rcePath)
    {
      var brokerPath = Path.Combine(rcePath, "ATFRevitBroker.exe");
      var hostPath = Path.Combine(rcePath, "ATFRevitRCEHost.exe");
      var locale = invServer.Locale;
      CallInit(brokerPath, hostPath, rcePath, locale);
    }

    private static void CallInit(string broker, string host, string rcePath, int locale)
    {
      // The order must match the parameters of the bridge method, because Invoke binds arguments
      // by position.
      var parameters = new object[] { broker, host, rcePath, locale };
      CallViaReflection("EnsureInitRce", parameters);
    }

    private static string CallCreateRfaFile(
      string rfaFile, string dwgFile, string xmlFile, bool isMetric, List<string> warnings)
    {
      var parameters = new object[] { rfaFile, dwgFile, xmlFile, isMetric, warnings };
      return CallViaReflection("CreateRfaFile", parameters);
    }

    /// <summary>
    /// Finds a public static method by name on the bridge type and invokes it with no instance. A
    /// null return becomes an empty string, and any other result is converted with ToString. Each
    /// call resolves the bridge type again through FindBridgeType.
    /// </summary>
    private static string CallViaReflection(string methodName, object[] parameters)
    {
      var bridgeType = FindBridgeType();
      var method = bridgeType.GetMethod(methodName, BindingFlags.Static | BindingFlags.Public);
      var result = method.Invoke(null, parameters);
      if (result == null)
        result = string.Empty;
      return result.ToString();
    }

    private static System.Type FindBridgeType()
    {
      var brokerUtils = FindBrokerUtils();
      var assembly = Assembly.LoadFile(brokerUtils);
      return assembly.GetType("RceBrokerUtils.BimFileGenerator");
    }

    /// <summary>
    /// RceBrokerUtils.dll is looked for in the folder of the executing assembly, not in rcePath.
    /// </summary>
    private static string FindBrokerUtils()
    {
      var currentFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
      return Path.Combine(currentFolder, "RceBrokerUtils.dll");
    }

  }

  /// <summary>
  /// Subclasses call NotifyTaskBegin and NotifyTaskEnd in pairs. The value returned by Aborted
  /// changes only when UpdateAbortStatus is called.
  /// </summary>
  internal abstract class ProgressHandler
  {
    /// <summary>
    /// Ids passed to observers in OnTaskBegin, one per phase and output kind.
    /// </summary>
    protected readonly int NATIVEFEATURESRFA_EXTRACTING_TASK_ID = 1;
    protected readonly int NATIVEFEATURESRFA_CREATING_TASK_ID = 2;
    protected readonly int IFC_EXTRACTING_TASK_ID = 3;
    protected readonly int IFC_CREATING_TASK_ID = 4;
    protected readonly int STATICRFA_EXTRACTING_TASK_ID = 5;
    protected readonly int STATICRFA_CREATING_TASK_ID = 6;

    private List<IRFAProgressObserver> _progressObservers = new List<IRFAProgressObserver>();
    private bool _abortAll = false;
    private IRFAProgressController _progressController;

    public abstract void OnExtractingBegin();
    public abstract void OnExtractingEnd();
    public abstract void OnCreatingBegin();
    public abstract void OnCreatingEnd();


    protected abstract int GetTaskCount(Document document);
    protected List<IRFAProgressObserver> ProgressObservers { get { return _progressObservers; } }

    public void SetProgressController(IRFAProgressController progressController)
    {
      _progressController = progressController;
    }

    /// <summary>
    /// Adding an observer that is already registered is ignored, so each observer gets one
    /// notification per event.
    /// </summary>
    public void AddProgressObserver(IRFAProgressObserver progressObserver)
    {
      if (_progressObservers.Contains(progressObserver))
        return;
      _progressObservers.Add(progressObserver);
    }

    public void RemoveProgressObserver(IRFAProgressObserver progressObserver)
    {
      if (_progressObservers.Contains(progressObserver))
        _progressObservers.Remove(progressObserver);
    }

    public bool Aborted { get { return _abortAll; } }

    public void UpdateAbortStatus()
    {
      // With no controller set, the flag is reset to false instead of keeping an earlier abort.
      _abortAll = _progressController != null ? _progressController.AbortAll() : false;
    }

    /// <summary>
    /// Sends each observer the task count computed by the subclass. For the native features handler
    /// this call also sets the feature count that later progress math uses.
    /// </summary>
    public void OnBegin(Document document)
    {
      int taskCount = GetTaskCount(document);
      foreach (var progressObserver in ProgressObservers)
      {
        progressObserver.OnBegin(taskCount);
      }
    }

    public void OnEnd()
    {
      foreach (var progressObserver in ProgressObservers)
      {
        progressObserver.OnEnd(Aborted);
      }
    }

    protected void NotifyTaskBegin(int taskId)
    {
      foreach (var progressObserver in _progressObservers)
      {
        progressObserver.OnTaskBegin(taskId);
      }
    }

    protected void NotifyTaskEnd()
    {
      foreach (var progressObserver in _progressObservers)
      {
        // Passes the abort state as last refreshed by UpdateAbortStatus.
        progressObserver.OnTaskEnd(_abortAll);
      }
    }
  }

  /// <summary>
  /// Splits the creating phase into one task per part feature and advances tasks in proportion to
  /// the objects created so far. The feature count is set in GetTaskCount, so OnBegin must run
  /// before creating starts.
  /// </summary>
  internal class NativeFeaturesRFAProgressHandler : ProgressHandler
  {
    private Process _dynamoHostProcess;
    private int _totalFeaturesCount;
    private int _creatingObjectsCount;
    private int _lastProgressIndex = 0;

    public void SetRevitServerProcess(Process process)
    {
      _dynamoHostProcess = process;
    }

    #region Override: ProgressHandler
    public override void OnExtractingBegin()
    {
      NotifyTaskBegin(NATIVEFEATURESRFA_EXTRACTING_TASK_ID);
    }

    public override void OnExtractingEnd()
    {
      NotifyTaskEnd();
    }

    public override void OnCreatingBegin()
    {
      // Callers must use the overload that takes the object count, because the progress ratio
      // needs it.
      throw new ApplicationException("Should not call this method!");
    }

    public void OnCreatingBegin(int objectToBeCreatedCount)
    {
      _creatingObjectsCount = objectToBeCreatedCount;
      // Starts at 1 because the begin sent here already counts as the first creating task.
      _lastProgressIndex = 1;
      NotifyTaskBegin(NATIVEFEATURESRFA_CREATING_TASK_ID);
    }

    public override void OnCreatingEnd()
    {
      // Sends the creating tasks that progress updates did not reach, so observers get
      // _totalFeaturesCount creating tasks in all. For example, with 10 features and a last index
      // of 5, five more end/begin pairs follow, then the final end.
      for (int i = _lastProgressIndex; i < _totalFeaturesCount; i++)
      {
        NotifyTaskEnd();
        NotifyTaskBegin(NATIVEFEATURESRFA_CREATING_TASK_ID);
      }
      NotifyTaskEnd();
    }

    public void UpdateCreatingProgress(int currentCreatedObjectsCount)
    {
      UpdateAbortStatus();

      // On abort, the process set through SetRevitServerProcess is killed if it is still running,
      // and no task notifications are sent from this call.
      if (Aborted)
      {
        if (_dynamoHostProcess != null && !_dynamoHostProcess.HasExited)
        {
          _dynamoHostProcess.Kill();
        }
        return;
      }

      // A zero expected count skips the ratio, which avoids dividing by zero.
      if (_creatingObjectsCount > 0)
      {
        // With 10 features, 40 objects expected and 20 created, (20/40)*10 gives 5, so diff is 5-1
        // = 4. Four end/begin pairs are sent and the index becomes 5. Only positive differences
        // are sent, so progress never moves backward.
        var progress = (int)(((double)currentCreatedObjectsCount / (double)_creatingObjectsCount) * _totalFeaturesCount);
        var diff = progress - _lastProgressIndex;
        if (diff > 0)
        {
          for (int i = 0; i < diff; i++)
          {
            NotifyTaskEnd();
            NotifyTaskBegin(NATIVEFEATURESRFA_CREATING_TASK_ID);
          }
          _lastProgressIndex = progress;
        }
      }

    }

    /// <summary>
    /// Throws ArgumentNullException when the document is not a part document. If reading the
    /// feature count throws, 2 is used instead. One extracting task is added to the feature count,
    /// so 10 features give 11 tasks.
    /// </summary>
    protected override int GetTaskCount(Document document)
    {
      var partDocument = document as PartDocument;
      if (partDocument == null)
      {
        throw new ArgumentNullException("invalid arguments.");
      }

      try
      {
        _totalFeaturesCount = partDocument.ComponentDefinition.Features.Count;
      }
      catch (Exception)
      {
        _totalFeaturesCount = 2;
      }

      return 1 + _totalFeaturesCount;
    }
    #endregion
  }

  internal class StaticRFAProgressHandler : ProgressHandler
  {
    #region Override: ProgressHandler
    /// <summary>
    /// Reports one extracting task and one creating task, using the static RFA ids.
    /// </summary>
    public override void OnExtractingBegin()
    {
      NotifyTaskBegin(STATICRFA_EXTRACTING_TASK_ID);
    }

    public override void OnExtractingEnd()
    {
      NotifyTaskEnd();
    }

    public override void OnCreatingBegin()
    {
      NotifyTaskBegin(STATICRFA_CREATING_TASK_ID);
    }

    public override void OnCreatingEnd()
    {
      NotifyTaskEnd();
    }

    protected override int GetTaskCount(Document document)
    {
      return 2; // Only Extracting and Creating phases.
    }
    #endregion
  }

  internal class IFCProgressHandler : ProgressHandler
  {
    #region Override: ProgressHandler
    /// <summary>
    /// Reports one extracting task and one creating task, using the IFC ids.
    /// </summary>
    public override void OnExtractingBegin()
    {
      NotifyTaskBegin(IFC_EXTRACTING_TASK_ID);
    }

    public override void OnExtractingEnd()
    {
      NotifyTaskEnd();
    }

    public override void OnCreatingBegin()
    {
      NotifyTaskBegin(IFC_CREATING_TASK_ID);
    }

    public override void OnCreatingEnd()
    {
      NotifyTaskEnd();
    }

    protected override int GetTaskCount(Document document)
    {
      return 2; // Only Extracting and Creating phases.
    }
    #endregion
  }

  /// <summary>
  /// A utility class that generate a random file name and deletes it when it is done.
  /// </summary>
  class RandomFileName : IDisposable
  {
    public string FileName { get; }

    /// <summary>
    /// Combines the temp folder with a fresh GUID in "N" format (32 hex digits, no dashes) plus the
    /// extension. Only the path is built; no file is created here.
    /// </summary>
    public RandomFileName(string extension)
    {
      var path = Path.GetTempPath();
      var fileName = Guid.NewGuid().ToString("N") + "." + extension;
      FileName = Path.Combine(path, fileName);
    }

    /// <summary>
    /// Deletes the file only if it exists, so disposing before anything was written does nothing.
    /// </summary>
    public void Dispose()
    {
      if (string.IsNullOrWhiteSpace(FileName)) return;

      if (File.Exists(FileName))
        File.Delete(FileName);
    }
  }
}
