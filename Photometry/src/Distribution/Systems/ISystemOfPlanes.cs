namespace Photometry.Distribution.Systems
{
    using Photometry.Raytracing;

    /// <summary>
    /// Provides a mean to handle with plane systems.
    /// </summary>
    public partial interface ISystemOfPlanes
    {
        /// <summary>
        /// Gets the name of the system.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the simple name of the system.
        /// </summary>
        string SimpleName { get; }

        /// <summary>
        /// Gets the system's longitudinal angle name.
        /// </summary>
        string PlaneAngleName { get; }

        /// <summary>
        /// Gets the system's polar angle name.
        /// </summary>
        string PolarAngleName { get; }

        /// <summary>
        /// Gets the system that this structure represents.
        /// </summary>
        CoordinateSystems System { get; }

        /// <summary>
        /// Gets the azimuth direction.
        /// </summary>
        Vector AzimuthVector { get; }

        /// <summary>
        /// Gets the value of the minimum system angle.
        /// </summary>
        double AzimuthAngleMinimum { get; }

        /// <summary>
        /// Gets the value of the maximum system angle.
        /// </summary>
        double AzimuthAngleMaximum { get; }

        /// <summary>
        /// The zero-zero angle vector.
        /// </summary>
        Vector ZeroPolarVector { get; }

        /// <summary>
        /// Gets the value of the minimum polar angle.
        /// </summary>
        double PolarAngleMinimum { get; }

        /// <summary>
        /// Gets the value of the maximum polar angle.
        /// </summary>
        double PolarAngleMaximum { get; }
    }

    /// <summary>
    /// Methods and behaviors.
    /// </summary>
    public partial interface ISystemOfPlanes
    {
        /// <summary>
        /// Gets the vector from the given angles.
        /// </summary>
        /// <param name="azimuthangle">The azimuth angle.</param>
        /// <param name="polarangle">The polar angle.</param>
        /// <param name="r">The r.</param>
        /// <returns>The position in vector form.</returns>
        Vector GetVector(double azimuthangle, double polarangle, double r = 1);

        /// <summary>
        /// Gets the angles of the specified position vector.
        /// </summary>
        /// <param name="v">The v.</param>
        /// <returns>The angles in degree.</returns>
        double[] GetAngles(Vector v);

        /// <summary>
        /// Gets the quaternion representing the given angles.
        /// </summary>
        /// <param name="azimuthangle">The azimuth angle.</param>
        /// <param name="polarangle">The polar angle.</param>
        /// <param name="r">The r.</param>
        /// <returns>The quaternion.</returns>
        Quaternion GetQuaternion(double azimuthangle, double polarangle, double r = 1);

        /// <summary>
        /// Gets the angles of the given quaternion.
        /// </summary>
        /// <param name="q">The quaternion.</param>
        /// <returns>The angles in degree.</returns>
        double[] GetAngles(Quaternion q);
    }

    /// <summary>
    /// Methods and behaviors.
    /// </summary>
    public partial interface ISystemOfPlanes
    {
        /// <summary>
        /// Gets or sets the photometric flux computation method.
        /// </summary>
        /// <value>The flux computation.</value>
        LuminousFluxComputations FluxComputation { get; set; }

        /// <summary>
        /// Computes the total flux of a given intensity distribution.
        /// </summary>
        /// <param name="azimuthangles">The azimuth angles.</param>
        /// <param name="polarangles">The polar angles.</param>
        /// <param name="intensities">The intensities.</param>
        /// <returns>The total computed luminous flux.</returns>
        double ComputeTotalFlux(CircularAngleList azimuthangles, AngleList polarangles, double[,] intensities);

        /// <summary>
        /// Computes the flux.
        /// </summary>
        /// <param name="fluxcomputation">The flux computation method.</param>
        /// <param name="azimuthangles">The azimuth angles.</param>
        /// <param name="polarangles">The polar angles.</param>
        /// <param name="intensities">The intensities.</param>
        /// <returns>The computed luminous flux.</returns>
        double ComputeFlux(LuminousFluxComputations fluxcomputation, CircularAngleList azimuthangles, AngleList polarangles, double[,] intensities);

        /// <summary>
        /// Computes the partial polar angles fluxes.
        /// </summary>
        /// <param name="fluxcomputation">The flux computation.</param>
        /// <param name="azimuthangles">The azimuth angles.</param>
        /// <param name="polarangles">The polar angles.</param>
        /// <param name="intensities">The intensities.</param>
        /// <returns>The computed partial fluxes.</returns>
        double[] ComputePartialPolarFluxes(LuminousFluxComputations fluxcomputation, CircularAngleList azimuthangles, AngleList polarangles, double[,] intensities);

        /// <summary>
        /// Computes the partial azimuth angles fluxes.
        /// </summary>
        /// <param name="fluxcomputation">The flux computation.</param>
        /// <param name="azimuthangles">The azimuth angles.</param>
        /// <param name="polarangles">The polar angles.</param>
        /// <param name="intensities">The intensities.</param>
        /// <returns>The computed partial fluxes.</returns>
        double[] ComputePartialAzimuthFluxes(LuminousFluxComputations fluxcomputation, CircularAngleList azimuthangles, AngleList polarangles, double[,] intensities);

        /// <summary>
        /// Computes the luminous flux of a given distribution.
        /// </summary>
        /// <param name="fluxcomputation">The method</param>
        /// <param name="azimuthangles">The azimuth angles.</param>
        /// <param name="polarangles">The polar angles.</param>
        /// <param name="intensities">The intensities.</param>
        /// <returns>The computed fluxes.</returns>
        double[,] ComputeFluxes(LuminousFluxComputations fluxcomputation, CircularAngleList azimuthangles, AngleList polarangles, double[,] intensities);


        /// <summary>
        /// Computes the flux of the given intensity distribution using the DIN EN 13032 standard.
        /// </summary>
        /// <param name="azimuthangles">The azimuth angles.</param>
        /// <param name="polarangles">The polar angles.</param>
        /// <param name="intensities">The intensities.</param>
        /// <returns>The luminous flux in this distribution.</returns>
        double[,] ComputeFluxes_DINEN13032(CircularAngleList azimuthangles, AngleList polarangles, double[,] intensities);

        /// <summary>
        /// Computes the flux of the given intensity distribution using the DIN 5032 standard.
        /// </summary>
        /// <param name="azimuthangles">The azimuth angles.</param>
        /// <param name="polarangles">The polar angles.</param>
        /// <param name="intensities">The intensities.</param>
        /// <returns>The luminous flux in this distribution.</returns>
        double[,] ComputeFluxes_DIN5032(CircularAngleList azimuthangles, AngleList polarangles, double[,] intensities);
    }

    /// <summary>
    /// Behaviors.
    /// </summary>
    public partial interface ISystemOfPlanes
    {
        /// <summary>
        /// Determines whether [is valid in this system] [the specified azimuthdelta].
        /// </summary>
        /// <param name="azimuthdelta">The azimuthdelta.</param>
        /// <param name="polardelta">The polardelta.</param>
        /// <param name="mustincludemean">if set to <c>true</c> [must includemiddle].</param>
        /// <returns><c>true</c> if [is valid in this system] [the specified azimuthdelta]; otherwise, <c>false</c>.</returns>
        bool IsValidDelta(double azimuthdelta, double polardelta, bool mustincludemean = false);

        /// <summary>
        /// Determines whether this system can do raw convert to the specified target system using the specified symmetry.
        /// </summary>
        /// <param name="targetsystem">The targeted system.</param>
        /// <returns><c>true</c> if this system can do raw convert to the specified target system using the specified symmetry; otherwise, <c>false</c>.</returns>
        bool CanDoRawConvert(ISystemOfPlanes targetsystem);


        /// <summary>
        /// Ensures the range. Make sures that the current system's angles are in bounds to the system.
        /// </summary>
        /// <param name="azimuthangle">The azimuth angle.</param>
        /// <param name="polarangle">The polar angle.</param>
        void EnsureRange(ref double azimuthangle, ref double polarangle);
    }
}
