using System;
using Autodesk.Inventor.RFATranslator.Translate.Component;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    /// <summary>
    /// Geometry on the component model used to turn revolve extents into angles (radians).
    /// </summary>
    internal static class GeometryUtil
    {
        /// <summary>
        /// rotationDir is the way the profile starts to move when turned right-handed about the axis:
        /// axis direction cross the lever from the axis middle to rotateOrigin. True when it points
        /// along the sketch normal.
        /// </summary>
        public static bool IsRotationDirectionIdenticalToSketchPlaneNormal(Line axis, Point rotateOrigin, Vector sketchNormal, out Vector rotationDir)
        {
            Point axisMiddle = axis.StartPoint.TranslateBy(axis.StartPoint.VectorTo(axis.EndPoint).ScaleBy(0.5));
            rotationDir = axis.Direction.CrossProduct(axisMiddle.VectorTo(rotateOrigin)).Normalize();
            return rotationDir.DotProduct(sketchNormal).IsPositive();
        }

        /// <summary>
        /// The angle, 0 to pi, that the profile turns about axisDir in rotationDir until it meets
        /// toPlane; 0 or pi when toPlane is the sketch plane.
        /// </summary>
        public static double CalcAngleBetweenPlaneByDirection(Plane toPlane, Vector rotationDir, Vector axisDir)
        {
            Vector lever = rotationDir.CrossProduct(axisDir).Normalize();
            Vector target = axisDir.CrossProduct(toPlane.Normal).Normalize();
            if (target.DotProduct(rotationDir).IsNegative())
            {
                target = target.ScaleBy(-1.0);
            }
            return Math.Acos(Math.Clamp(lever.DotProduct(target), -1.0, 1.0));
        }
    }
}
