/*
 * Models a ray as point = Origin + lambda * Direction and finds where it meets planar surfaces and
 * rooms. IntersectsWith(Surface) solves the plane equation for lambda. The room overloads call it
 * for each face with forward-only lambda, keep the hits that the face contains, and pick the
 * nearest. IntersectionRay wraps that hit as a new ray from the same origin. Only the constructors
 * set Target; it does not follow later changes to Origin or Direction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Photometry.Raytracing
{
    /// <summary>
    /// This class represents a ray from an start point in a specific direction
    /// </summary>
    public class Ray
    {
        /// <summary>
        /// The origin of the ray
        /// </summary>
        public Point Origin { get => _origin;
            set
            {
                if (_origin != value)
                {
                    _origin = value;
                }
            }
        }
        /// <summary>
        /// The direction vector of the ray
        /// </summary>
        public Vector Direction { get => _direction;
            set
            {
                if (_direction != value)
                {
                    _direction = value;
                }
            }
        }
        /// <summary>
        /// The target of the ray (for information purpose only)
        /// </summary>
        public Point Target { get => _target;
            set
            {
                if (_target != value)
                {
                    _target = value;
                }
            }
        }

        /// <summary>
        /// A default ray starts at (0, 0, 0) with direction (1, 1, 1); Target stays unset.
        /// </summary>
        Point _origin = new Point(0, 0, 0);
        Vector _direction = new Vector(1d, 1, 1);
        Point _target;

        /// <summary>
        /// Constructor for rays
        /// </summary>
        public Ray()
        {

        }
        /// <summary>
        /// Constructor for rays
        /// </summary>
        /// <param name="origin">The origin point of the ray</param>
        /// <param name="direction">The direction vector of the ray</param>
        public Ray(Point origin, Vector direction)
        {
            this._origin = origin;
            this._direction = direction;
            // Target is the point at lambda 1.
            this._target = origin + direction;
        }
        /// <summary>
        /// Constructor for rays
        /// </summary>
        /// <param name="origin">The origin point of the ray</param>
        /// <param name="direction">The target point of the ray</param>
        public Ray(Point origin, Point target)
        {
            this._origin = origin;
            // Direction spans from origin to target, so lambda 0 is the origin, 0.5 the midpoint
            // and 1 the target.
            this._direction = target - origin;
            this._target = target;
        }
        /// <summary>
        /// Return the point at lambda * direction vector
        /// </summary>
        /// <param name="lambda">The lambda for the ray direction </param>
        /// <returns></returns>
        public Point GetPoint(double lambda)
        {
            return Origin + (lambda * Direction);
        }
        /// <summary>
        /// Returns the ray vector which is lambda times the direction vector
        /// </summary>
        /// <param name="lambda">The lambda of the ray to scale the direction vector</param>
        /// <returns></returns>
        public Vector GetVector(double lambda)
        {
            return lambda * Direction;
        }
        public Point GetPointAbsX(double x)
        {
            Point point = new Point();
            
            // Solves Origin.X + lambda * Direction.X = x: origin x 1, direction x 2 and x 5 give
            // lambda 2. A zero Direction.X makes lambda infinite or NaN.
            double lambda = (x-Origin.X) / Direction.X;
            return GetPoint(lambda);
        }
        public Point GetPointAbsY(double y)
        {
            Point point = new Point();
            double lambda = (y - Origin.Y) / Direction.Y;
            return GetPoint(lambda);
        }
        public Point GetPointAbsZ(double z)
        {
            Point point = new Point();
            double lambda = (z - Origin.Z) / Direction.Z;
            return GetPoint(lambda);
        }

        public Point IntersectsWith(Room room)
        {
            Surface surface;
            Point point;
            IntersectsWith(room, out point, out surface);
            return point;

        }
        public bool IntersectsWith(Room room, out Point intersectionpoint, out Surface intersectionsurface)
        {
            bool intersect = false;
            intersectionpoint = null;
            intersectionsurface = null;
            try
            {
                List<Point> intersectionpoints = new List<Point>();
                List<Surface> intersectedsurfaces = new List<Surface>();
                List<double> distances = new List<double>();
                // Only forward hits count, and a hit on a face's plane is kept only if the face
                // itself contains it.
                foreach (Surface surface in room.Faces)
                {

                    Point u = IntersectsWith(surface, false);
                    if (u != Point.Infinity && surface.Contains(u))
                    {
                        intersectionpoints.Add(u);
                        Vector v = new Vector(this.Origin, u);
                        double r = v.r;
                        distances.Add(r);
                        intersectedsurfaces.Add(surface);

                    }

                }
                if (distances.Count == 0)
                {
                    intersect = false;
                }
                else
                {
                    // The nearest hit wins. On equal distances, as at an edge shared by two faces,
                    // IndexOf picks the face listed first in room.Faces.
                    double mindist = distances.Min();
                    int index = distances.IndexOf(mindist);
                    intersectionpoint = intersectionpoints[index];
                    intersectionsurface = intersectedsurfaces[index];
                    intersect= true;
                }

            }
            catch (Exception ex)
            {
                string en = ex.Message;
                // An exception is reported as no intersection.
                intersect = false;
            }
            return intersect;

        }
        public Ray IntersectionRay(Room room)
        {

            // IntersectsWith returns null when no face is hit. Both null and Point.Infinity give a
            // ray with direction Vector.Null.
            Point u = IntersectsWith(room);
            if (!(u is null) && u != Point.Infinity)
                return new Ray(Origin, u);
            else
                return new Ray(Origin, Vector.Null);
        }
        public Ray IntersectionRay(Room room, out Point intersectionpoint, out Surface intersectionsurface)
        {

            if (IntersectsWith(room, out intersectionpoint, out intersectionsurface))
                return new Ray(Origin, intersectionpoint - Origin);
            else
                return new Ray(Origin, Vector.Null);
        }
        public Point IntersectsWith(Surface face, bool allownegativelambda = true)
        {
            Point intersectionpoint = new Point(0, 0, 0);

            try
            {
                // CoordinateForm is read as {a, b, c, d} for the plane a x + b y + c z = d.
                // Putting Origin + lambda * Direction into it gives lambda = (d - n·Origin) /
                // (n·Direction). For the plane z = 3, origin (0, 0, 1) and direction (0, 0, 2):
                // lambda = 2 / 2 = 1, and the hit is (0, 0, 3).
                double[] surfacePlane = face.CoordinateForm;
                Vector surfaceNormal = new Vector(surfacePlane[0], surfacePlane[1], surfacePlane[2]);

                double startx = Origin.X;
                double dirx = surfaceNormal.X;
                double starty = Origin.Y;
                double diry = surfaceNormal.Y;
                double startz = Origin.Z;
                double dirz = surfaceNormal.Z;

                double differenceConstant = surfacePlane[3] - (startx * dirx + starty * diry + startz * dirz);
                double helpingVariable = Direction.X * surfaceNormal.X + Direction.Y * surfaceNormal.Y + Direction.Z * surfaceNormal.Z;
                //Analytic solution of the intersection: surfaceNormal * RayPoint = surfaceNormal * surface
                if (differenceConstant == 0 | helpingVariable == 0)
                {
                    // A parallel ray lying in the plane returns face.Origin; a parallel ray off
                    // the plane gets Point.Infinity. A non-parallel ray starting exactly on the
                    // plane also gets Point.Infinity, so the face a ray starts from is not counted
                    // as hit.
                    if (differenceConstant == 0 && helpingVariable == 0)
                    {
                        return (Point)face.Origin;
                    }
                    else
                    {
                        return Point.Infinity;
                    }
                }
                double lambda = differenceConstant / helpingVariable;
                // With allownegativelambda false, a plane behind the origin (lambda < 0) gives
                // Point.Infinity.
                if (!allownegativelambda)
                {
                    if (lambda < 0)
                    {
                        intersectionpoint = Point.Infinity;
                    }
                    else
                    {
                        intersectionpoint = GetPoint(lambda);
                    }
                }
                else
                {
                    intersectionpoint = GetPoint(lambda);

                }

            }
            catch (Exception ex)
            {
                // On an exception, the initial (0, 0, 0) is returned.
                string en = ex.Message;

            }
            return intersectionpoint;
        }
        public Point IntersectWith(Surface face, out double lambda, bool allownegativelambda = true)
        {
            lambda = 0;
            Point intersectionPoint = this.IntersectsWith(face, allownegativelambda);
            if (intersectionPoint == Point.Infinity)
                return intersectionPoint;
            Vector vec = intersectionPoint - this.Origin;
            // Takes lambda from the first axis that yields a number. A component that is zero in
            // both vec and Direction gives 0/0 = NaN and moves on to the next axis. So the hit (0,
            // 0, 3) from (0, 0, 1) along (0, 0, 2) gets lambda 1 from z. lambda stays 0 when there
            // is no hit.
            lambda = vec[0] / Direction[0];
            if (double.IsNaN(lambda))
                lambda = vec[1] / Direction[1];
            if(double.IsNaN(lambda))
                lambda = vec[2] / Direction[2];
            return intersectionPoint;
        }
    }
}
