/*
 * Describes a numeric interval from From to To, sampled every Resolution, with each end either
 * included or excluded. An excluded end is moved inward by one Resolution in RealFrom and RealTo.
 * Delta, Count and Steps are computed from those on every read. Each setter raises PropertyChanged
 * for itself and for the computed properties that depend on it. The Count setter does not store a
 * count; it derives a new Resolution from the current Delta.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Photometry.Utilities
{
    public class Range : INotifyPropertyChanged
    {
        double _from;

        bool _includefrom = true;
        double _to = 1;
        bool _includeto = true;
        double _resolution = 0.1;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The setters call this without a name, so they raise the event with "", which listeners
        /// by convention treat as "all properties changed". Exceptions thrown by handlers are
        /// caught and dropped.
        /// </summary>
        protected void NotifyPropertyChanged(string propertyName = "")
        {
            if (this.PropertyChanged != null)
            {
                try
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
                catch (Exception ex)
                {
                    string text = ex.Message;
                }
            }
        }


        public double From
        {
            get
            {
                return _from;
            }
            set
            {
                this._from = value;
                this.NotifyPropertyChanged();
                this.NotifyPropertyChanged("Delta");
                this.NotifyPropertyChanged("Count");
            }
        }

        public bool IncludeFrom
        {
            get
            {
                return _includefrom;
            }
            set
            {
                this._includefrom = value;
                this.NotifyPropertyChanged();
                this.NotifyPropertyChanged("From");
                this.NotifyPropertyChanged("Delta");
                this.NotifyPropertyChanged("Count");
            }
        }


        /// <summary>
        /// With From = 0, Resolution = 0.1 and IncludeFrom false, this returns 0.1.
        /// </summary>
        public double RealFrom
        {
            get
            {
                if (IncludeFrom)
                {
                    return From;
                }
                else
                {
                    return From + Resolution;
                }
            }
        }
        public double To
        {
            get
            {
                return _to;
            }
            set
            {
                this._to = value;
                this.NotifyPropertyChanged();
                this.NotifyPropertyChanged("Delta");
                this.NotifyPropertyChanged("Count");
            }
        }

        public bool IncludeTo
        {
            get
            {
                return _includeto;
            }
            set
            {
                this._includeto = value;
                this.NotifyPropertyChanged();
                this.NotifyPropertyChanged("To");
                this.NotifyPropertyChanged("Delta");
                this.NotifyPropertyChanged("Count");
            }
        }
        /// <summary>
        /// With To = 1, Resolution = 0.1 and IncludeTo false, this returns 0.9.
        /// </summary>
        public double RealTo
        {
            get
            {
                if (IncludeTo)
                {
                    return To;
                }
                else
                {
                    return To - Resolution;
                }
            }
        }


        public double Delta
        {
            get
            {
                return RealTo - RealFrom;
            }
        }

       
        /// <summary>
        /// A new list is built on each read. From 0 to 1 with Resolution 0.25, it holds 0, 0.25,
        /// 0.5, 0.75 and 1. When Delta is negative, Count is 0 or less and the list is empty.
        /// </summary>
        public List<double> Steps
        {
            get
            {
                List<double> steps = new List<double>();

                for (int i = 0; i < Count; i++)
                {
                    steps.Add(RealFrom + i * Resolution);
                }

                return steps;
            }
        }

        public double Resolution
        {
            get
            {
                return _resolution;
            }
            set
            {
                this._resolution = value;
                this.NotifyPropertyChanged();
                this.NotifyPropertyChanged("Count");
            }
        }

        
        public int Count
        {
            get
            {
                // Truncates after a small allowance, so 0..0.3 by 0.1 (2.9999...) gives 4; zero
                // Resolution gives an overflowed cast.
                return ((int)(Delta / Resolution + 1e-9)) + 1;
            }

            // From 0 to 1 with Count = 5 gives Resolution 1 / 4 = 0.25. A count of 1 or a zero
            // Delta gives Resolution 1. Delta is read before Resolution changes, so an excluded
            // end is measured with the old Resolution.
            set
            {
                double count = value;
                count--;
                Double resolution = 1;

                if ((Delta != 0 && count != 0))
                {
                    resolution = Delta / (count);
                }

                Resolution = resolution;
            }
        }

        

        /// <summary>
        /// Each property setter runs and raises its notifications, though no handler can be
        /// attached yet.
        /// </summary>
        public Range(double from, double to, double resolution)
        {
            this.From = from;
            this.To = to;
            this.Resolution = resolution;
        }

        /// <summary>
        /// The end flags are set after Resolution, so RealFrom and RealTo use the resolution given
        /// here.
        /// </summary>
        public Range(double from, double to, double resolution, bool includefrom, bool includeto) : this(from, to, resolution)
        {
            this.IncludeFrom = includefrom;
            this.IncludeTo = includeto;
        }

        /// <summary>
        /// From and To must be set before Count, because the Count setter derives Resolution from
        /// Delta. With both ends included by default, Delta is simply To − From.
        /// </summary>
        public Range(double from, double to, int count)
        {
            this.From = from;
            this.To = to;
            this.Count = count;
        }

    }

}
