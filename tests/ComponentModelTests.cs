namespace RFATranslator.Tests
{
    using System;
    using System.Linq;
    using Autodesk.Inventor.RFATranslator.Translate.Component;
    using Xunit;

    public class ComponentModelTests
    {
        private static Point P(double x, double y, double z) => new Point { X = x, Y = y, Z = z };

        private static Vector V(double x, double y, double z) => new Vector { X = x, Y = y, Z = z };

        [Fact]
        public void GeometryEqualityUsesTheTolerance()
        {
            // Points 5e-7 apart count as equal and points 2e-6 apart do not, so the tolerance lies
            // between the two.
            Assert.True(P(1, 2, 3).IsEqualTo(P(1 + 5e-7, 2, 3)));
            Assert.False(P(1, 2, 3).IsEqualTo(P(1 + 2e-6, 2, 3)));
            var arc = new Arc { StartPoint = P(1, 0, 0), EndPoint = P(0, 1, 0), CenterPoint = P(0, 0, 0), Normal = V(0, 0, 1) };
            // This is the same quarter arc traced the other way. The opposite normal has length 2,
            // which shows that only its direction matters.
            var reversed = new Arc { StartPoint = P(0, 1, 0), EndPoint = P(1, 0, 0), CenterPoint = P(0, 0, 0), Normal = V(0, 0, -2) };
            Assert.Equal(Geometry.IntersectType.Equal, arc.Intersect(reversed));
            // With the ends swapped and the normal unchanged, this is the other 270 degree arc,
            // not the same one.
            Assert.Equal(Geometry.IntersectType.Unknown, arc.Intersect(new Arc { StartPoint = P(0, 1, 0), EndPoint = P(1, 0, 0), CenterPoint = P(0, 0, 0), Normal = V(0, 0, 1) }));
            var plane = new Plane { RootPoint = P(0, 0, 1), Normal = V(0, 0, 1) };
            // The normals are opposite and the root heights differ by 5e-7, which is within
            // tolerance, so the planes are equal.
            Assert.Equal(Geometry.IntersectType.Equal, plane.Intersect(new Plane { RootPoint = P(5, 3, 1 + 5e-7), Normal = V(0, 0, -1) }));
            // The distance is signed: z = -2 lies 3 below the plane at z = 1, against its normal.
            Assert.Equal(-3.0, plane.DistanceTo(P(9, 9, -2)), 9);

            // A clone is deep, and a face keeps a loop only when it differs from the last one.
            var loop = new EdgeLoop();
            loop.Edges.Add(new Line { StartPoint = P(0, 0, 0), EndPoint = P(1, 0, 0) });
            var copy = new EdgeLoop();
            copy.Edges.Add(loop.Edges[0].Clone() as Geometry);
            ((Line)copy.Edges[0]).EndPoint.X = 1 + 5e-7;
            Assert.Equal(1.0, ((Line)loop.Edges[0]).EndPoint.X);
            var face = new PlanarFace();
            face.AddOuterLoopGeneration(loop);
            // The copy's end is only 5e-7 off, within tolerance, so it matches the last loop and
            // is not kept. After moving the end to 2, the third call adds a loop, giving 2.
            face.AddOuterLoopGeneration(copy);
            ((Line)copy.Edges[0]).EndPoint.X = 2;
            face.AddOuterLoopGeneration(copy);
            Assert.Equal(2, face.OuterLoopGenerations.Count());
        }

        [Fact]
        public void MatrixTransformsAndInverts()
        {
            // 90 degrees about Z, then a move by (10, 0, 0).
            var m = new Matrix { [0, 0] = 0, [0, 1] = -1, [1, 0] = 1, [1, 1] = 0, Translation = V(10, 0, 0) };
            // (1, 0, 0) turns to (0, 1, 0), then the move gives (10, 1, 0).
            Assert.True(P(1, 0, 0).TransformBy(m).IsEqualTo(P(10, 1, 0)));
            // Vectors take the rotation but not the translation.
            Assert.True(V(1, 0, 0).TransformBy(m).IsEqualTo(V(0, 1, 0)));
            Assert.True(P(10, 1, 0).TransformBy(m.Inverse()).IsEqualTo(P(1, 0, 0)));
            Assert.True((m * m.Inverse()).IsIdentityMatrix());
            Assert.False(m.IsIdentityMatrix());
            // The axis runs through (1, 0, 0) along z, and its length of 3 does not matter. (2, 0,
            // 5) is 1 out along x, so a quarter turn puts it at (1, 1, 5).
            Assert.True(P(2, 0, 5).RotateBy(V(0, 0, 3), P(1, 0, 0), Math.PI / 2).IsEqualTo(P(1, 1, 5)));
            Assert.True(V(1, 0, 0).RotateBy(V(0, 0, 1), Math.PI).IsEqualTo(V(-1, 0, 0)));

            var part = new Part();
            // Without a BIMComponentDescription the vector comes back unchanged.
            Assert.True(part.TransformByOrientation(V(0, 0, 1)).IsEqualTo(V(0, 0, 1)));
            part.BIMComponentDescription = new BIMComponentDescription { OrientationTransform = new Matrix { [1, 1] = 0, [1, 2] = -1, [2, 1] = 1, [2, 2] = 0, Translation = V(7, 7, 7) } };
            // Row 1 gives y' = -z and row 2 gives z' = y, so y turns to z. The translation of 7
            // has no effect on a vector.
            Assert.True(part.TransformByOrientation(V(0, 1, 0)).IsEqualTo(V(0, 0, 1)));
        }

        [Fact]
        public void RegistryFindsElementsByIdAndType()
        {
            var manager = new ElementManager();
            var plane = new ReferencePlane { Id = 1, Plane = new Plane { RootPoint = P(0, 0, 0), Normal = V(0, 0, 1) } };
            manager.RegisterElement(plane);
            Assert.Same(plane, manager.FindElement(1));
            Assert.Same(plane, manager.FindElement<PlanarEntity>(1));
            // A type that does not match gives null, just as an unknown id does.
            Assert.Null(manager.FindElement<PlanarFace>(1));
            Assert.Null(manager.FindElement<Parameter>(2));
            Assert.Null(manager.FindElement(2));
            Assert.Equal(1u, plane.AlignedRefPlaneId);
        }

        [Fact]
        public void ParametersLinkDependentsAndNormalizeNames()
        {
            var manager = new ParameterManager();
            Parameter Add(uint id, string name, string expression)
            {
                // Only parameters with an expression are marked as formulas.
                var p = new Parameter { Id = id, Name = name, Expression = expression, IsFormulaExpression = expression != null };
                manager.AddParameter(p);
                return p;
            }
            var width = Add(1, "Wid:th", null);
            var d1 = Add(2, "d1", "Wid:th * 2 ul");
            var copy = Add(3, "Width", "d1 + d1 / 2");
            Add(4, "{}", null);
            manager.ResolveDependents();
            Assert.Equal(new uint[] { 3 }, d1.Dependents);
            // d1 refers to "Wid:th", yet width gets no dependent from it, while copy's use of d1
            // does register.
            Assert.Empty(width.Dependents);
            width.AddDependent(d1);

            // "d1" is already taken, so an index is appended. "Length" is free and stays as it is.
            Assert.Equal("d11", manager.GetValidParameterNameWithIndex("d1"));
            Assert.Equal("Length", manager.GetValidParameterNameWithIndex("Length"));

            manager.NormalizeParameterNames();
            // "Wid:th" loses its colon to become "Width", so the existing "Width" becomes
            // "Width1", and "{}" becomes "Parameter".
            Assert.Equal(new[] { "Width", "d1", "Width1", "Parameter" }, manager.Parameters.Select(p => p.Name));
            // Expressions follow the rename.
            Assert.Equal("Width * 2 ul", d1.Expression);
            Assert.Equal("d1 + d1 / 2", copy.Expression);
        }
    }
}
