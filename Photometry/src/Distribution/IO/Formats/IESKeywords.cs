namespace Photometry.Distribution.IO.Formats
{
    /// <summary>
    /// Enum IESKeywordReliability
    /// </summary>
    public enum IESKeywordContain
    {
        /// <summary>
        /// The keyword must be included.
        /// </summary>
        Required,

        /// <summary>
        /// The keyword is recommended.
        /// </summary>
        Recommended,

        /// <summary>
        /// The keyword is optional.
        /// </summary>
        Optional,
    }

    /// <summary>
    /// Provides keywords documentation.
    /// </summary>
    public enum IESKeywords
    {
        /// <summary>
        /// Test report number
        /// </summary>
        [IESKeyword("TEST", IESKeywordContain.Required, "Test report number")]
        TEST,

        /// <summary>
        /// Photometric testing laboratory
        /// </summary>
        [IESKeyword("TESTLAB", IESKeywordContain.Required, "Photometric testing laboratory")]
        TESTLAB,

        /// <summary>
        /// Date that the photometric report was generated
        /// </summary>
        [IESKeyword("TESTDATE", IESKeywordContain.Optional, "Date that the photometric report was generated")]
        TESTDATE,

        /// <summary>
        /// This indicates that the report was tested using near field photometry. D1 = Distance from photometric center to horizontal surface to which luminaire is mounted. D2 = Distance from photometric center to vertical surface along the 0 degree plane. D3 = Distance from photometric center to vertical surface along the 90 degree plane.
        /// </summary>
        [IESKeyword("NEARFIELD", IESKeywordContain.Optional, "This indicates that the report was tested using near field photometry. D1 = Distance from photometric center to horizontal surface to which luminaire is mounted. D2 = Distance from photometric center to vertical surface along the 0 degree plane. D3 = Distance from photometric center to vertical surface along the 90 degree plane.")]
        NEARFIELD,

        /// <summary>
        /// Manufacturer of luminaire
        /// </summary>
        [IESKeyword("MANUFAC", IESKeywordContain.Required, "Manufacturer of luminaire")]
        MANUFAC,

        /// <summary>
        /// Luminaire catalog number
        /// </summary>
        [IESKeyword("LUMCAT", IESKeywordContain.Optional, "Luminaire catalog number")]
        LUMCAT,

        /// <summary>
        /// Luminaire catalog description
        /// </summary>
        [IESKeyword("LUMINAIRE", IESKeywordContain.Optional, "Luminaire catalog description")]
        LUMINAIRE,

        /// <summary>
        /// Lamp catalog number
        /// </summary>
        [IESKeyword("LAMPCAT", IESKeywordContain.Optional, "Lamp catalog number")]
        LAMPCAT,

        /// <summary>
        /// Lamp description (for example: type, wattage, size, etc.)
        /// </summary>
        [IESKeyword("LAMP", IESKeywordContain.Optional, "Lamp description (for example: type, wattage, size, etc.)")]
        LAMP,

        /// <summary>
        /// Ballast description (for example: watts, volts, magnetic or electronic, etc.)
        /// </summary>
        [IESKeyword("BALLAST", IESKeywordContain.Optional, "Ballast description (for example: watts, volts, magnetic or electronic, etc.)")]
        BALLAST,

        /// <summary>
        /// Ballast catalog number
        /// </summary>
        [IESKeyword("BALLASTCAT", IESKeywordContain.Optional, "Ballast catalog number")]
        BALLASTCAT,

        /// <summary>
        /// A digit (1-6) indicating the IES maintenance category (see reference 1)
        /// </summary>
        [IESKeyword("MAINTCAT", IESKeywordContain.Optional, "A digit (1-6) indicating the IES maintenance category (see reference 1)")]
        MAINTCAT,

        /// <summary>
        /// General description of the photometric distribution (e.g, Type II, Medium, Direct, SC=1.5)
        /// </summary>
        [IESKeyword("DISTRIBUTION", IESKeywordContain.Optional, "General description of the photometric distribution (e.g, Type II, Medium, Direct, SC=1.5)")]
        DISTRIBUTION,

        /// <summary>
        /// Light emitting area of the luminaire projected under 76 degrees in square meters. Used in calculation of CIE Discomfort Glare Mark.
        /// </summary>
        [IESKeyword("FLASHAREA", IESKeywordContain.Optional, "Light emitting area of the luminaire projected under 76 degrees in square meters. Used in calculation of CIE Discomfort Glare Mark.")]
        FLASHAREA,

        /// <summary>
        /// Used in calculation of CIE glare control
        /// </summary>
        [IESKeyword("COLORCONSTANT", IESKeywordContain.Optional, "Used in calculation of CIE glare control")]
        COLORCONSTANT,

        /// <summary>
        /// Two angles, separated by a space or comma delimiter, that determine lamp position within the luminaire with respect to the photometric angles (see Annex E).
        /// </summary>
        [IESKeyword("LAMPPOSITION", IESKeywordContain.Optional, "Two angles, separated by a space or comma delimiter, that determine lamp position within the luminaire with respect to the photometric angles(see Annex E).")]
        LAMPPOSITION,

        /// <summary>
        /// Date that the manufactuer issued the IESNA LM-63-2002 file
        /// </summary>
        [IESKeyword("ISSUEDATE", IESKeywordContain.Required, "Date that the manufactuer issued the IESNA LM-63-2002 file")]
        ISSUEDATE,

        /// <summary>
        /// Other information about this file
        /// </summary>
        [IESKeyword("OTHER", IESKeywordContain.Optional, "Other information about this file")]
        OTHER,

        /// <summary>
        /// User created search string
        /// </summary>
        [IESKeyword("SEARCH", IESKeywordContain.Optional, "User created search string")]
        SEARCH,

        /// <summary>
        /// More information tied to previous keyword
        /// </summary>
        [IESKeyword("MORE", IESKeywordContain.Optional, "More information tied to previous keyword")]
        MORE
    }

    /// <summary>
    /// What's the type of opening for the luminaire.
    /// </summary>
    public enum LuminousOpening
    {
        /// <summary>
        /// A point source - no dimensions needed
        /// </summary>
        Point,

        /// <summary>
        /// Rectangular opening
        /// </summary>
        Rectangular,

        /// <summary>
        /// Rectangular opening with luminous sides
        /// </summary>
        RectangularwithLuminousSides,

        /// <summary>
        /// Circular opening
        /// </summary>
        Circular,

        /// <summary>
        /// Ellipse opening
        /// </summary>
        Ellipse,

        /// <summary>
        /// Vertical Cylinder - Length Diameter
        /// </summary>
        VerticalCylinder,

        /// <summary>
        /// Vertical Ellipsoidal Cylinder - Length Diameter Width
        /// </summary>
        VerticalEllipsoidalCylinder,

        /// <summary>
        /// Sphere - Length Diameter
        /// </summary>
        Sphere,

        /// <summary>
        /// Ellipsoidal Spheroid - Length Diameter Width
        /// </summary>
        EllipsoidalSpheroid,

        /// <summary>
        /// Horizontal Cylinder along photometric horizontal (C0- C180) - Length Diameter
        /// </summary>
        HorizontalCylinderalongPhotometricHorizontal,

        /// <summary>
        /// Horizontal Ellipsoidal Cylinder along photometric horizontal (C0- C180) - Length Diameter Width
        /// </summary>
        HorizontalEllipsoidalCylinderAlongPhotometricHorizontal,

        /// <summary>
        /// Horizontal Cylinder perpendicular to photometric horixontal (C90- C270) - Length Diameter
        /// </summary>
        HorizontalCylinderPerpendiculartoPhotometricHorizontal,

        /// <summary>
        /// Horizontal Ellipsoidal Cylinder perpendicular to photometric horixontal (C90- C270) - Length Diameter Width
        /// </summary>
        HorizontalEllipsoidalCylinderPerpendiculartoPhotometricHorizontal,

        /// <summary>
        /// Vertical Circle Facing photometric horizontal - Width Height
        /// </summary>
        VerticalCircleFacingPhotometricHorizontal,

        /// <summary>
        /// Vertical Ellipse Facing photometric horizontal - Width Height
        /// </summary>
        VerticalEllipseFacingPhotometricHorizontal
    }
}
