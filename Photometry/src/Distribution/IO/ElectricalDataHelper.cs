using System.Diagnostics;

namespace Photometry.Distribution.IO
{
	public class ElectricalDataHelper
	{
		/// <summary>
		/// Copies each electrical rating from source to target; both must be non-null.
		/// </summary>
		public static void CopyElectricalData(IElectricalData source, IElectricalData target)
		{
			target.Frequency = source.Frequency;
			target.Current = source.Current;
			target.Voltage = source.Voltage;
			target.ComplexPower = source.ComplexPower;
			target.RealPower = source.RealPower;
			target.ReactivePower = source.ReactivePower;
			target.PowerFactor = source.PowerFactor;

		}
	}
}
