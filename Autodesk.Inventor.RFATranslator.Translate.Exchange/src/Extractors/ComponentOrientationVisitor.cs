using Autodesk.Inventor.RFATranslator.Translate.Component;
using System;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// This class implements a transformation visitor for orientation
    /// </summary>
    internal class ComponentOrientationVisitor : IVisitor
    {
        /// <summary>
        /// One matrix is applied to every element this visitor reaches.
        /// </summary>
        private Matrix _transformMatrix;

        /// <summary>
        /// Constructor
        /// </summary>
        public ComponentOrientationVisitor(Matrix transformMatrix)
        {
            _transformMatrix = transformMatrix;
        }

        /// <summary>
        /// Call the actual visit function
        /// </summary>
        public void Visit(dynamic element)
        {
            try
            {
                VisitActual(element);
            }
            catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException)
            {
                // The runtime binder throws this exception when it can't resolve the overloaded method to call
                // We simply want to ignore the error when this occurs and don't do anything
            }
            catch (System.Exception ex)
            {
                // Any other failure is wrapped, so callers see ApplicationException with the cause
                // as its inner exception.
                throw new System.ApplicationException("ComponentOrientationVisitor", ex);
            }
        }

        /// <summary>
        /// This method visits a point object
        /// </summary>
        private void VisitActual(Point point)
        {
            // The transformed copy is written back into the same object, so existing references
            // see the new coordinates.
            Point newPoint = point.TransformBy(_transformMatrix);
            point.X = newPoint.X;
            point.Y = newPoint.Y;
            point.Z = newPoint.Z;
        }

        /// <summary>
        /// This method visits a vector object
        /// </summary>
        private void VisitActual(Vector vector)
        {
            Vector newVector = vector.TransformBy(_transformMatrix);
            vector.X = newVector.X;
            vector.Y = newVector.Y;
            vector.Z = newVector.Z;
        }

        /// <summary>
        /// This method visits a matrix object
        /// </summary>
        private void VisitActual(Matrix matrix)
        {
            // A conjugation: the matrix is expressed in the transformed frame. For a pure
            // translation T by (5,0,0) applied to the identity matrix, the result is T·I·T⁻¹,
            // which is the identity again.
            matrix.MakeEqualTo(_transformMatrix * matrix * _transformMatrix.Inverse());
        }

        /// <summary>
        /// This method visits a unit vector object
        /// </summary>
        private void VisitActual(UnitVector unitVector)
        {
            Vector newVector = unitVector.TransformBy(_transformMatrix);
            // SetValue keeps the value unit length after the transform.
            unitVector.SetValue(newVector);
        }

        /// <summary>
        /// This method visits a line object
        /// </summary>
        private void VisitActual(Line line)
        {
            Line newLine = line.TransformBy(_transformMatrix);
            line.StartPoint = newLine.StartPoint;
            line.EndPoint = newLine.EndPoint;
        }

        private void VisitActual(Arc arc)
        {
            Arc newArc = arc.TransformBy(_transformMatrix);
            // All four properties are copied so the arc's center, plane and end points stay
            // consistent with one another.
            arc.CenterPoint = newArc.CenterPoint;
            arc.Normal = newArc.Normal;
            arc.StartPoint = newArc.StartPoint;
            arc.EndPoint = newArc.EndPoint;
        }

        private void VisitActual(Circle circle)
        {
            Circle newCircle = circle.TransformBy(_transformMatrix);
            circle.Normal = newCircle.Normal;
            circle.Center = newCircle.Center;
        }

        /// <summary>
        /// This method visits a plane object
        /// </summary>
        /// <param name="plane"></param>
        public void VisitActual(Plane plane)
        {
            // The transformed copies are assigned back; only the root point and normal are
            // updated.
            plane.RootPoint = plane.RootPoint.TransformBy(_transformMatrix);
            plane.Normal = plane.Normal.TransformBy(_transformMatrix);
        }

        /// <summary>
        /// This method visits a cylinder object
        /// </summary>
        /// <param name="cylinder"></param>
        public void VisitActual(Cylinder cylinder)
        {
            // Only origin and axis are updated; radius is left as it was.
            cylinder.Origin = cylinder.Origin.TransformBy(_transformMatrix);
            cylinder.Axis = cylinder.Axis.TransformBy(_transformMatrix);
        }

        /// <summary>
        /// This method visits a cone object
        /// </summary>
        /// <param name="cone"></param>
        public void VisitActual(Cone cone)
        {
            // Only origin and axis are updated; the other cone properties are not touched.
            cone.Origin = cone.Origin.TransformBy(_transformMatrix);
            cone.Axis = cone.Axis.TransformBy(_transformMatrix);
        }
    }
}
