// Part of the stand-in for Revit's API: geometry values that compute for real (XYZ, UV, Transform, Plane, BoundingBoxXYZ).
using System;
using System.Globalization;

namespace Autodesk.Revit.DB
{
    public abstract class GeometryObject { }

    public class XYZ
    {
        public XYZ() { }
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        /// <summary>The coordinate by index: 0 X, 1 Y, 2 Z.</summary>
        public double this[int idx]
        {
            get
            {
                switch (idx)
                {
                    case 0: return X;
                    case 1: return Y;
                    case 2: return Z;
                    default: throw new Exceptions.ArgumentOutOfRangeException("idx");
                }
            }
        }

        public static XYZ Zero => new XYZ(0, 0, 0);
        public static XYZ BasisX => new XYZ(1, 0, 0);
        public static XYZ BasisY => new XYZ(0, 1, 0);
        public static XYZ BasisZ => new XYZ(0, 0, 1);

        public XYZ Add(XYZ source) => new XYZ(X + source.X, Y + source.Y, Z + source.Z);
        public XYZ Subtract(XYZ source) => new XYZ(X - source.X, Y - source.Y, Z - source.Z);
        public XYZ Multiply(double value) => new XYZ(X * value, Y * value, Z * value);
        public XYZ Divide(double value) => new XYZ(X / value, Y / value, Z / value);
        public XYZ Negate() => new XYZ(-X, -Y, -Z);
        public double DotProduct(XYZ source) => X * source.X + Y * source.Y + Z * source.Z;
        public XYZ CrossProduct(XYZ source) =>
            new XYZ(Y * source.Z - Z * source.Y, Z * source.X - X * source.Z, X * source.Y - Y * source.X);
        public double GetLength() => Math.Sqrt(DotProduct(this));
        public bool IsZeroLength() => GetLength() == 0;
        public double DistanceTo(XYZ source) => Subtract(source).GetLength();

        public XYZ Normalize()
        {
            double l = GetLength();
            return l == 0 ? Zero : Divide(l);
        }

        public bool IsAlmostEqualTo(XYZ source) => IsAlmostEqualTo(source, 1e-9);

        public bool IsAlmostEqualTo(XYZ source, double tolerance) =>
            Math.Abs(X - source.X) <= tolerance && Math.Abs(Y - source.Y) <= tolerance && Math.Abs(Z - source.Z) <= tolerance;

        /// <summary>The angle between the two vectors, 0 to PI.</summary>
        public double AngleTo(XYZ source)
        {
            double l = GetLength() * source.GetLength();
            return l == 0 ? 0 : Math.Acos(Math.Max(-1, Math.Min(1, DotProduct(source) / l)));
        }

        /// <summary>The angle from this vector to the right one, both projected on the plane of the normal, turning
        /// counterclockwise about the normal: 0 to 2 PI.</summary>
        public double AngleOnPlaneTo(XYZ right, XYZ normal)
        {
            XYZ n = normal.Normalize(), a = Subtract(n.Multiply(DotProduct(n))), b = right.Subtract(n.Multiply(right.DotProduct(n)));
            double angle = Math.Atan2(a.CrossProduct(b).DotProduct(n), a.DotProduct(b));
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }

        public static XYZ operator +(XYZ a, XYZ b) => a.Add(b);
        public static XYZ operator -(XYZ a, XYZ b) => a.Subtract(b);
        public static XYZ operator -(XYZ a) => a.Negate();
        public static XYZ operator *(XYZ a, double v) => a.Multiply(v);
        public static XYZ operator *(double v, XYZ a) => a.Multiply(v);
        public static XYZ operator /(XYZ a, double v) => a.Divide(v);

        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "({0:F9}, {1:F9}, {2:F9})", X, Y, Z);
    }

    public class UV
    {
        public UV() { }
        public UV(double u, double v) { U = u; V = v; }

        public double U { get; }
        public double V { get; }

        public static UV Zero => new UV(0, 0);
        public static UV BasisU => new UV(1, 0);
        public static UV BasisV => new UV(0, 1);

        public UV Add(UV source) => new UV(U + source.U, V + source.V);
        public UV Subtract(UV source) => new UV(U - source.U, V - source.V);
        public UV Multiply(double value) => new UV(U * value, V * value);
        public UV Negate() => new UV(-U, -V);
        public double DotProduct(UV source) => U * source.U + V * source.V;
        public double GetLength() => Math.Sqrt(DotProduct(this));
        public double DistanceTo(UV source) => Subtract(source).GetLength();
        public UV Normalize() { double l = GetLength(); return l == 0 ? Zero : Multiply(1 / l); }
        public bool IsAlmostEqualTo(UV source) => Math.Abs(U - source.U) <= 1e-9 && Math.Abs(V - source.V) <= 1e-9;

        public static UV operator +(UV a, UV b) => a.Add(b);
        public static UV operator -(UV a, UV b) => a.Subtract(b);
        public static UV operator *(UV a, double v) => a.Multiply(v);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F9}, {1:F9})", U, V);
    }

    public class Transform
    {
        Transform(XYZ origin, XYZ x, XYZ y, XYZ z) { Origin = origin; BasisX = x; BasisY = y; BasisZ = z; }

        public XYZ Origin { get; set; }
        public XYZ BasisX { get; set; }
        public XYZ BasisY { get; set; }
        public XYZ BasisZ { get; set; }

        public static Transform Identity => new Transform(XYZ.Zero, XYZ.BasisX, XYZ.BasisY, XYZ.BasisZ);

        public static Transform CreateTranslation(XYZ vector) =>
            new Transform(vector, XYZ.BasisX, XYZ.BasisY, XYZ.BasisZ);

        public static Transform CreateRotation(XYZ axis, double angle) => CreateRotationAtPoint(axis, angle, XYZ.Zero);

        public static Transform CreateRotationAtPoint(XYZ axis, double angle, XYZ origin)
        {
            XYZ a = axis.Normalize();
            double c = Math.Cos(angle), s = Math.Sin(angle);
            Func<XYZ, XYZ> rot = v => v * c + a.CrossProduct(v) * s + a * (a.DotProduct(v) * (1 - c));
            return new Transform(origin - rot(origin), rot(XYZ.BasisX), rot(XYZ.BasisY), rot(XYZ.BasisZ));
        }

        public XYZ OfVector(XYZ vec) => BasisX * vec.X + BasisY * vec.Y + BasisZ * vec.Z;
        public XYZ OfPoint(XYZ point) => Origin + OfVector(point);

        public Transform Multiply(Transform right) =>
            new Transform(OfPoint(right.Origin), OfVector(right.BasisX), OfVector(right.BasisY), OfVector(right.BasisZ));

        public static Transform operator *(Transform left, Transform right) => left.Multiply(right);

        public Transform Inverse
        {
            get
            {
                XYZ a = BasisX, b = BasisY, c = BasisZ;
                double det = a.DotProduct(b.CrossProduct(c));
                XYZ r0 = b.CrossProduct(c) / det, r1 = c.CrossProduct(a) / det, r2 = a.CrossProduct(b) / det;
                return new Transform(
                    new XYZ(-r0.DotProduct(Origin), -r1.DotProduct(Origin), -r2.DotProduct(Origin)),
                    new XYZ(r0.X, r1.X, r2.X), new XYZ(r0.Y, r1.Y, r2.Y), new XYZ(r0.Z, r1.Z, r2.Z));
            }
        }
    }

    public class Plane
    {
        Plane(XYZ origin, XYZ x, XYZ y) { Origin = origin; XVec = x; YVec = y; Normal = x.CrossProduct(y).Normalize(); }

        /// <summary>The pre-2017 constructor: the same plane as CreateByNormalAndOrigin.</summary>
        public Plane(XYZ normal, XYZ origin)
        {
            Plane p = CreateByNormalAndOrigin(normal, origin);
            Origin = p.Origin; XVec = p.XVec; YVec = p.YVec; Normal = p.Normal;
        }

        public XYZ Origin { get; }
        public XYZ Normal { get; }
        public XYZ XVec { get; }
        public XYZ YVec { get; }

        public static Plane CreateByNormalAndOrigin(XYZ normal, XYZ origin)
        {
            XYZ n = normal.Normalize();
            // the arbitrary axis rule: a direction in the plane chosen from the normal alone
            XYZ x = (Math.Abs(n.X) < 1.0 / 64 && Math.Abs(n.Y) < 1.0 / 64 ? XYZ.BasisY : XYZ.BasisZ).CrossProduct(n).Normalize();
            return new Plane(origin, x, n.CrossProduct(x));
        }

        public static Plane CreateByThreePoints(XYZ point1, XYZ point2, XYZ point3)
        {
            XYZ x = (point2 - point1).Normalize();
            XYZ n = x.CrossProduct(point3 - point1).Normalize();
            if (n.IsZeroLength()) throw new Exceptions.ArgumentException("The points are collinear.");
            return new Plane(point1, x, n.CrossProduct(x));
        }

        /// <summary>
        /// This stub only normalizes the two vectors and never checks that they are orthogonal;
        /// Revit's refuses basis vectors that are not unit length and orthogonal.
        /// </summary>
        public static Plane CreateByOriginAndBasis(XYZ origin, XYZ basisX, XYZ basisY) =>
            new Plane(origin, basisX.Normalize(), basisY.Normalize());
    }

    public class BoundingBoxXYZ
    {
        public XYZ Min { get; set; } = XYZ.Zero;
        public XYZ Max { get; set; } = XYZ.Zero;
        public Transform Transform { get; set; } = Transform.Identity;
    }
}
