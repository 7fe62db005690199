/*
 * Holds a lamp's electrical and photometric values as plain settable properties, with one derived
 * DC flag.
 */
using IO = System.IO;

namespace Photometry.Distribution.IO
{
    public class LampData : IElectricalData
    {
        /// <summary>
        /// A new instance counts one lamp.
        /// </summary>
        private int _lampcount = 1;
        private string _lamptype;
        private double _totalluminousflux;
        private double _lightcolor;
        private double _colorrendering;
        private double _current;
        private double _voltage;
        private double _frequency;
        private double _complexpower;
        private double _realpower;
        private double _reactivepower;
        /// <summary>
        /// Defaults to 1, so together with the zero default frequency a new instance reports DC.
        /// </summary>
        private double _powerfactor = 1;
        
        /// <summary>
        /// True only when frequency is exactly 0 and power factor is exactly 1. For example, 50 Hz
        /// at power factor 1 is not DC, and neither is 0 Hz at power factor 0.95.
        /// </summary>
        public bool DC
        {
            get
            {
                if (Frequency == 0 && PowerFactor == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public int LampCount { get => _lampcount; set => _lampcount = value; }
        public string LampType { get => _lamptype; set => _lamptype = value; }
        public double TotalLuminousFlux { get => _totalluminousflux; set => _totalluminousflux = value; }
        public double LightColor { get => _lightcolor; set => _lightcolor = value; }
        public double ColorRendering { get => _colorrendering; set => _colorrendering = value; }
        
        public double Current { get => _current; set => _current = value; }
        public double Voltage { get => _voltage; set => _voltage = value; }
        public double Frequency { get => _frequency; set => _frequency = value; }
        public double ComplexPower { get => _complexpower; set => _complexpower = value; }
        public double RealPower { get => _realpower; set => _realpower = value; }
        public double ReactivePower { get => _reactivepower; set => _reactivepower = value; }
        public double PowerFactor { get => _powerfactor; set => _powerfactor = value; }
    }
}
