using System;
using MathNet.Numerics.LinearAlgebra;

namespace Photometry.Raytracing
{
    /// <summary>
    /// Utilization factors by the three-surface flux transfer of a square room with room index k
    /// (side 2k·h, height h): the flux arriving at ceiling, floor and walls is Φ = D + K·Φ, with
    /// K[s,t] = ρt·F(t→s).
    /// </summary>
    public static class UtilizationFactor
    {
        /// <summary>
        /// Returns UF_C, UF_F and UF_W: the direct plus interreflected flux on ceiling, floor and
        /// walls as fractions of the lamp flux, for the direct fractions DF_C, DF_F and DF_W.
        /// </summary>
        public static double[] CalcUtilizationFactors(double k, double DF_C, double DF_F, double DF_W, double RC, double RF, double RW)
        {
            double f = ParallelSquaresFormFactor(2 * k);
            double fw = k * (1 - f) / 2;
            // rows and columns: ceiling, floor, walls; F[t, s] is the form factor from t to s
            double[,] F = new double[,] { { 0, f, 1 - f }, { f, 0, 1 - f }, { fw, fw, 1 - 2 * fw } };
            double[] rho = new double[] { RC, RF, RW };
            Matrix<double> A = Matrix<double>.Build.Dense(3, 3, (s, t) => (s == t ? 1 : 0) - rho[t] * F[t, s]);
            Vector<double> fluxes = A.Solve(Vector<double>.Build.DenseOfArray(new double[] { DF_C, DF_F, DF_W }));
            return fluxes.ToArray();
        }

        /// <summary>
        /// Form factor between two parallel, directly opposite squares of side x·h at distance h.
        /// </summary>
        private static double ParallelSquaresFormFactor(double x)
        {
            double s = Math.Sqrt(1 + x * x);
            double sum = Math.Log((1 + x * x) / Math.Sqrt(1 + 2 * x * x)) + 2 * x * s * Math.Atan(x / s) - 2 * x * Math.Atan(x);
            return 2 * sum / (Math.PI * x * x);
        }
    }
}
