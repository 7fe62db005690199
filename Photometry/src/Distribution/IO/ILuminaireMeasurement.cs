namespace Photometry.Distribution.IO
{
    using System;

    /// <summary>
    /// Provides a mean to handle with information about the measurement done on the Luminaire.
    /// </summary>
    public partial interface ILuminaireMeasurement
    {
        /// <summary>
        /// Gets or sets the date of the measurement.
        /// </summary>
        /// <value>The date.</value>
        DateTime Date { get; set; }

        /// <summary>
        /// Gets or sets the operator of the measurement.
        /// </summary>
        /// <value>The operator.</value>
        string Operator { get; set; }

        /// <summary>
        /// Gets or sets the measurement protocol number.
        /// </summary>
        /// <value>The measurement protocol number.</value>
        string MeasurementProtocolNumber { get; set; }

        /// <summary>
        /// Gets or sets the measurement number.
        /// </summary>
        /// <value>The measurement number.</value>
        int MeasurementNumber { get; set; }

        /// <summary>
        /// Gets or sets the temperature.
        /// </summary>
        /// <value>The temperature.</value>
        double Temperature { get; set; }
    }
}
