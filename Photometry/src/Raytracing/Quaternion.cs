using System;
using Photometry.Utilities;

namespace Photometry.Raytracing
{
    /// <summary>
    /// Quaternion Real + ImagX·i + ImagY·j + ImagZ·k. As a direction the real part holds the
    /// intensity and the imaginary part the direction; as a rotator it is a unit quaternion.
    /// </summary>
    public class Quaternion
    {
        private double _real;
        public double Real
        {
            get { return _real; }
        }
        private double _imagX;
        public double ImagX
        {
            get { return _imagX; }
        }
        private double _imagY;
        public double ImagY
        {
            get { return _imagY; }
        }
        private double _imagZ;
        public double ImagZ
        {
            get { return _imagZ; }
        }

        public static Quaternion Identity
        {
            get { return new Quaternion(1, 0, 0, 0); }
        }

        public Quaternion()
            : this(1, 0, 0, 0)
        {
        }
        public Quaternion(double real, double x, double y, double z)
        {
            _real = real;
            _imagX = x;
            _imagY = y;
            _imagZ = z;
        }

        private Quaternion Conjugate
        {
            get { return new Quaternion(Real, -ImagX, -ImagY, -ImagZ); }
        }

        /// <summary>
        /// Hamilton product a·b
        /// </summary>
        private static Quaternion Multiply(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.Real * b.Real - a.ImagX * b.ImagX - a.ImagY * b.ImagY - a.ImagZ * b.ImagZ,
                a.Real * b.ImagX + a.ImagX * b.Real + a.ImagY * b.ImagZ - a.ImagZ * b.ImagY,
                a.Real * b.ImagY - a.ImagX * b.ImagZ + a.ImagY * b.Real + a.ImagZ * b.ImagX,
                a.Real * b.ImagZ + a.ImagX * b.ImagY - a.ImagY * b.ImagX + a.ImagZ * b.Real);
        }

        public static Quaternion operator *(Quaternion q, double factor)
        {
            return new Quaternion(q.Real * factor, q.ImagX * factor, q.ImagY * factor, q.ImagZ * factor);
        }

        /// <summary>
        /// Right-handed rotation by degrees about axis: (cos θ/2, n·sin θ/2). A zero axis gives Identity.
        /// </summary>
        public static Quaternion CreateRotationQuaternion(Vector axis, double degrees)
        {
            if (axis.Length == 0.0)
            {
                return Identity;
            }
            Vector n = axis.Normalized;
            double half = Trigonometry.Radian(degrees) / 2.0;
            double s = Math.Sin(half);
            return new Quaternion(Math.Cos(half), n.X * s, n.Y * s, n.Z * s);
        }

        /// <summary>
        /// this·p·conj(this): keeps the real part of p and rotates its imaginary part.
        /// </summary>
        public Quaternion RotateQuaternion(Quaternion p)
        {
            return Multiply(Multiply(this, p), this.Conjugate);
        }

        /// <summary>
        /// Rotation that turns +z onto forward and +y towards up.
        /// </summary>
        public static Quaternion LookRotation(Vector forward, Vector up)
        {
            Vector f = forward.Normalized;
            Vector r = Vector.CrossProduct(up, f);
            if (r.Length == 0.0)
            {
                return FromVectors(new Vector(0, 0, 1), forward);
            }
            r = r.Normalized;
            Vector u = Vector.CrossProduct(f, r);
            // rotation matrix with the columns r, u, f
            double trace = r.X + u.Y + f.Z;
            if (trace > 0)
            {
                double s = Math.Sqrt(trace + 1.0) * 2;
                return new Quaternion(s / 4, (u.Z - f.Y) / s, (f.X - r.Z) / s, (r.Y - u.X) / s);
            }
            if (r.X > u.Y && r.X > f.Z)
            {
                double s = Math.Sqrt(1.0 + r.X - u.Y - f.Z) * 2;
                return new Quaternion((u.Z - f.Y) / s, s / 4, (u.X + r.Y) / s, (f.X + r.Z) / s);
            }
            if (u.Y > f.Z)
            {
                double s = Math.Sqrt(1.0 + u.Y - r.X - f.Z) * 2;
                return new Quaternion((f.X - r.Z) / s, (u.X + r.Y) / s, s / 4, (f.Y + u.Z) / s);
            }
            double t = Math.Sqrt(1.0 + f.Z - r.X - u.Y) * 2;
            return new Quaternion((r.Y - u.X) / t, (f.X + r.Z) / t, (f.Y + u.Z) / t, t / 4);
        }

        /// <summary>
        /// Turns the rotation from towards to by at most maxDegrees.
        /// </summary>
        public static Quaternion RotateTowards(Quaternion from, Quaternion to, double maxDegrees)
        {
            Quaternion delta = Multiply(to, from.Conjugate);
            if (delta.Real < 0)
            {
                delta = delta * -1.0;
            }
            double degrees = Trigonometry.Degree(2.0 * Math.Acos(Math.Min(1.0, delta.Real)));
            if (degrees <= maxDegrees)
            {
                return to;
            }
            return Multiply(CreateRotationQuaternion(new Vector(delta.ImagX, delta.ImagY, delta.ImagZ), maxDegrees), from);
        }

        /// <summary>
        /// Shortest rotation that turns the direction from onto the direction to.
        /// </summary>
        public static Quaternion FromVectors(Vector from, Vector to)
        {
            Vector axis = Vector.CrossProduct(from, to);
            double degrees = Vector.IntersectionAngleDeg(from, to);
            if (axis.Length == 0.0 && degrees > 90)
            {
                // opposite directions: any axis perpendicular to from
                axis = Vector.CrossProduct(from, new Vector(1, 0, 0));
                if (axis.Length == 0.0)
                {
                    axis = Vector.CrossProduct(from, new Vector(0, 1, 0));
                }
            }
            return CreateRotationQuaternion(axis, degrees);
        }
    }
}
