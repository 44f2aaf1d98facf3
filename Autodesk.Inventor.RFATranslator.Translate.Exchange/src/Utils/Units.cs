using System;
using System.Linq;
using Autodesk.Inventor.RFATranslator.Translate.Component;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    /// <summary>
    /// Data or value conversion between Autodesk.Inventor and Autodesk.Revit.
    /// </summary>
    public static class Units
    {
        #region Constants

        /// <summary>
        /// Inch-per-foot.
        /// </summary>
        private const int INCH_PER_FOOT = 12;

        /// <summary>
        /// Foot-per-inch.
        /// </summary>
        private const double FOOT_PER_INCH = 0;

        /// <summary>
        /// Centimeter-per-inch.
        /// </summary>
        private const double CENTIMETER_PER_INCH = 2.54;

        /// <summary>
        /// Inch-per-centimeter.
        /// </summary>
        private const double INCH_PER_CENTIMETER = 0.39370078740157477;

        /// <summary>
        /// Centimeter-per-foot.
        /// </summary>
        private const double CENTIMETER_PER_FOOT = 30.48;

        /// <summary>
        /// Foot-per-centimeter.
        /// </summary>
        private const double FOOT_PER_CENTIMETER = 0.03280839895013123;

        #endregion

        #region Convert value

        /// <summary>
        /// Convert value from centimeter to foot.
        /// </summary>
        /// <param name="centimeter">The specified value in centimeter.</param>
        /// <returns>The converted value in foot.</returns>
        public static double CentimeterToFoot(double centimeter)
        {
            // Example: 30.48 cm times 0.0328084 gives 1 ft; 100 cm gives about 3.2808 ft.
            return centimeter * FOOT_PER_CENTIMETER;
        }

        #endregion

        #region Convert internal datatype

        /// <summary>
        /// Convert a length value from Inventor to Revit database unit.
        /// </summary>
        /// <param name="value">A specified value with length dimension.</param>
        /// <returns>The converted value.</returns>
        public static double ConvertLengthToRevitDatabaseUnit(this double value)
        {
            // Inventor lengths are taken to be in centimetres and Revit's database length unit in
            // feet, so this is the only conversion applied to lengths.
            return CentimeterToFoot(value);
        }

        /// <summary>
        /// Convert Inventor LengthValue to Revit database length unit.
        /// </summary>
        /// <param name="lenValue">The Inventor LengthValue.</param>
        public static void ConvertToRevitDatabaseUnit(this LengthValue lenValue)
        {
            // Converts in place; calling it twice on the same value shrinks it by the factor
            // again.
            lenValue.Value = ConvertLengthToRevitDatabaseUnit(lenValue.Value);
        }

        /// <summary>
        /// Convert Inventor point to Revit database unit.
        /// </summary>
        /// <param name="point">The specified Inventor point.</param>
        public static void ConvertToRevitDatabaseUnit(this Point point)
        {
            // Each coordinate is scaled independently, so the point moves toward the origin by the
            // same factor on every axis.
            point.X = ConvertLengthToRevitDatabaseUnit(point.X);
            point.Y = ConvertLengthToRevitDatabaseUnit(point.Y);
            point.Z = ConvertLengthToRevitDatabaseUnit(point.Z);
        }

        /// <summary>
        /// Convert Inventor vector to Revit database unit.
        /// </summary>
        /// <param name="vector">The specified Inventor vector.</param>
        /// <returns>The converted Inventor vector.</returns>
        public static Vector ConvertToRevitDatabaseUnit(this Vector vector)
        {
            // The vector is changed in place and also returned, so callers may chain it; a
            // direction vector passed here loses its length too.
            vector.X = ConvertLengthToRevitDatabaseUnit(vector.X);
            vector.Y = ConvertLengthToRevitDatabaseUnit(vector.Y);
            vector.Z = ConvertLengthToRevitDatabaseUnit(vector.Z);
            return vector;
        }

        /// <summary>
        /// Convert Inventor matrix to Revit database unit.
        /// </summary>
        /// <param name="matrix">The specified Inventor matrix.</param>
        /// <returns>The converted Inventor matrix.</returns>
        public static Matrix ConvertToRevitDatabaseUnit(this Matrix matrix)
        {
            // Only the translation is a length; rotation parts of the matrix are unitless and stay
            // as they are.
            matrix.Translation = ConvertToRevitDatabaseUnit(matrix.Translation);

            return matrix;
        }
        /// <summary>
        /// Convert Inventor line to Revit database unit.
        /// </summary>
        /// <param name="line">The specified Inventor line.</param>
        public static void ConvertToRevitDatabaseUnit(this Line line)
        {
            // Both end points are converted in place; a point shared with another curve would be
            // scaled twice.
            line.StartPoint.ConvertToRevitDatabaseUnit();
            line.EndPoint.ConvertToRevitDatabaseUnit();
        }

        /// <summary>
        /// Convert Inventor arc to Revit database unit.
        /// </summary>
        /// <param name="arc">The specified Inventor arc.</param>
        public static void ConvertToRevitDatabaseUnit(this Arc arc)
        {
            // The normal is a direction and is left unscaled; only the three points carry lengths.
            arc.StartPoint.ConvertToRevitDatabaseUnit();
            arc.EndPoint.ConvertToRevitDatabaseUnit();
            arc.CenterPoint.ConvertToRevitDatabaseUnit();
        }

        /// <summary>
        /// Convert Inventor circle to Revit database unit.
        /// </summary>
        /// <param name="circle">The specified Inventor circle.</param>
        public static void ConvertToRevitDatabaseUnit(this Circle circle)
        {
            circle.Center.ConvertToRevitDatabaseUnit();
            // Radius is a length and must be scaled along with the centre, or the circle would
            // keep its centimetre size.
            circle.Radius = ConvertLengthToRevitDatabaseUnit(circle.Radius);
        }
        /// <summary>
        /// Convert Inventor plane to Revit database unit.
        /// </summary>
        /// <param name="plane">The specified Inventor plane.</param>
        public static void ConvertToRevitDatabaseUnit(this Plane plane)
        {
            // Only the root point is a length; the plane's orientation is unitless.
            plane.RootPoint.ConvertToRevitDatabaseUnit();
        }

        /// <summary>
        /// Convert Inventor cylinder to Revit database unit.
        /// </summary>
        /// <param name="cylinder">The specified Inventor cylinder.</param>
        public static void ConvertToRevitDatabaseUnit(this Cylinder cylinder)
        {
            cylinder.Origin.ConvertToRevitDatabaseUnit();
            // Origin and radius are the only length members converted here.
            cylinder.Radius = ConvertLengthToRevitDatabaseUnit(cylinder.Radius);
        }
            

        /// <summary>
        /// Convert Inventor cone to Revit database unit.
        /// </summary>
        /// <param name="cone">The specified Inventor cone.</param>
        public static void ConvertToRevitDatabaseUnit(this Cone cone)
        {
            cone.Origin.ConvertToRevitDatabaseUnit();
            // Only origin and radius are scaled; any angle of the cone stays unchanged.
            cone.Radius = ConvertLengthToRevitDatabaseUnit(cone.Radius);
        }
        #endregion
    }
}
