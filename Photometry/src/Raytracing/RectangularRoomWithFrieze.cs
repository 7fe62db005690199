/*
 * Models a box-shaped room whose walls stop below the ceiling, with a frieze band running round
 * the room between the wall tops and the ceiling. GeneratePoints yields twelve corners in three
 * rings of four, and GenerateFaces uses them to build ten surfaces. The four walls, floor and
 * ceiling come first and take their names from FaceDirections; the four friezes follow.
 * AssignReflectances relies on that face order, so it needs the faces built from these points
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Photometry.Utilities;
using Photometry.Raytracing;
using System.Diagnostics;

namespace Photometry.Raytracing
{
    public class RectangularRoomWithFrieze : Room
    {
        #region Properties

        /// <summary>
        /// Depth of the frieze band below the room top; the third ring of corners sits at Height
        /// minus this value.
        /// </summary>
        private double _friezeHeight;
        public double FriezeHeight 
        {
            get
            {
                return _friezeHeight;
            }
            set
            {
                _friezeHeight = value;
            }
        }


        /// <summary>
        /// H less the frieze height; for example H = 3.0 and FriezeHeight = 0.5 give 2.5.
        /// </summary>
        public override double Lph
        {
            get { return this.H - FriezeHeight; }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Corners are offset by Position: indices 0-3 lie at floor level, 4-7 at Height, and 8-11
        /// at the frieze edge. Each ring runs in the same order, origin, +Width, +Width+Length,
        /// +Length, and GenerateFaces picks corners by these indices.
        /// </summary>
        public override List<Point> GeneratePoints()
        {
            List<Point> points = new List<Point>();

            points.Add(Position + new double[] { 0.0, 0.0, 0.0 });
            points.Add(Position + new double[] { Width, 0.0, 0.0 });
            points.Add(Position + new double[] { Width, Length, 0.0 });
            points.Add(Position + new double[] { 0.0, Length, 0.0 });

            points.Add(Position + new double[] { 0.0, 0.0, Height });
            points.Add(Position + new double[] { Width, 0.0, Height });
            points.Add(Position + new double[] { Width, Length, Height });
            points.Add(Position + new double[] { 0.0, Length, Height });

            points.Add(Position + new double[] { 0.0, 0.0, Height - FriezeHeight });
            points.Add(Position + new double[] { Width, 0.0, Height - FriezeHeight });
            points.Add(Position + new double[] { Width, Length, Height - FriezeHeight});
            points.Add(Position + new double[] { 0.0, Length, Height - FriezeHeight });
            
            return points;
        }

        /// <summary>
        /// Faces 0-5 are named by casting the running count to FaceDirections, so their order fixes
        /// their names. Faces 4 and 5 are the planes at z = 0 and z = Height. Each frieze joins one
        /// frieze-edge side to the matching top side.
        /// </summary>
        public override List<Surface> GenerateFaces(List<Point> points)
        {
            List<Surface> faces = new List<Surface>();

            // Side Walls
            faces.Add(new Surface(points[0], points[8], points[9], points[1], "" + (FaceDirections)faces.Count));
            // The walls reach only from the floor to the frieze edge (points 8-11), not to the
            // ceiling; like the other faces their normals point into the room.
            faces.Add(new Surface(points[1], points[9], points[10], points[2], "" + (FaceDirections)faces.Count));
            faces.Add(new Surface(points[2], points[10], points[11], points[3], "" + (FaceDirections) faces.Count));
            faces.Add(new Surface(points[3], points[11], points[8], points[0], "" + (FaceDirections)faces.Count));
            faces.Add(new Surface(points[0], points[1], points[3], points[2], "" + (FaceDirections)faces.Count));
            faces.Add(new Surface(points[4], points[7], points[5], points[6], "" + (FaceDirections)faces.Count));
            faces.Add(new Surface(points[8], points[4], points[9], points[5], "Front Frieze"));
            faces.Add(new Surface(points[9], points[5], points[10], points[6], "Right Frieze"));
            faces.Add(new Surface(points[10], points[6], points[11], points[7], "Back Frieze"));
            faces.Add(new Surface(points[11], points[7], points[8], points[4], "Left Frieze"));
            return faces;
        }
        /// <summary>
        /// True only when the point compares at or above MinPoint and at or below MaxPoint.
        /// </summary>
        public override Boolean ContainsPoint(Point point)
        {
            Boolean contains = false;

            if (point >= this.MinPoint)
            {
                if (point <= this.MaxPoint)
                    contains = true;
            }

            return contains;
        }
        /// <summary>
        /// Expects three values. Index 0 goes to face 5, the top plane. Index 1 goes to the four
        /// walls and the four friezes. Index 2 goes to face 4, the floor plane. Any other face
        /// count skips the assignment and breaks into an attached debugger.
        /// </summary>
        public override void AssignReflectances(double[] reflectances)
        {
            if (reflectances.Length != 3)
            {
                Debugger.Break();
            }

            if (Faces.Count == 10)
            {
                Faces[5].Reflectance = reflectances[0];
                for (int i = 0; i < 4; i++)
                {
                    Faces[i].Reflectance = reflectances[1];
                    Faces[i+6].Reflectance = reflectances[1];
                }
                Faces[4].Reflectance = reflectances[2];
            }
            else
                Debugger.Break();
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves dimensions and frieze height at their defaults.
        /// </summary>
        public RectangularRoomWithFrieze()
        {
        }

        public RectangularRoomWithFrieze(double width, double length, double height, double friezeheight)
        {
            this.Width = width;
            this.Length = length;
            this.Height = height;
            this.FriezeHeight = friezeheight;
        }
        /// <summary>
        /// Chains to the four-value constructor and then sets Position, the offset added to every
        /// generated corner.
        /// </summary>
        public RectangularRoomWithFrieze(double width, double length, double height, double friezeheight, Point position)
            : this(width, length, height, friezeheight)
        {
            this.Position = position;
        }
        #endregion
    }
}
