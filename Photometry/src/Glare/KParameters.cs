/*
 * Groups eight double values into one mutable value type; each is an independent auto-property
 * with no validation or derived values.
 */
namespace Photometry.Glare
{
    public struct KParameters
    {
        public double xT_H { get; set; }
        public double yR_H { get; set; }
        public double C { get; set; }
        public double Gamma { get; set; }
        public double K { get; set; }
        public double H_D { get; set; }
        public double yR_D { get; set; }
        public double xT_D { get; set; }
    }
}
