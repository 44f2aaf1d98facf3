/*
 * Defines the codes that translation steps report, the coarse severity each code maps to, and a
 * small serializable record that ties a code to an element id. Codes sit in numeric blocks bounded
 * by Begin and End markers. GetStatus turns a code into a Status only by testing which block the
 * code lies strictly inside, so the markers themselves and values outside every block come back as
 * Unknown. A low block runs from 0 to 0x74, and three Exchange blocks start at 0x100, 0x200 and
 * 0x300; both sides map into the same Status values.
 */
namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    public class ErrorDefinitions
    {
        /// <summary>
        /// Each block is a run of consecutive integers, written partly in decimal and partly in
        /// hex. For example, ErrorCheckFeatureNotSupportedRevolveExtent is 15 and the next value,
        /// written 0x10, is 16. The low blocks are packed back to back, so a new code cannot go
        /// into one of them unless the following markers shift as well. Otherwise the new code
        /// falls outside every range and GetStatus returns Unknown for it.
        /// </summary>
        public enum ErrorCode
        {
            /// <summary>
            /// ErrorUndefined is 0, the default of the enum, and lies in no block, so GetStatus
            /// maps it to Status.Unknown, not to Error.
            /// </summary>
            ErrorUndefined = 0,
            /// <summary>
            /// Ok sits below ErrorBegin, and GetStatus matches it with an equality test rather than
            /// a range test.
            /// </summary>
            Ok = 1,
            /// <summary>
            /// The markers are exclusive bounds: ErrorBegin (2) and ErrorEnd (0x5c) map to Unknown,
            /// while ErrorUnknown (3) through ErrorCreateDerviedSubstituteGeometries (0x5b) map to
            /// Error.
            /// </summary>
            ErrorBegin = 2,
            ErrorUnknown = 3,
            /// <summary>
            /// The ErrorCheckFeature codes have counterparts with the same suffix in the Exchange
            /// error block, such as NotSupportedFeatureType, and both land on Status.Error.
            /// </summary>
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
            /// Only the three codes from 0x5e to 0x60 fall strictly inside this Warning block.
            /// </summary>
            WarningBegin = 0x5d,
            WarningCheckFeatureNotSupportedSurface = 0x5e,
            WarningCreatorParamTypeNotSupported = 0x5f,
            WarningCreatorParamFormulaInvalid = 0x60,
            WarningEnd = 0x61,
            /// <summary>
            /// Everything strictly between InformationBegin (0x62) and InformationEnd (0x74) maps
            /// to Status.Information by range alone. So the codes below whose names start with
            /// Warning, and the two failure codes just before InformationEnd, are reported as
            /// Information, not as Warning or Error.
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
            InformationEnd = 0x74,
            /// <summary>
            /// The codes below are the ones the Exchange layer reports. Undefined is the default, like
            /// ErrorUndefined.
            /// </summary>
            Undefined = ErrorUndefined,
            /// <summary>
            /// Codes strictly between FatalBegin and FatalEnd end the whole part: Status.Fatal.
            /// </summary>
            FatalBegin = 0x100,
            /// <summary>
            /// The three codes from 0x101 to 0x103 are the only ones strictly between FatalBegin
            /// (0x100) and FatalEnd (0x104), so they are the only codes GetStatus maps to
            /// Status.Fatal.
            /// </summary>
            InternalError = 0x101,
            INVENTOR_DEFINITION = 0x102,
            IMPORT_FILE_NOT_EXIST = 0x103,
            FatalEnd = 0x104,
            /// <summary>
            /// Codes strictly between ExchangeErrorBegin and ExchangeErrorEnd are reported as
            /// Status.Error.
            /// </summary>
            ExchangeErrorBegin = 0x200,
            /// <summary>
            /// Unknown (0x201) is an Exchange error code and maps to Status.Error. It is a
            /// different value from ErrorUnknown (3) and from Status.Unknown, which GetStatus
            /// returns for codes in no block.
            /// </summary>
            Unknown = 0x201,
            NotSupportedFeatureType = 0x202,
            NotSupportedSickStatus = 0x203,
            NotSupportedExtrusionExtent = 0x204,
            NotSupportedToNext = 0x205,
            NotSupportedAllForNewSolid = 0x206,
            NotSupportedAllForJoin = 0x207,
            NotSupportedIntersection = 0x208,
            /// <summary>
            /// Example: NotSupportedTaperAngle is 0x209, that is 521. This is above
            /// ExchangeErrorBegin (512) and below ExchangeErrorEnd (631), so GetStatus returns
            /// Error, the same Status as ErrorCheckFeatureNotSupportedTaperAngle (12) in the low
            /// block.
            /// </summary>
            NotSupportedTaperAngle = 0x209,
            NotSupportedSketchProfile = 0x20a,
            NotSupportedAxisBetweenProfile = 0x20b,
            NotSupportedRevolveExtent = 0x20c,
            NotSupportedSweepType = 0x20d,
            NotSupportedSweepOrientation = 0x20e,
            NotSupportedSweepSketchPlane = 0x20f,
            NotSupportedSweepPath = 0x210,
            ExtractUnknown = 0x211,
            ExtractFeatureAggregation = 0x212,
            ExtractSolid = 0x213,
            ExtractGeometry = 0x214,
            ExtractParameter = 0x215,
            ExtractParameterAggregation = 0x216,
            ExtractParameterUnit = 0x217,
            ExtractParameterFormula = 0x218,
            ExtractSketch = 0x219,
            ExtractSketchPlane = 0x21a,
            ExtractSketchAggregation = 0x21b,
            ExtractSketchCurveAggregation = 0x21c,
            ExtractSketchCurve = 0x21d,
            ExtractSketchDimension = 0x21e,
            ExtractFace = 0x21f,
            ExtractEdge = 0x220,
            ExtractLine = 0x221,
            ExtractArc = 0x222,
            ExtractCircle = 0x223,
            ExtractEllipse = 0x224,
            ExtractSpline = 0x225,
            ExtractPoint = 0x226,
            ExtractProperty = 0x227,
            ExtractPropertyAggregation = 0x228,
            ExtractConnector = 0x229,
            ExtractConnectorAggregation = 0x22a,
            ExtractConnectorLinkeAggregation = 0x22b,
            ExtractConnectorGeometry = 0x22c,
            ExtractConnectorLink = 0x22d,
            CreatorUnkown = 0x22e,
            CreatorLost = 0x22f,
            CreatorParamaterName = 0x230,
            CreatorParameterFamilyType = 0x231,
            CreatorParameterUnitType = 0x232,
            CreatorParameterProperty = 0x233,
            CreatorParameterFormula = 0x234,
            CreatorParameterCreation = 0x235,
            CreatorParameterValue = 0x236,
            CreatorSketchPlane = 0x237,
            CreatorFaceBySketchPlane = 0x238,
            CreatorFaceBySketching = 0x239,
            CreatorFaceAggregation = 0x23a,
            CreatorFaceBySolidCutting = 0x23b,
            CreatorEdges = 0x23c,
            CreatorSketch = 0x23d,
            CreatorSketchDimension = 0x23e,
            CreatorSketchCurveThree = 0x23f,
            CreatorSketckCurveAggregation = 0x240,
            CreatorFamilyParameterBySketching = 0x241,
            CreatorFamilyParameterByModelGeometry = 0x242,
            CreatorSolid = 0x243,
            CreatorProperty = 0x244,
            CreatorPropertyAggregation = 0x245,
            CreatorPropertyValue = 0x246,
            CreatorConnector = 0x247,
            CreatorConnectorAttachment = 0x248,
            CreatorConnectorLink = 0x249,
            CreatorConnectorLinkConnectorFail = 0x24a,
            CreatorElement = 0x24b,
            ExtrusionDebossingError = 0x24c,
            ExtrusionEmbossingError = 0x24d,
            ExtrusionExtentDirectionError = 0x24e,
            ExtrusionNewBodyError = 0x24f,
            ExtrusionProfileError = 0x250,
            ExtrusionTaperAngleError = 0x251,
            ExtrusionThroughAllError = 0x252,
            RevolveAxisInvalidError = 0x253,
            RevolveSpinDirectionError = 0x254,
            SweepPathProfileError = 0x255,
            SweepProfileNormalError = 0x256,
            SweepTypeNotSupported = 0x257,
            InvFeatureHealthStatusFailureError = 0x258,
            InvNonSolidError = 0x259,
            UnsupportedFeatureTypeError = 0x25a,
            NoHandlerDefined = 0x25b,
            Fail = 0x25c,
            NotSupportedExchangeEntity = 0x25d,
            SketchArc = 0x25e,
            PROFILE_EXTRACT_ERROR = 0x25f,
            PROFILEPATH_EXTRACT_ERR = 0x260,
            PROFILE_LINE_ERROR = 0x261,
            PROFILE_ARC_ERROR = 0x262,
            PROFILE_CIRCLE_ERROR = 0x263,
            FeatureSketchPathPathError = 0x264,
            PLANAR_FACE_HOSTFEATURE_ERR = 0x265,
            CylindricalFaceExtractor_Default = 0x266,
            RevolvedFace = 0x267,
            UnexpectedDataError = 0x268,
            NoAxisParameter = 0x269,
            ExtractSolidBodyFailed = 0x26a,
            FailedToParseInventorData = 0x26b,
            ExtentTypeNotSupportedAndentTypeNotSupported = 0x26c,
            ExtractRevolutionFailed = 0x26d,
            RevolutionFeature = 0x26e,
            FeatureExtractPatternError = 0x26f,
            FailedToExtractConnectorDefinition = 0x270,
            UnhandledException = 0x271,
            INVENTOR_VALUE_NULL = 0x272,
            ConnectorDefinitionReadError = 0x273,
            ConnectorDefinitionBaseExtractor_DefaultErrorCode = 0x274,
            ConnectorDefinitionBaseExtractor_LocationExtractorFailed = 0x275,
            ConnectorLinkExtractor_DefaultErrorCode = 0x276,
            /// <summary>
            /// ExchangeErrorEnd is 0x277, one past the last error code 0x276. Appending a code here
            /// means raising this marker too, and the gap up to 0x300 leaves room for that.
            /// </summary>
            ExchangeErrorEnd = 0x277,
            /// <summary>
            /// Codes strictly between ExchangeWarningBegin and ExchangeWarningEnd are reported as
            /// Status.Warning.
            /// </summary>
            ExchangeWarningBegin = 0x300,
            /// <summary>
            /// Exchange warning codes run from 0x301 to 0x30b; ExchangeWarningEnd (0x30c) itself
            /// maps to Unknown.
            /// </summary>
            ExtractSketchPlaneFailed = 0x301,
            FailedToExtractReferencePlane = 0x302,
            MissingDependenceError = 0x303,
            IgnoredSweepProfileOrientation = 0x304,
            ExtractAppearanceExtractFailure = 0x305,
            FailedToExtractBody = 0x306,
            ExtractAssetFailed = 0x307,
            CreatorParameterShared = 0x308,
            ExportSurfaceGeometries = 0x309,
            ExportParameterUnit = 0x30a,
            ExportParameterFormula = 0x30b,
            ExchangeWarningEnd = 0x30c
        }

        /// <summary>
        /// Maps a code to its severity through a chain of exclusive range tests, and the first
        /// match returns. The ranges do not overlap, so the order of the tests does not change the
        /// answer. Any value outside every range yields Status.Unknown. This covers a Begin or End
        /// marker, ErrorUndefined, and an integer cast to ErrorCode that names no member.
        /// Status.Normal is never produced here. Example: ErrorExtractFace is 30, which is above
        /// ErrorBegin (2) and below ErrorEnd (0x5c), so the first test returns Error.
        /// </summary>
        public static ErrorDefinitions.Status GetStatus(ErrorDefinitions.ErrorCode errorCode)
        {
            if ((ErrorDefinitions.ErrorCode.ErrorBegin < errorCode) && (errorCode < ErrorDefinitions.ErrorCode.ErrorEnd))
            {
                return ErrorDefinitions.Status.Error;
            }
            if ((ErrorDefinitions.ErrorCode.WarningBegin < errorCode) && (errorCode < ErrorDefinitions.ErrorCode.WarningEnd))
            {
                return ErrorDefinitions.Status.Warning;
            }
            // Ok is a single value, not a block, so it needs its own equality test; at 1 it is
            // below ErrorBegin, so the earlier range tests cannot catch it.
            if (ErrorDefinitions.ErrorCode.Ok == errorCode)
            {
                return ErrorDefinitions.Status.Ok;
            }
            if ((ErrorDefinitions.ErrorCode.InformationBegin < errorCode) && (errorCode < ErrorDefinitions.ErrorCode.InformationEnd))
            {
                return ErrorDefinitions.Status.Information;
            }
            if ((ErrorDefinitions.ErrorCode.FatalBegin < errorCode) && (errorCode < ErrorDefinitions.ErrorCode.FatalEnd))
            {
                return ErrorDefinitions.Status.Fatal;
            }
            if ((ErrorDefinitions.ErrorCode.ExchangeErrorBegin < errorCode) && (errorCode < ErrorDefinitions.ErrorCode.ExchangeErrorEnd))
            {
                return ErrorDefinitions.Status.Error;
            }
            if ((ErrorDefinitions.ErrorCode.ExchangeWarningBegin < errorCode) && (errorCode < ErrorDefinitions.ErrorCode.ExchangeWarningEnd))
            {
                return ErrorDefinitions.Status.Warning;
            }
            // Reached for the markers, for 0, and for values in the gaps between blocks, such as
            // 0x75 to 0xff.
            return ErrorDefinitions.Status.Unknown;
        }

        /// <summary>
        /// Coarse severity returned by GetStatus. The declaration order sets the numeric values,
        /// Unknown 0 through Fatal 6, so comparing statuses by number depends on this order.
        /// Information and Ok sit below Normal.
        /// </summary>
        public enum Status
        {
            /// <summary>
            /// Unknown is 0 and so the default of the enum; GetStatus returns it for every code
            /// outside the defined blocks.
            /// </summary>
            Unknown,
            Information,
            Ok,
            /// <summary>
            /// From Normal on the values rise with severity; a log node ended without errors is Normal.
            /// </summary>
            Normal,
            Warning,
            Error,
            Fatal
        }

        /// <summary>
        /// Serializable record that pairs an element id with a code and free text. It is a struct,
        /// so copies are independent values: changing ErrCode on a copy taken out of a collection
        /// does not change the stored entry.
        /// </summary>
        [Serializable]
        public struct CreatorError
        {
            /// <summary>
            /// Id of the element the code refers to, an unsigned 32-bit value like the element ids
            /// used by the other classes.
            /// </summary>
            public uint ElementId;
            public ErrorDefinitions.ErrorCode ErrCode;
            /// <summary>
            /// Free text with extra detail; the constructor stores its argument here as given, so
            /// it may be null.
            /// </summary>
            public string AdditionalInfomation;

            /// <summary>
            /// Copies the three arguments into the fields without any checks; as a struct
            /// constructor it assigns every field.
            /// </summary>
            public CreatorError(uint elementId, ErrorDefinitions.ErrorCode errCode, string additionalInformation)
            {
                this.ElementId = elementId;
                this.ErrCode = errCode;
                this.AdditionalInfomation = additionalInformation;
            }
        }
    }
}
