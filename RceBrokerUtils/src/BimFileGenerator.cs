namespace RceBrokerUtils
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Runs the broker program (ATFRevitBroker.exe) that makes RFA and IFC files.
    /// </summary>
    public static class BimFileGenerator
    {
        private const int BrokerTimeoutMilliseconds = 10 * 60 * 1000;
        private const string WarningPrefix = "Warning: ";
        private const string ErrorPrefix = "Error: ";

        private static string _broker;
        private static string _host;
        private static string _rcePath;
        private static int _locale;

        /// <summary>
        /// Remembers the broker for the next CreateRfaFile calls, which answer when it cannot run.
        /// </summary>
        public static void EnsureInitRce(string broker, string host, string rcePath, int locale)
        {
            _broker = broker;
            _host = host;
            _rcePath = rcePath;
            _locale = locale;
        }

        /// <summary>
        /// Has the broker make rfaFile (.rfa or .ifc) from the CAD file and the settings XML, and adds its
        /// warnings to warnings. Returns empty when the file was made, else why not.
        /// </summary>
        public static string CreateRfaFile(string rfaFile, string dwgFile, string xmlFile, bool isMetric, List<string> warnings)
        {
            // One log per output file, so runs for other outputs do not clash.
            var logFile = Path.Combine(Path.GetTempPath(), MD5Utils.Encode(rfaFile) + ".log");
            File.Delete(logFile);
            var startInfo = new ProcessStartInfo(_broker) { UseShellExecute = false, CreateNoWindow = true, WorkingDirectory = _rcePath };
            foreach (var arg in new[] { "/create", rfaFile, dwgFile, xmlFile, isMetric ? "metric" : "imperial", logFile, _host, _locale.ToString() })
                startInfo.ArgumentList.Add(arg);
            Process process;
            try
            {
                process = Process.Start(startInfo);
            }
            catch (Exception e)
            {
                return "The broker cannot run: " + e.Message;
            }
            using (process)
            {
                if (!process.WaitForExit(BrokerTimeoutMilliseconds))
                {
                    process.Kill(true);
                    return "The broker did not answer within " + BrokerTimeoutMilliseconds / 1000 + " s.";
                }
                var log = File.Exists(logFile) ? File.ReadAllLines(logFile) : new string[0];
                warnings.AddRange(log.Where(l => l.StartsWith(WarningPrefix)).Select(l => l.Substring(WarningPrefix.Length)));
                var answer = string.Join(Environment.NewLine, log.Where(l => l.StartsWith(ErrorPrefix)).Select(l => l.Substring(ErrorPrefix.Length)));
                return answer.Length == 0 && process.ExitCode != 0 ? "The broker ended with code " + process.ExitCode + "." : answer;
            }
        }
    }
}
