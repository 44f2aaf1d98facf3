namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    /// <summary>
    /// Settings of an export to a Revit file at FilePath.
    /// </summary>
    [Serializable]
    public class RevitExportSettings
    {
        public string FilePath { get; set; }

        /// <summary>
        /// Written to reports as its number and parsed back from them.
        /// </summary>
        public enum RevitFileFormatType
        {
            RFA = 0,
            IFC = 1
        }
    }
}
