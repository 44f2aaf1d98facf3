namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    /// <summary>
    /// Settings of an export to a Revit family (RFA).
    /// </summary>
    [Serializable]
    public class RFAExportSettings : RevitExportSettings
    {
        /// <summary>
        /// The family template; lofts are extracted for GenericModelAdaptive only.
        /// </summary>
        public enum RevitFamilyTemplateType
        {
            Invalid = 0,
            GenericModel = 1,
            GenericModelAdaptive = 2,
            Profile = 3
        }

        /// <summary>
        /// Neither value is 0, so a report value that does not parse matches no method.
        /// </summary>
        public enum RFAExportMethod
        {
            FromIdwOrIpt = 1,
            FromIfcStaticRFA = 2
        }
    }
}
