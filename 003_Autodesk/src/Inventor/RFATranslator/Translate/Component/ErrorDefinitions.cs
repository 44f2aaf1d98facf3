namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    public class ErrorDefinitions
    {
        public enum ErrorCode
        {
            /// <summary>
            /// Zero is the enum's default, so an error code that was never set maps to
            /// Status.Unknown in GetStatus.
            /// </summary>
            ErrorUndefined = 0,
            Ok = 1,
            /// <summary>
            /// The Begin and End entries only mark ranges, and GetStatus tests strictly between
            /// them, so the markers themselves are never classified as errors. A new error code
            /// must sit between ErrorBegin and ErrorEnd, or it falls into another status.
            /// </summary>
            ErrorBegin = 2,
            ErrorUnknown = 3,
            ErrorCheckFeatureNotSupportedFeatureType = 4,
            ErrorCheckFeatureNotSupportedSickStatus = 5,
            ErrorCheckFeatureUnexpectedError = 6,
            ErrorCheckFeatureNotSupportedExtentEntity = 7,
            ErrorCheckFeatureNotSupportedToNext = 8,
            ErrorCheckFeatureNotSupportedAllForNewSolid = 9,
            ErrorCheckFeatureNotSupportedAllForJoin = 10,
            ErrorCheckFeatureNotSupportedIntersection = 11,
            ErrorCheckFeatureNotSupportedTaperAngle = 12,
            ErrorCheckFeatureNotSupportedSketchProfile = 13,
            ErrorCheckFeatureNotSupportedAxisBetweenProfile = 14,
            ErrorCheckFeatureNotSupportedRevolveExtent = 15,
            ErrorCheckFeatureNotSupportedSweepType = 0x10,
            ErrorCheckFeatureNotSupportedSweepOrientation = 0x11,
            ErrorCheckFeatureNotSupportedSweepSketchPlane = 0x12,
            ErrorCheckFeatureNotSupportedSweepPath = 0x13,
            ErrorExtractPart = 20,
            ErrorExtractSketchEntity = 0x15,
            ErrorExtractSketchPlane = 0x16,
            ErrorExtractProfileEntity = 0x17,
            ErrorExtractProfilePath = 0x18,
            ErrorExtractProfile = 0x19,
            ErrorExtractPath = 0x1a,
            ErrorExtractPathEntity = 0x1b,
            ErrorExtractReferencePlane = 0x1c,
            ErrorExtractWorkPlane = 0x1d,
            ErrorExtractFace = 30,
            ErrorExtractConicalFace = 0x1f,
            ErrorExtractCylindricalFace = 0x20,
            ErrorExtractPlanarFace = 0x21,
            ErrorExtractRevolvedFace = 0x22,
            ErrorExtractGenericFace = 0x23,
            ErrorExtractFeatureItem = 0x24,
            ErrorExtractExtrude = 0x25,
            ErrorExtractExtrudeDefinition = 0x26,
            ErrorExtractLoft = 0x27,
            ErrorExtractPattern = 40,
            ErrorExtractRevolve = 0x29,
            ErrorExtractRevolveExtent = 0x2a,
            ErrorExtractSweep = 0x2b,
            ErrorExtractSweepNotSupportedPath = 0x2c,
            ErrorExtractSolidBody = 0x2d,
            ErrorExtractConnectorItem = 0x2e,
            ErrorExtractConnector = 0x2f,
            ErrorExtractConnectorDefinition = 0x30,
            ErrorExtractConnectorGeometry = 0x31,
            ErrorExtractConnectorLink = 50,
            ErrorExtractAsset = 0x33,
            ErrorExtractAppearances = 0x34,
            ErrorExtractBodyAppearance = 0x35,
            ErrorExtractFeatureAppearance = 0x36,
            ErrorExtractFaceAppearance = 0x37,
            ErrorExtractDerivedSubstituteData = 0x38,
            ErrorExtractDerivedSubstituteGeometries = 0x39,
            ErrorCreateLine = 0x3a,
            ErrorCreatorArc = 0x3b,
            ErrorCreatorcircle = 60,
            ErrorCreatePlane = 0x3d,
            ErrorCreateSketch = 0x3e,
            ErrorCreateSketchPlane = 0x3f,
            ErrorCreateReferenceCurve = 0x40,
            ErrorCreateProfile = 0x41,
            ErrorCreateProfilePath = 0x42,
            ErrorCreateProfileReference = 0x43,
            ErrorCreatePath = 0x44,
            ErrorCreatePathEntity = 0x45,
            ErrorCreatePathReference = 70,
            ErrorCreateReferencePlane = 0x47,
            ErrorCreatePlanarFace = 0x48,
            ErrorCreateConicalFace = 0x49,
            ErrorCreateCylindricalFace = 0x4a,
            ErrorCreateRevolvedFace = 0x4b,
            ErrorCreateGenericFace = 0x4c,
            ErrorCreateExtrude = 0x4d,
            ErrorCreateLoft = 0x4e,
            ErrorCreatePattern = 0x4f,
            ErrorCreateRevolve = 80,
            ErrorCreateSweep = 0x51,
            ErrorCreateSweepProfile = 0x52,
            ErrorCreateSolidBody = 0x53,
            ErrorCreateConnector = 0x54,
            ErrorCreateConnectorAttachmentMissing = 0x55,
            ErrorCreateConnectorLink = 0x56,
            ErrorCreateConnectorLinkConnectorFail = 0x57,
            ErrorCreateAsset = 0x58,
            ErrorCreateMaterial = 0x59,
            ErrorCreateObjectCreatingNotFinished = 90,
            ErrorCreateDerviedSubstituteGeometries = 0x5b,
            ErrorEnd = 0x5c,
            /// <summary>
            /// Codes strictly between WarningBegin and WarningEnd are reported as Status.Warning.
            /// </summary>
            WarningBegin = 0x5d,
            WarningCheckFeatureNotSupportedSurface = 0x5e,
            WarningCreatorParamTypeNotSupported = 0x5f,
            WarningCreatorParamFormulaInvalid = 0x60,
            WarningEnd = 0x61,
            /// <summary>
            /// Every code in this range gets Status.Information, including the ones named Warning
            /// and RevitFailureError. Their name decides nothing; only the number does.
            /// </summary>
            InformationBegin = 0x62,
            WarningExtractorParameter = 0x63,
            WarningCreatorParamValueOutOfRange = 100,
            WarningCreatorBindParameter = 0x65,
            WarningExtractorReferencePlane = 0x66,
            WarningExtractorSketchPlane = 0x67,
            WarningExtractorExtrude = 0x68,
            WarningExtractorOmniClass = 0x69,
            WarningExtractorModelProperty = 0x6a,
            WarningCreatorUnknown = 0x6b,
            WarningCreatorOmniClass = 0x6c,
            WarningCreatorModelProperty = 0x6d,
            WarningCreateFamilyAppearance = 110,
            WarningCreateBodyAppearance = 0x6f,
            WarningCreateFeatureAppearance = 0x70,
            WarningCreateFaceAppearance = 0x71,
            RevitFailureWarning = 0x72,
            RevitFailureError = 0x73,
            InformationEnd = 0x74
        }

        /// <summary>
        /// Maps a code to a status using only its numeric range. For example 0x21
        /// (ErrorExtractPlanarFace) gives Error, 0x5e gives Warning, 0x63 gives Information, and 0,
        /// the marker values and any number outside the declared values give Unknown.
        /// </summary>
        public static ErrorDefinitions.Status GetStatus(ErrorDefinitions.ErrorCode errorCode)
        {
            if ((((int) ErrorDefinitions.ErrorCode.ErrorBegin) < ((int) errorCode)) && (((int) errorCode) < ((int) ErrorDefinitions.ErrorCode.ErrorEnd)))
            {
                return ErrorDefinitions.Status.Error;
            }
            if ((((int) ErrorDefinitions.ErrorCode.WarningBegin) < ((int) errorCode)) && (((int) errorCode) < ((int) ErrorDefinitions.ErrorCode.WarningEnd)))
            {
                return ErrorDefinitions.Status.Warning;
            }
            // Ok (1) lies below ErrorBegin, so no range test catches it and it needs its own
            // check.
            if (ErrorDefinitions.ErrorCode.Ok == errorCode)
            {
                return ErrorDefinitions.Status.Ok;
            }
            if ((((int) ErrorDefinitions.ErrorCode.InformationBegin) < ((int) errorCode)) && (((int) errorCode) < ((int) ErrorDefinitions.ErrorCode.InformationEnd)))
            {
                return ErrorDefinitions.Status.Information;
            }
            return ErrorDefinitions.Status.Unknown;
        }

        /// <summary>
        /// The order here is not severity order: Information comes before Ok. Code that compares
        /// Status values numerically would rank them unexpectedly.
        /// </summary>
        public enum Status
        {
            Unknown,
            Information,
            Ok,
            Warning,
            Error
        }

        /// <summary>
        /// Serializable, so renaming or reordering its fields affects stored or transferred data.
        /// The field name AdditionalInfomation has to stay as spelled for the same reason.
        /// </summary>
        [Serializable]
        public struct CreatorError
        {
            public uint ElementId;
            public ErrorDefinitions.ErrorCode ErrCode;
            public string AdditionalInfomation;

            public CreatorError(uint elementId, ErrorDefinitions.ErrorCode errCode, string additionalInformation)
            {
                this.ElementId = elementId;
                this.ErrCode = errCode;
                this.AdditionalInfomation = additionalInformation;
            }
        }
    }
}
