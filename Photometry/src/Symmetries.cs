namespace Photometry
{
    /// <summary>
    /// How C planes are corrected.
    /// </summary>
    public enum CPlaneCorrection : int
    {
        /// <summary>
        /// Mean value.
        /// </summary>
        Mean,

        /// <summary>
        /// Minimum value.
        /// </summary>
        Minimum,

        /// <summary>
        /// Maximum value.
        /// </summary>
        Maximum
    }

    /// <summary>
    /// What's the photometric system orientation.
    /// </summary>
    public enum FaceDirections : int
    {
        /// <summary>
        /// Front face.
        /// </summary>
        Front,

        /// <summary>
        /// Right face. Clockwise.
        /// </summary>
        Right,

        /// <summary>
        /// Back face.
        /// </summary>
        Back,

        /// <summary>
        /// Left face. Counter Clockwise.
        /// </summary>
        Left,

        /// <summary>
        /// Bottom face.
        /// </summary>
        Bottom,

        /// <summary>
        /// Top face.
        /// </summary>
        Top
    }

    /// <summary>
    /// What's the type of rotation to be applied
    /// </summary>
    public enum Rotations : int
    {
        /// <summary>
        /// 90 degree.
        /// </summary>
        Rotate90,

        /// <summary>
        /// 180 degree.
        /// </summary>
        Rotate180,

        /// <summary>
        /// 90 degree negative.
        /// </summary>
        RotateMinus90,

        /// <summary>
        /// Custom rotation angle.
        /// </summary>
        RotateCustom
    }

    /// <summary>
    /// Identifier of different types of symmetries.
    /// </summary>
    public enum Symmetries : int
    {
        /// <summary>
        /// None.
        /// </summary>
        NoSymmetry,

        /// <summary>
        /// Spatial distributions typical for symmetric rotational luminaires.
        /// </summary>
        Rotational,

        /// <summary>
        /// Spatial distributions typical for asymmetric luminaires
        /// </summary>
        C0_C180,
        /// <summary>
        /// Members without a comment are named after the C planes they refer to. Their numeric
        /// values follow declaration order: NoSymmetry 0, Rotational 1, C0_C180 2, C90_C270 3,
        /// C0_C180_AND_C90_C270 4. Reordering the members changes these stored values.
        /// </summary>
        C90_C270,
        C0_C180_AND_C90_C270
    }

    /// <summary>
    /// The types of flips.
    /// </summary>
    public enum FlipTypes : int
    {
        /// <summary>
        /// Flip values follow declaration order starting at 0, so LeftRight is 0 and UpDown is 2.
        /// Inserting a member shifts the value of every member after it.
        /// </summary>
        LeftRight,
        C90_C270,
        UpDown
    }

    /// <summary>
    /// Interpolation types.
    /// </summary>
    public enum InterpolationTypes : int
    {
        /// <summary>
        /// Nearest neighbour.
        /// </summary>
        NearestNeighbour,

        /// <summary>
        /// Linear interpolation.
        /// </summary>
        Linear,

        /// <summary>
        /// Lagrange interpolation.
        /// </summary>
        Lagrange,

        /// <summary>
        /// Cubic spline interpolation.
        /// </summary>
        CubicSpline
    }

    /// <summary>
    /// Directions of the light distribution curve.
    /// </summary>
    public enum LVKDirections : int
    {
        /// <summary>
        /// Down.
        /// </summary>
        Down,

        /// <summary>
        /// Up.
        /// </summary>
        Up,

        /// <summary>
        /// Up and down.
        /// </summary>
        UpDn
    }

    /// <summary>
    /// Luminous flux computations.
    /// </summary>
    public enum LuminousFluxComputations : int
    {
        /// <summary>
        /// The DIN5032 standard.
        /// </summary>
        DIN5032,

        /// <summary>
        /// The DINEN13032 standard.
        /// </summary>
        DINEN13032
    }
}
