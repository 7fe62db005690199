namespace Photometry.Distribution.IO
{
    using System.Linq;

    /// <summary>
    /// Provides a mean to handle with Ratio AC information from an Intensity File.
    /// </summary>
    public partial interface IElectricalData
    {
        /// <summary>
        /// Gets or sets the Frequency of the alternating circuit in Hertz.
        /// </summary>
        double Frequency { get; set; }

        /// <summary>
        /// Gets or sets the Current of the AC circuit on RMS basis.
        /// </summary>
        double Current { get; set; }

        /// <summary>
        /// Gets or sets the Voltage of the AC circuit on RMS basis.
        /// </summary>
        double Voltage { get; set; }

        /// <summary>
        /// Gets or sets the Complex Power of the circuit.
        /// </summary>
        double ComplexPower { get; set; }

        /// <summary>
        /// Gets or sets the Real Power (Active Power) of the circuit.
        /// </summary>
        double RealPower { get; set; }

        /// <summary>
        /// Gets or sets the Reactive Power of the circuit.
        /// </summary>
        double ReactivePower { get; set; }

        /// <summary>
        /// Gets or sets the Power Factor of the ciruit.
        /// </summary>
        double PowerFactor { get; set; }
    }
}
