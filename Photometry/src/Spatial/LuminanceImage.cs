/*
 * Renders a three-dimensional array of luminance values into a grayscale byte buffer, scaling each
 * value between Min and Max and raising it to Exponent. The buffer is built lazily on first read
 * of ImageBytes and cached; setting Values, Min, Max or Exponent discards it, so the next read
 * rebuilds it with the current settings.
 */
using System;


namespace Photometry.Spatial
{
    public class LuminanceImage
    {
        private double[,,] _values;
        /// <summary>
        /// A null cache means the buffer must be regenerated on the next read of ImageBytes.
        /// </summary>
        private byte[] _imageBytes;
        private double _min;

        public double[,,] Values
        {
            get { return _values; }
            set
            {
                _values = value;
                ImageBytes = null;
            }
        }

        public byte[] ImageBytes
        {
            get
            {
                if (_imageBytes == null)
                {
                    // Min defaults to 0, Max to 1.0 and Exponent to 2.0, and the buffer has three
                    // channels.
                    _imageBytes = GenerateImageBytes(Values, Min, Max, Exponent);
                }
                return _imageBytes;
            }
            private set
            {
                _imageBytes = value;
            }
        }

        private double _exponent = 2.0;
        public double Exponent
        {
            get { return _exponent; }
            set
            {
                _exponent = value;
                ImageBytes = null;
            }
        }

        /// <summary>
        /// Walks every (c, r) cell of the first two dimensions and writes the same byte into each
        /// channel slot of that cell.
        /// </summary>
        private byte[] GenerateImageBytes(double[,,] values, double min, double max, double exponent = 1.0, int channels = 3)
        {
            var rows = values.GetLength(1);
            var columns = values.GetLength(0);

            var range = max - min;
            var bitDepth = 255.0;

            var bytes = new byte[channels * columns * rows];

            for (int c = 0; c < columns; c++)
            {
                for (int r = 0; r < rows; r++)
                {
                    // With 4 rows and 3 channels, cell c=2, r=1 gives (2 × 4 + 1) × 3 = 27, so its
                    // bytes fill offsets 27 to 29.
                    var i = GetIndex(c, r, columns, rows) * channels;
                    // Only the first entry of the third dimension is read. With min 0, max 10,
                    // exponent 2, a value of 5 gives 0.25 × 255 = 63.75, truncated to 63. Values
                    // outside min and max are clamped to them.
                    var curValue = (byte)(Math.Pow(Math.Clamp((values[c, r, 0] - min) / range, 0, 1), exponent) * bitDepth);
                    // With more than three channels, the first byte of each cell is fixed at 255
                    // and the later channels carry the gray value.
                    if (channels<=3)
                    {
                        bytes[i] = curValue;
                    }
                    else
                    {
                        bytes[i] = 255;
                    }
                    for (int ch = 1; ch < channels; ch++)
                    {
                        bytes[i + ch] = curValue;
                    }
                }
            }

            return bytes;
        }

        private int GetIndex(int c, int r, int columns, int rows)
        {
            return c * rows + r;
        }

        public int Width { get { return Values.GetLength(1); } }
        public int Height { get { return Values.GetLength(0); } }

        public double Min
        {
            get { return _min; }
            set
            {
                _min = value;
                ImageBytes = null;
            }
        }
        private double _max = 1.0;
        public double Max
        {
            get { return _max; }
            set
            {
                _max = value;
                ImageBytes = null;
            }
        }

        public LuminanceImage(double[,,] values)
        {
            // Goes through the Values setter, so the cache starts empty.
            Values = values;
        }

        public LuminanceImage(double[,,] values, double min, double max)
            : this(values)
        {
            Min = min;
            Max = max;
        }

    }
}
