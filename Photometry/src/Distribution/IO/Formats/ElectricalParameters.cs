/*
 * Parses the electrical line of an IES data block, the line right after the lamp line: ballast
 * factor, a future-use value kept as text, and input watts, each taken by position through
 * IESHandler.GetIESFieldData.
 */
namespace Photometry.Distribution.IO.Formats
{
    public class ElectricalParameters : IESFieldHandler
    {
        private decimal _inputwatts;
        public decimal InputWatts
        {
            get { return _inputwatts; }
            set { _inputwatts = value; }
        }

        private decimal _ballastfactor =  1; //like required
        public decimal BallastFactor { get { return _ballastfactor; } set { _ballastfactor = value; } }

        private string _futureuse;
        public string FutureUse { get { return _futureuse; } set { _futureuse = value; } }

        #region IESFieldHandler
        public override int LineLength
        {
            get
            {
                return 3;
            }
        }
        #endregion

        public ElectricalParameters(string line) : base()
        {
            string[] strings = Split(line);
            // Each assignment is unconditional, so a missing or unparsable field sets 0 and
            // replaces the initial factor of 1.
            BallastFactor = IESHandler.GetIESFieldData<decimal>(strings, 0);
            FutureUse = IESHandler.GetIESFieldData<string>(strings, 1);
            InputWatts = IESHandler.GetIESFieldData<decimal>(strings, 2);
        }
       
    }
}
