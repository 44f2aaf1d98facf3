/*
 * Builds the neutral BIM component description from an Inventor one. A new description from the
 * factory gets the family type. Only a user coordinate system orientation also gets an orientation
 * matrix, built from the system's origin and axes (converted through the point and vector
 * extractors) and then inverted. Extract opens a log node and closes it in a finally block, so the
 * node is closed whether the read succeeds or throws.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// Extracts the BIM component description: the family type, and the orientation transform that a
    /// user coordinate system orientation gives.
    /// </summary>
    internal class BIMComponentDescriptionExtractor : IBIMComponentDescriptionExtractor
    {
        private IBIMComponentDescriptionFactory _descriptionFactory;
        private IPointExtractor _pointExtractor;
        private IVectorExtractor _vectorExtractor;
        private IExtractorLogWriter _logWriter;

        public BIMComponentDescriptionExtractor(IElementRegister elementRegister,
                                                IParameterFactory parameterFactory,
                                                IBIMComponentDescriptionFactory descriptionFactory,
                                                IPointExtractor pointExtractor,
                                                IVectorExtractor vectorExtractor,
                                                IParameterUtils paramUtils,
                                                IExtractorLogWriter logWriter)
        {
            _descriptionFactory = descriptionFactory;
            _pointExtractor = pointExtractor;
            _vectorExtractor = vectorExtractor;
            _logWriter = logWriter;
        }

        public Component.BIMComponentDescription Extract(ParameterManager parameterManager,
            global::Inventor.BIMComponentDescription invDescription, global::Inventor.Document invDocument, int nRCEVer)
        {
            _logWriter.StartLog("BIMComponentDescription", invDescription);
            try
            {
                Component.BIMComponentDescription description = _descriptionFactory.CreateBIMComponentDescription();
                description.FamilyType = invDescription.FamilyType;
                // For any other orientation type, OrientationTransform is not set here and keeps
                // whatever the factory gave it.
                if (invDescription.OrientationType == global::Inventor.BIMComponentOrientationTypeEnum.kBIMComponentUserCoordinateSystem)
                {
                    description.OrientationTransform = ExtractOrientation(invDescription.UserCoordinateSystemOrientation.Transformation);
                }
                return description;
            }
            finally
            {
                _logWriter.EndLog();
            }
        }

        /// <summary>
        /// The user coordinate system's frame becomes the family's frame, so model geometry is
        /// transformed by the inverse of the system's transformation.
        /// </summary>
        private Matrix ExtractOrientation(global::Inventor.Matrix invTransformation)
        {
            // GetCoordinateSystem splits the transformation into an origin and three axis vectors,
            // which are converted to the export types before the frame is rebuilt.
            invTransformation.GetCoordinateSystem(out var invOrigin, out var invXAxis, out var invYAxis, out var invZAxis);
            Point origin = _pointExtractor.Extract(invOrigin);
            Vector[] axes = { _vectorExtractor.Extract(invXAxis), _vectorExtractor.Extract(invYAxis), _vectorExtractor.Extract(invZAxis) };
            Matrix frame = new Matrix { Translation = new Vector { X = origin.X, Y = origin.Y, Z = origin.Z } };
            // Each axis fills one column of the upper 3x3 block, with the X axis in column 0, so
            // the frame maps family coordinates into model coordinates.
            for (int column = 0; column < 3; column++)
            {
                frame[0, column] = axes[column].X;
                frame[1, column] = axes[column].Y;
                frame[2, column] = axes[column].Z;
            }
            // Example: origin (10, 0, 0) with the model's own axes gives a frame that shifts by
            // +10 along X. Its inverse shifts by -10, so the model point (10, 0, 0) becomes the
            // family origin.
            return frame.Inverse();
        }
    }
}
