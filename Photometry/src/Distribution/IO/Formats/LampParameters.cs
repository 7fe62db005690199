/*
 * Reads lamp values from the first data line: number of lamps at index 0, lumens at index 1 and
 * candela multiplier at index 2, all through IESHandler.GetIESFieldData. A missing or unparsable
 * field sets 0, including the multiplier, whose field starts at 1. LineLength reports 10.
 */
namespace Photometry.Distribution.IO.Formats
{
    public class LampParameters : IESFieldHandler
    {
        private int _numberoflamps;
        private decimal _lumens;
        private decimal _candelamultiplier = 1;

        public int NumberOfLamps { get { return _numberoflamps; } set { _numberoflamps = value; } }
        public decimal Lumens { get { return _lumens; } set { _lumens = value; } }
        public decimal CandelaMultiplier { get { return _candelamultiplier; } set { _candelamultiplier = value; } }

        #region IESFieldHandler
        public override int LineLength
        {
            get
            {
                return 10;
            }
        }
        #endregion
        public LampParameters(string line) : base()
        {
            string[] strings = Split(line);

            NumberOfLamps = IESHandler.GetIESFieldData<int>(strings, 0);
            Lumens = IESHandler.GetIESFieldData<decimal>(strings, 1);

            CandelaMultiplier = IESHandler.GetIESFieldData<decimal>(strings, 2);
        }
    }
}
