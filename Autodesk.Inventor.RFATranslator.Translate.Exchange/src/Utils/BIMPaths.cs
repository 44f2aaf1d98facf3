using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Inventor;
using Path = System.IO.Path;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    internal static class BIMPaths
    {
        public static string GetConfigurationPath(InventorServer inventorServer)
        {
            // Add relative configuration path to consider a build installation which might be ported to another machine.
            string configurationPath = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "BIM Content Design Data", "Support");

            // A support folder beside the executing assembly wins over any project or application
            // setting, so a copied build keeps working on another machine.
            if (Directory.Exists(configurationPath))
            {
                return configurationPath;
            }

            string projectDataPath;
            // Reading the active design project can throw when no project is usable; any failure
            // is treated like an empty path and falls through to the application-wide design data
            // path.
            try
            {
                projectDataPath = inventorServer.DesignProjectManager.ActiveDesignProject.DesignDataPath;
            }
            catch (System.Exception)
            {
                projectDataPath = string.Empty;
            }

            if (string.IsNullOrWhiteSpace(projectDataPath))
            {
                projectDataPath = inventorServer.FileOptions.DesignDataPath;
            }

            // Note the folder name here differs from the one beside the assembly ("BIM Content"
            // versus "BIM Content Design Data").
            return Path.Combine(projectDataPath, "BIM Content", "Support");
        }

        public static string GetConfigurationPathWithLanguageName(InventorServer inventorServer)
        {
            return AddLanguageCodeToPath(GetConfigurationPath(inventorServer), inventorServer);
        }

        public static string GetCategorySettingPath(InventorServer inventorServer)
        {
            return Path.Combine(GetConfigurationPath(inventorServer), "AuthoringTemplates");
        }

        public static string GetCategorySettingPathWithLanguageName(InventorServer inventorServer)
        {
            return AddLanguageCodeToPath(GetCategorySettingPath(inventorServer), inventorServer);
        }

        /// <summary>
        /// Maps Windows locale ids to culture folder names; locales not listed here fall back to
        /// en-US.
        /// </summary>
        private static readonly Dictionary<int, string> LocaleIdToLanguageCode = new Dictionary<int, string>()
      {
        { 1033, "en-US"  },  // English
        { 2052, "zh-CN"  },  // Chinese_simplified
        { 1028, "zh-TW"  },  // Chinese_traditional
        { 1029, "cs-CZ"  },  // Czech Republic
        { 1031, "de-DE"  },  // German
        { 1036, "fr-FR"  },  // French
        { 3082, "es-ES"  },  // Spanish
        { 1040, "it-IT"  },  // Italian
        { 1041, "ja-JP"  },  // Japanese
        { 1042, "ko-KR"  },  // Korean
        { 1045, "pl-PL"  },  // Poland
        { 1046, "pt-BR"  },  // Portuguese (Brazil)
        { 1049, "ru-RU"  },  // Russian
      };

        private static string AddLanguageCodeToPath(string path, InventorServer inventorServer)
        {
            int localeId = inventorServer.Locale;
            string languageCode;
            if (!LocaleIdToLanguageCode.TryGetValue(localeId, out languageCode))
            {
                languageCode = "en-US";
            }

            // The language subfolder is only used when it exists; otherwise the base path is
            // returned unchanged, so callers always get a folder path but not necessarily a
            // localized one.
            string pathWithLanguage = Path.Combine(path, languageCode);
            if (!Directory.Exists(pathWithLanguage))
            {
                return path;
            }

            return pathWithLanguage;
        }

        /// <summary>
        /// Returns the normalized file name, i.e. the part after the last character
        /// that causes FileNotFoundException e.g. '\', '?', etc.
        /// </summary>
        /// <param name="fileName">The name of a file.</param>
        /// <returns>The normalized string.</returns>
        public static string NormalizeFileNameForAnyCAD(string fileName)
        {
            //fix filename issue caused by invalid characters that cannot be directly used to create rvt file.
            Regex filenamePat = new Regex(@"[/\\:*?<>|]");
            // Only the last invalid character matters: everything up to and including it is
            // dropped, e.g. "C:\\parts\\bolt.ipt" becomes "bolt.ipt". A name ending in such a
            // character yields an empty string.
            var matchResult = filenamePat.Matches(fileName);

            if (matchResult.Count == 0)
            {
                return fileName;
            }

            var match = matchResult[matchResult.Count - 1];
            return fileName.Substring(match.Index + 1);
        }
    }
}
