/*
 * Builds an axis-aligned box from Room's Position, Width (x), Length (y) and Height (z). It makes
 * eight corners, six faces from them, a bounding-box containment test and the reflectance
 * assignment. Room calls GeneratePoints and GenerateFaces lazily and again after the dimensions or
 * the position change.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Photometry.Raytracing
{
    /// <summary>
    /// Constructor for an room with wall, ceiling, floor
    /// </summary>
    public class RectangularRoom: Room
    {
        
        public override List<Point> GeneratePoints()
        {
            List<Point> points = new List<Point>();
            // Corners 0–3 run around the floor starting at Position, and 4–7 lie directly above
            // them, so corner i + 4 is corner i raised by Height.
            points.Add(this.Position + new double[] { 0, 0, 0 });//0
            points.Add(this.Position + new double[] { this.Width, 0, 0 });//1
            points.Add(this.Position + new double[] { this.Width, this.Length, 0 });//2
            points.Add(this.Position + new double[] { 0, this.Length, 0 });//3
            points.Add(this.Position + new double[] { 0, 0, this.Height });//4
            points.Add(this.Position + new double[] { this.Width, 0, this.Height });//5
            points.Add(this.Position + new double[] { this.Width, this.Length, this.Height });//6
            points.Add(this.Position + new double[] { 0, this.Length, this.Height });//7
            
            return points;
        }
        public override List<Surface> GenerateFaces(List<Point> points)
        {
            List<Surface> faces = new List<Surface>();
                                                                                                            
            // Each face is named by casting the current count to FaceDirections, so the order of
            // the Adds must follow that enum. The room indexer relies on the same order.
            faces.Add(new Surface(points[0], points[4], points[5], points[1], ((FaceDirections)faces.Count).ToString())); //Left
            faces.Add(new Surface(points[1], points[5], points[6], points[2], ((FaceDirections)faces.Count).ToString())); //Front
            faces.Add(new Surface(points[2], points[6], points[7], points[3], ((FaceDirections)faces.Count).ToString())); //Right
            faces.Add(new Surface(points[3], points[7], points[4], points[0], ((FaceDirections)faces.Count).ToString())); //Back
            faces.Add(new Surface(points[3], points[0], points[1], points[2], ((FaceDirections)faces.Count).ToString())); //Bottom
            faces.Add(new Surface(points[4], points[7], points[6], points[5], ((FaceDirections)faces.Count).ToString())); //Top
            return faces;
        }
        /// <summary>
        /// MinPoint and MaxPoint are recomputed from the corner list on every call.
        /// </summary>
        public override bool ContainsPoint(Point point)
        {
            bool contains = false;
            // Compares each coordinate; a point on the boundary counts as inside.
            if (point.X >= MinPoint.X && point.Y >= MinPoint.Y && point.Z >= MinPoint.Z && point.X <= MaxPoint.X && point.Y <= MaxPoint.Y && point.Z <= MaxPoint.Z)
                contains= true;
            return contains;
        }

        /// <summary>
        /// reflectances[0] goes to the top face, [1] to all four walls and [2] to the bottom. With
        /// Room's defaults {0.7, 0.5, 0.3}, the top gets 0.7 and the floor 0.3. Nothing is assigned
        /// unless there are exactly six faces, and an array shorter than three throws.
        /// </summary>
        public override void AssignReflectances(double[] reflectances)
        {
            int count = reflectances.Length;
            if (Faces.Count == 6)
            {
                //Top
                Faces[5].Reflectance = reflectances[0];

                for (int i = 0; i < 4; i++)
                {
                    //Walls
                    Faces[i].Reflectance = reflectances[1];

                }
                //Bottom
                Faces[4].Reflectance = reflectances[2];

            }
        }
        public RectangularRoom()
            :base()
        {

        }
        public RectangularRoom(double width, double length, double height)
            : this()
        {
            // Each changed dimension raises DimensionsChanged, which resets the cached points and
            // faces so they are rebuilt at the new size.
            this.Width = width;
            this.Length = length;
            this.Height = height;
            
        }
        public RectangularRoom(double width, double length, double height, Point position)
            : this(width, length, height)
        {
            // Set after the dimensions; a changed Position regenerates the points and faces.
            this.Position = position;

        }
    }
}
