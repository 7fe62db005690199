/*
 * Maps directions to and from the B/β angle pair and integrates a luminous intensity table over
 * the sphere. B turns about the y axis from −180 to 180, and β rises from the xz-plane toward +y,
 * between −90 and 90. GetVector/GetAngles convert vectors both ways, and GetQuaternion/GetAngles
 * convert quaternions. Most flux work goes through ComputeFluxes, which unfolds a symmetric
 * azimuth list and hands off to one of two per-cell schemes; ComputeFlux and the partial-flux
 * methods then sum the returned matrix over all cells, over polar columns or over azimuth rows.
 * FluxComputation holds the scheme that ComputeTotalFlux passes on, while the other flux methods
 * take it as an argument.
 */
using System;

using Photometry.Raytracing;
using Photometry.Utilities;

namespace Photometry.Distribution.Systems
{
    public class BBetaSystem :ISystemOfPlanes
    {
        /// <summary>
        /// Returned by AzimuthVector: the y axis, about which B turns; GetAngles(Quaternion) and
        /// GetQuaternion both rotate about it.
        /// </summary>
        Vector _polarVector = new Vector(new double[] { 0, 1, 0 });
        /// <summary>
        /// Points along +z, where GetVector(0, 0) lands; GetQuaternion crosses it with the next
        /// vector to get the axis for β.
        /// </summary>
        Vector _zeroPolarVector = new Vector(new double[] { 0, 0, 1 });  //direction of zero polar
        /// <summary>
        /// Same value as the y axis above; within this class it serves only as the second factor of
        /// GetQuaternion's cross product.
        /// </summary>
        Vector _ninetyAzimuthVector = new Vector(new double[] { 0, 1, 0 });  //direction of 90° azimuth

        /// <summary>
        /// Scheme used by ComputeTotalFlux, set through FluxComputation.
        /// </summary>
        LuminousFluxComputations _fluxComputation;

        #region ISystemOfPlanes Members
        public string Name
        {
            get
            {
                return "B/β";
            }
        }
        public string SimpleName
        {
            get
            {
                return "B Beta";
            }
        }

        public CoordinateSystems System
        {
            get
            {
                return CoordinateSystems.BBeta;
            }
        }

        public string PlaneAngleName
        {
            get { return "B"; }
        }

        public Vector AzimuthVector
        {
            get
            {
                return this._polarVector;
            }
        }

        public double AzimuthAngleMinimum
        {
            get
            {
                return -180;
            }
        }

        public double AzimuthAngleMaximum
        {
            get
            {
                return 180;
            }
        }

        public string PolarAngleName
        {
            get { return "β"; }
        }

        public Vector ZeroPolarVector
        {
            get { return this._zeroPolarVector; }
        }

        public double PolarAngleMinimum
        {
            get { return -90; }
        }
        public double PolarAngleMaximum
        {
            get { return 90; }
        }

        public Vector NinetyAzimuthVector
        {
            get { return this._ninetyAzimuthVector; }
        }

        public LuminousFluxComputations FluxComputation
        {
            get
            {
                return this._fluxComputation;
            }
            set
            {
                this._fluxComputation = value;
            }
        }

        /// <summary>
        /// Inverts GetVector: B is the negated atan2 of x over z, and β is 90 minus the angle from
        /// +y. Example: (0, 1, 1) has r = √2, B = −atan2(0, 1) = 0 and β = 90 − acos(1/√2) = 90 −
        /// 45 = 45, and GetVector(0, 45) points back along it. Atan2 keeps B within [−180, 180] and
        /// acos keeps β within [−90, 90]. A zero vector makes r zero and β NaN.
        /// </summary>
        public double[] GetAngles(Vector v)
        {
            double r = v.Length;
            double azimuthangle = Trigonometry.Degree(-1 * Math.Atan2(v[0], v[2]));
            double polarangle = Math.Acos(v[1] / r);
            // Acos measures from +y, being 0 at that pole, so subtracting from 90 moves the origin
            // to the xz-plane.
            polarangle = PolarAngleMaximum - Trigonometry.Degree(polarangle);
            double[] angles = new double[2] { azimuthangle, polarangle };
            if (
                azimuthangle < AzimuthAngleMinimum |
                azimuthangle > AzimuthAngleMaximum
                )
            {
                new ArgumentOutOfRangeException("azimuthangle not within given limits");
            }
            if (
                polarangle < PolarAngleMinimum |
                polarangle > PolarAngleMaximum
                )
            {
                new ArgumentOutOfRangeException("polarangle not within given limits");
            }
            return angles;
        }
        /// <summary>
        /// Angles are in degrees and r scales the result. The horizontal part r·cos β is split as
        /// −sin B on x and cos B on z. So B = 90, β = 0 gives (−1, 0, 0), and B = 0, β = 90 gives
        /// (0, 1, 0).
        /// </summary>
        public Vector GetVector(double azimuthangle, double polarangle, double r = 1)
        {
            double x = -1 * r * Math.Sin(Trigonometry.Radian(azimuthangle)) * Math.Cos(Trigonometry.Radian(polarangle));
            double y = r * Math.Sin(Trigonometry.Radian(polarangle));
            double z = r * Math.Cos(Trigonometry.Radian(azimuthangle)) * Math.Cos(Trigonometry.Radian(polarangle));
            return new Vector(new double[] { x, y, z });
        }


        /// <summary>
        /// Takes B from the imaginary x and z parts. It then turns the quaternion about the y axis
        /// by that B so that β can be read in the zero plane from the ratio of its y and z parts.
        /// Math.Atan limits β to [−90, 90]; a zero ImagZ yields ±90, or NaN if ImagY is zero too.
        /// </summary>
        public double[] GetAngles(Quaternion q)
        {
            double azimuthangle = Trigonometry.Degree(Math.Atan2(-1 * q.ImagX, q.ImagZ));
            Quaternion qAzimuth = Quaternion.CreateRotationQuaternion(this.AzimuthVector, azimuthangle);
            Quaternion qzero = qAzimuth.RotateQuaternion(q);
            double polarangle = Trigonometry.Degree(Math.Atan((qzero.ImagY) / (qzero.ImagZ)));
            if (
                   azimuthangle < AzimuthAngleMinimum |
                   azimuthangle > AzimuthAngleMaximum
                   )
            {
                new ArgumentOutOfRangeException("azimuthangle not within given limits");
            }
            if (
                polarangle < PolarAngleMinimum |
                polarangle > PolarAngleMaximum
                )
            {
                new ArgumentOutOfRangeException("polarangle not within given limits");
            }
            return new double[] { azimuthangle, polarangle };
        }

        /// <summary>
        /// Built in two steps: qzero is turned by β about the axis below, and that result is turned
        /// about the y axis by −B, opposite in sign to the +B rotation in GetAngles(Quaternion).
        /// </summary>
        public Quaternion GetQuaternion(double azimuthangle, double polarangle, double r = 1)
        {
            Quaternion qzero = new Quaternion(r, 0, 0, 1);

            // (0, 0, 1) × (0, 1, 0) is (−1, 0, 0), so β turns about the negative x axis.
            Vector vn90azi = Vector.CrossProduct(this.ZeroPolarVector, this.NinetyAzimuthVector);

            Quaternion qpolar = Quaternion.CreateRotationQuaternion(vn90azi, polarangle);

            Quaternion qpolarn = qpolar.RotateQuaternion(qzero);

            return Quaternion.CreateRotationQuaternion(AzimuthVector, -azimuthangle).RotateQuaternion(qpolarn);
        }

        /// <summary>
        /// Same as ComputeFlux with the stored FluxComputation.
        /// </summary>
        public double ComputeTotalFlux(CircularAngleList azimuthangles, AngleList polarangles, double[,] intensities)
        {
            return this.ComputeFlux(this._fluxComputation, azimuthangles, polarangles, intensities);
        }

        /// <summary>
        /// Total flux is the sum of every cell of the ComputeFluxes matrix; cells the chosen scheme
        /// leaves unfilled are zero and add nothing. Any failure is rethrown wrapped, with the
        /// original as inner exception.
        /// </summary>
        public double ComputeFlux(LuminousFluxComputations fluxcomputation, CircularAngleList azimuthangles, AngleList polarangles, double[,] intensities)
        {
            double flux = 0;
            try
            {
                double[,] fluxes = this.ComputeFluxes(fluxcomputation, azimuthangles, polarangles, intensities);

                for (int a = 0; a < (fluxes.GetLength(0)); a++)
                {
                    for (int p = 0; p < fluxes.GetLength(1); p++)
                    {
                        flux = flux + fluxes[a, p];
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in ComputePartialAzimuthFluxes_DINEN13032", ex);
            }

            return flux;
        }

        /// <summary>
        /// Returns one flux per polar angle. For DINEN13032 it skips the flux matrix and the
        /// azimuth list: it takes one intensity per polar angle and weights it by its zone and a
        /// full turn of 2π. Other schemes sum each polar column of the ComputeFluxes matrix over
        /// every azimuth row.
        /// </summary>
        public double[] ComputePartialPolarFluxes(LuminousFluxComputations fluxcomputation, CircularAngleList azimuthangles, AngleList polarangles, double[,] intensities)
        {
            double[] fluxes = new double[polarangles.Count];
            try
            {
                double totalflux = 0;
                if (fluxcomputation == LuminousFluxComputations.DINEN13032)
                {
                    // The loop below indexes this result by polar position, one intensity per
                    // polar angle standing for the whole circle of planes.
                    double[] partialpolarintensities = Arrays.ArrayMeanRow(intensities);

                    //compute the x polar deltas
                    double[] xpolardeltas = new double[polarangles.Count];
                    for (int p = 0; p < polarangles.Count; p++)
                    {
                        xpolardeltas[p] = this.ComputeSolidPolarAngle(polarangles, p, this.PolarAngleMinimum, this.PolarAngleMaximum);
                    }

                    //compute the polar fluxes
                    for (int p = 0; p < partialpolarintensities.Length; p++)
                    {
                        fluxes[p] = partialpolarintensities[p] * xpolardeltas[p] * 2.0 * Math.PI;
                        totalflux += fluxes[p];
                    }
                }
                else
                {
                    double[,] fluxmatrix = this.ComputeFluxes(fluxcomputation, azimuthangles, polarangles, intensities);
                    for (int p = 0; p < (fluxmatrix.GetLength(1)); p++)
                    {
                        double polarflux = 0;
                        for (int a = 0; a < (fluxmatrix.GetLength(0)); a++)
                        {
                            polarflux = polarflux + fluxmatrix[a, p];
                        }
                        fluxes[p] = polarflux;
                        totalflux += polarflux;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in ComputePartialAzimuthFluxes", ex);
            }

            return fluxes;
        }

        /// <summary>
        /// The result has one entry per azimuth of the full circle.
        /// </summary>
        public double[] ComputePartialAzimuthFluxes(LuminousFluxComputations fluxcomputation, CircularAngleList azimuthangles, AngleList polarangles, double[,] intensities)
        {
            double[] fluxes = new double[azimuthangles.FullCount];
            try
            {
                double[,] fluxmatrix = this.ComputeFluxes(fluxcomputation, azimuthangles, polarangles, intensities);
                // Each entry sums one azimuth row of the matrix over all polar columns.
                for (int a = 0; a < (fluxmatrix.GetLength(0)); a++)
                {
                    double azimuthflux = 0;
                    for (int p = 0; p < fluxmatrix.GetLength(1); p++)
                    {
                        azimuthflux = azimuthflux + fluxmatrix[a, p];
                    }
                    fluxes[a] = azimuthflux;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in ComputePartialAzimuthFluxes_DINEN13032", ex);
            }

            return fluxes;
        }

        /// <summary>
        /// Hands off to DIN5032 or DINEN13032, and falls back to DIN5032 for any other value; the
        /// result has azimuth rows and polar columns.
        /// </summary>
        public double[,] ComputeFluxes(LuminousFluxComputations fluxcomputation, CircularAngleList azimuthangles, AngleList polarangles, double[,] intensities)
        {
            double[,] fluxes = new double[azimuthangles.FullCount, polarangles.Count];

            // The intensities hold the full circle of planes, so the widths are taken over it.
            if (azimuthangles.Symmetry != Symmetries.NoSymmetry)
                azimuthangles = new CircularAngleList(azimuthangles.FullAngles.ToArray(), Symmetries.NoSymmetry, false);
            switch (fluxcomputation)
            {
                case LuminousFluxComputations.DIN5032:
                    fluxes = this.ComputeFluxes_DIN5032(azimuthangles, polarangles, intensities);
                    break;
                case LuminousFluxComputations.DINEN13032:
                    fluxes = this.ComputeFluxes_DINEN13032(azimuthangles, polarangles, intensities);
                    break;
                default:
                    fluxes = this.ComputeFluxes_DIN5032(azimuthangles, polarangles, intensities);
                    break;
            }
            return fluxes;
        }

        /// <summary>
        /// Point-centred scheme: each measured angle owns a cell reaching halfway to its
        /// neighbours. β cells are clipped to [−90, 90] and weighted by sin(max) − sin(min). Each
        /// azimuth width is the gap to the next angle, and the last one runs to azimuthangles.Max.
        /// Example: β −90, 0, 90 gives [−90, −45], [−45, 45], [45, 90] with weights 0.2929, 1.4142,
        /// 0.2929; B −180, −90, 0, 90 with Max 180 gives four widths of π/2. Rows past
        /// azimuthangles.Count stay zero.
        /// </summary>
        public double[,] ComputeFluxes_DINEN13032(CircularAngleList azimuthangles, AngleList polarangles, double[,] intensities)
        {
            double[,] fluxes = new double[azimuthangles.FullCount, polarangles.Count];
            try
            {
                /* PART SOLID POLAR ANGLES */
                double[] xpolarangles = new double[polarangles.Count];
                double[] xazimuthangles = new double[azimuthangles.Count];

                for (int p = 0; p < polarangles.Count; p++)
                {
                    try
                    {
                        double polarmin = 0;
                        double polarmax = 0;
                        // The first and last angles get only the inner half-cell, so a list that
                        // stops short of the poles leaves the caps beyond it out.
                        if (p <= 0)
                        {
                            polarmin = polarangles[p];
                        }
                        else
                        {
                            polarmin = (polarangles[p] - (polarangles[p] - polarangles[p - 1]) / 2);
                        }
                        if (p >= polarangles.Count - 1)
                        {
                            polarmax = polarangles[p];
                        }
                        else
                        {
                            polarmax = (polarangles[p] + (polarangles[p + 1] - polarangles[p]) / 2);
                        }
                        // Midpoints of in-range angles stay in range, so this clipping only acts
                        // when listed angles lie outside [−90, 90].
                        if (polarmin < this.PolarAngleMinimum)
                        {
                            polarmin = this.PolarAngleMinimum;
                        }
                        if (polarmax > this.PolarAngleMaximum)
                        {
                            polarmax = this.PolarAngleMaximum;
                        }
                        xpolarangles[p] = Math.Sin(Trigonometry.Radian(polarmax)) - Math.Sin(Trigonometry.Radian(polarmin));
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Exception in ComputeTotalFlux_DINEN13032", ex);
                    }
                }

                // Widths are radian gaps without wrapping, so a descending pair would give a
                // negative width; the last gap closes the circle at Max.
                for (int a = 0; a < azimuthangles.Count; a++)
                {
                    if (a < azimuthangles.Count - 1)
                    {
                        xazimuthangles[a] = Trigonometry.Radian(azimuthangles[a + 1]) - Trigonometry.Radian(azimuthangles[a]);
                    }
                    else
                    {
                        xazimuthangles[a] = Trigonometry.Radian(azimuthangles.Max) - Trigonometry.Radian(azimuthangles[a]);
                    }
                }

                double flux = 0;
                for (int a = 0; a < azimuthangles.Count; a++)
                {
                    double fluxint = 0;
                    for (int p = 0; p < polarangles.Count; p++)
                    {
                        // Each cell holds intensity × polar weight × azimuth width.
                        fluxes[a, p] = intensities[a, p] * xpolarangles[p] * xazimuthangles[a];
                        fluxint += fluxes[a, p];
                    }
                    double thisflux = fluxint;
                    flux += thisflux;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in ComputeTotalFlux_DINEN13032", ex);
            }

            return fluxes;
        }

        public double[,] ComputeFluxes_DIN5032(CircularAngleList azimuthangles, AngleList polarangles, double[,] intensities)
        {
            double[,] fluxes = new double[azimuthangles.FullCount, polarangles.Count];
            try
            {
                double[,] meanintensities = new double[azimuthangles.Count, polarangles.Count - 1];
                for (int a = 0; a < meanintensities.GetLength(0); a++)
                {
                    for (int p = 0; p < meanintensities.GetLength(1); p++)
                    {
                        // At the last intensity row the cell closes back onto plane 0.
                        if (a >= intensities.GetLength(0) - 1)
                        {
                            //this situation is not correct but will result in the correct value
                            meanintensities[a, p] = (intensities[a, p] + intensities[0, p] + intensities[a, p + 1] + intensities[0, p + 1]) / 4;
                        }
                        else
                        {
                            meanintensities[a, p] = (intensities[a, p] + intensities[a + 1, p] + intensities[a, p + 1] + intensities[a + 1, p + 1]) / 4;
                        }
                    }
                }

                double[] xpolarangles = new double[polarangles.Count - 1];
                double[] xazimuthangles = new double[azimuthangles.Count];

                for (int p = 0; p < xpolarangles.Length; p++)
                {
                    // Weight of the band from β[p] to β[p+1], measured from the equator; for
                    // example, 0 to 90 gives sin90 − sin0 = 1.
                    xpolarangles[p] = Math.Sin(Trigonometry.Radian(polarangles[p + 1])) - Math.Sin(Trigonometry.Radian(polarangles[p]));
                }

                for (int a = 0; a < xazimuthangles.Length; a++)
                {
                    // The last plane's width runs to Max, which matches the wrap to plane 0 in the
                    // means above.
                    if (a >= xazimuthangles.Length - 1)
                    {
                        xazimuthangles[a] = Trigonometry.Radian(azimuthangles.Max) - Trigonometry.Radian(azimuthangles[a]);
                    }
                    else
                    {
                        xazimuthangles[a] = Trigonometry.Radian(azimuthangles[a + 1]) - Trigonometry.Radian(azimuthangles[a]);
                    }
                }

                double flux = 0;
                for (int a = 0; a < xazimuthangles.Length; a++)
                {
                    double fluxint = 0;
                    for (int p = 0; p < xpolarangles.Length; p++)
                    {
                        fluxes[a, p] = meanintensities[a, p] * xpolarangles[p] * xazimuthangles[a];
                        fluxint += fluxes[a, p];
                    }
                    double thisflux = fluxint;
                    flux += thisflux;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in ComputeTotalFlux_DIN5032", ex);
            }
            return fluxes;
        }

        /// <summary>
        /// The zone limits are the same as in ComputeFluxes_DINEN13032. 2·sin(Δ/2)·cos(mid) equals
        /// sin(max) − sin(min), which measures the zone from the equator. For example, [0, 90]
        /// gives 2·sin45·cos45 = 1 = sin90 − sin0.
        /// </summary>
        private double ComputeSolidPolarAngle(AngleList polarangles, int p, double polarangleMinimum, double polarangleMaximum)
        {
            double polarmin = 0;
            double polarmax = 0;
            if (p <= 0)
            {
                polarmin = polarangles[p];
            }
            else
            {
                polarmin = (polarangles[p] - (polarangles[p] - polarangles[p - 1]) / 2);
            }
            if (p >= polarangles.Count - 1)
            {
                polarmax = polarangles[p];
            }
            else
            {
                polarmax = (polarangles[p] + (polarangles[p + 1] - polarangles[p]) / 2);
            }
            if (polarmin < polarangleMinimum)
            {
                polarmin = polarangleMinimum;
            }
            if (polarmax > polarangleMaximum)
            {
                polarmax = polarangleMaximum;
            }

            double fromtheta = Trigonometry.Radian(polarmin);
            double totheta = Trigonometry.Radian(polarmax);
            double deltaangle = totheta - fromtheta;
            double hangle = fromtheta + totheta;
            hangle /= 2;
            return 2 * Math.Sin(deltaangle / 2) * Math.Cos(hangle);
        }

        /// <summary>
        /// Accepts steps that divide the full range evenly. With mustincludemean the tests switch
        /// to half the range, so the steps must also land on B 0 and β 0. Example: 40 passes 360/40
        /// = 9 but fails 180/40 = 4.5, so (40, 45) is rejected when the mean is required and
        /// accepted otherwise. A zero step divides to infinity, whose remainder is NaN, so it is
        /// rejected.
        /// </summary>
        public bool IsValidDelta(double azimuthdelta, double polardelta, bool mustincludemean = true)
        {
            bool f = false;
            if ((this.AzimuthAngleMaximum - this.AzimuthAngleMinimum) / azimuthdelta % 1 == 0)
            {
                f = true;
            }
            else
            {
                f = false;
            }

            bool g = false;
            if ((this.PolarAngleMaximum - this.PolarAngleMinimum) / polardelta % 1 == 0)
            {
                g = true;
            }
            else
            {
                g = false;
            }

            // These results replace the full-range ones rather than combining with them; any step
            // that divides half the range also divides the whole.
            if (mustincludemean)
            {
                if ((this.AzimuthAngleMaximum - this.AzimuthAngleMinimum) / 2 / azimuthdelta % 1 == 0)
                {
                    f = true;
                }
                else
                {
                    f = false;
                }

                if ((this.PolarAngleMaximum - this.PolarAngleMinimum) / 2 / polardelta % 1 == 0)
                {
                    g = true;
                }
                else
                {
                    g = false;
                }
            }

            if (f & g)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// B/β offers no raw conversion to any target system.
        /// </summary>
        public bool CanDoRawConvert(ISystemOfPlanes targetsystem)
        {
            return false;
        }

        /// <summary>
        /// Azimuth wraps by whole turns of 360; a polar angle beyond a pole is mirrored there and
        /// the azimuth turned by 180. Both limits are inclusive, so 180 stays 180 and -180 stays
        /// -180. NaN fails every comparison and is
        /// returned unchanged.
        /// </summary>
        public void EnsureRange(ref double azimuthangle, ref double polarangle)
        {
            // Example: B 190 becomes −170. For B 30, β 100, B keeps its value, then β becomes 80
            // and, since 210 exceeds 180, B becomes −150.
            while (azimuthangle < AzimuthAngleMinimum)
            {
                azimuthangle = azimuthangle + 360;
            }
            while (azimuthangle > AzimuthAngleMaximum)
            {
                azimuthangle = azimuthangle - 360;
            }
            while (polarangle < PolarAngleMinimum)
            {
                // Mirrored at the pole, with the plane turned by 180, gives the same direction.
                polarangle = 2 * PolarAngleMinimum - polarangle;
                // For B already within [−180, 180], this picks whichever turn by 180 stays inside:
                // 30 goes to −150 and −30 goes to 150.
                azimuthangle = azimuthangle + 180 > AzimuthAngleMaximum ? azimuthangle - 180 : azimuthangle + 180;
            }
            while (polarangle > PolarAngleMaximum)
            {
                polarangle = 2 * PolarAngleMaximum - polarangle;
                azimuthangle = azimuthangle + 180 > AzimuthAngleMaximum ? azimuthangle - 180 : azimuthangle + 180;
            }
        }
        #endregion
    }
}
