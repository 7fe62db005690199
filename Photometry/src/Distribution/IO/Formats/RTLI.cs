/*
 * Defines an abstract base whose IdentificationString is the runtime class name in brackets. Four
 * subclasses, Anwendung, Messung, Dateien and Fahrweg, hold typed values for sections of key=value
 * text, as their embedded samples show. The subclasses add only properties and do no parsing.
 * FromStringList is the base's only conversion entry point: it gathers types by reflection,
 * inspects the first string, and returns null.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;

using Photometry.Utilities;

namespace Photometry.Distribution.IO.Formats
{
    abstract class TechnoteamClass
    {
        /// <summary>
        /// Uses GetType(), so a Fahrweg instance gives "[Fahrweg]". None of the subclasses here
        /// overrides it.
        /// </summary>
        public virtual String IdentificationString
        {
            get
            {
                return "[" + this.GetType().Name + "]";
            }
        }

        public TechnoteamClass FromStringList(List<String> stringlist)
        {
            // Candidate types come from the assembly that defines TTL.
            var dts = typeof(TTL).GetTypeInfo().Assembly.DefinedTypes;
            System.Reflection.TypeInfo technoteamtype = typeof(TechnoteamClass).GetTypeInfo();
            var ts = dts.ToArray();
            var acts = ts.Cast<TypeInfo>();
            // Keeps each candidate t for which t.IsAssignableFrom(TechnoteamClass) holds, that is,
            // TechnoteamClass itself and the types it derives from or implements.
            var assignabletypes = acts.Where(t => t.IsAssignableFrom(technoteamtype));
            TypeInfo[] assignabletypearray = assignabletypes.ToArray();

            // Requires a non-empty list; an empty one throws ArgumentOutOfRangeException here.
            String name = stringlist[0];
            if(name.StartsWith("["))
            {

            }
            return null;
        }
    }

    /// <summary>
    /// Holds the APP section values. Each field's trailing comment names the text key it
    /// corresponds to, and the class does no parsing itself.
    /// </summary>
    class Anwendung : TechnoteamClass
    {
        //Section APP
        /*
        OS=Microsoft Windows [Version 5.1.2600]
        Version=2.82
        Framegrabber Type=xxx
        Framegrabber FileIO=no
        Camera Type=/home/LUM_NT/camera/GCS/CVL/CVL_131
        Created=09.02.2015-07:41:45
        CalibrationDir=E:\EasyAccess\...............
         */
        private String _betriebssystem;//"OS"
        private String _softwareversion;//"Version"
        private String _framegrabbertyp;//"Framegrabber Type"
        private String _kameratyp;
        private DateTime _erstellungszeitpunkt;//"Created"
        private String _kalibrierverzeichnis;//"CalibrationDir"

        public String Betriebssystem { get { return _betriebssystem; } set { _betriebssystem = value; } }
        public String Softwareversion { get { return _softwareversion; } set { _softwareversion = value; } }
        public String Framegrabbertyp { get { return _framegrabbertyp; } set { _framegrabbertyp = value; } }
        public String Kameratyp { get { return _kameratyp; } set { _kameratyp = value; } }
        public DateTime Erstellungszeitpunkt { get { return _erstellungszeitpunkt; } set { _erstellungszeitpunkt = value; } }
        public String Kalibrierverzeichnis { get { return _kalibrierverzeichnis; } set { _kalibrierverzeichnis = value; } }
    }

    /// <summary>
    /// The sample's ON/OFF entries are held as bools here; this class does no text conversion.
    /// </summary>
    class Messung : TechnoteamClass
    {
        /*
        Typ=SPOT
        Strahlen=OFF
        Referenzphotometer=OFF
        Uebersteuerung=ON
         */
        private String _typ;
        private bool _strahlen;
        private bool _referenzphotometer;
        private bool _uebersteuerung;

        public String Typ { get { return _typ; } set { _typ = value; } }
        public bool Strahlen { get { return _strahlen; } set { _strahlen = value; } }
        public bool Referenzphotometer { get { return _referenzphotometer; } set { _referenzphotometer = value; } }
        public bool Uebersteuerung { get { return _uebersteuerung; } set { _uebersteuerung = value; } }
    }

    /// <summary>
    /// Holds file entries as text. Strahlen here is a string, unlike the bool of the same name in
    /// Messung.
    /// </summary>
    class Dateien : TechnoteamClass
    {
        /*
        LVK=c:/tt/lvk/default.KLD
        Strahlen=
        Referenzphotometer=none       
         */
        private String _lvk;//"LVK"
        private String _strahlen;//"Strahlen"
        private String _referenzphotometer;//"Referenzphotometer"

        public String Lvk { get { return _lvk; } set { _lvk = value; } }
        public String Strahlen { get { return _strahlen; } set { _strahlen = value; } }
        public String Referenzphotometer { get { return _referenzphotometer; } set { _referenzphotometer = value; } }
    }

    /// <summary>
    /// The phi and theta limits and steps are held as Decimal, so sample values such as 5.000000
    /// are stored exactly.
    /// </summary>
    class Fahrweg : TechnoteamClass
    {
        /*
        Typ=EXTRAPOLATE2
        Optimierung=TIME
        PhiMin=0.000000
        PhiMax=90.000000
        DeltaPhi=5.000000
        ThetaMin=0.000000
        ThetaMax=90.000000
        DeltaTheta=5.000000
        Messobjektposition=E                   
         */
        private String _typ;
        private String _optimierung;
        private Decimal _phimin;
        private Decimal _phimax;
        private Decimal _deltaphi;
        private Decimal _thetamin;
        private Decimal _thetamax;
        private Decimal _deltatheta;
        private String _messobjektposition;

        public String Typ { get { return _typ; } set { _typ = value; } }
        public String Optimierung { get { return _optimierung; } set { _optimierung = value; } }
        public Decimal PhiMin { get { return _phimin; } set { _phimin = value; } }
        public Decimal PhiMax { get { return _phimax; } set { _phimax = value; } }
        public Decimal DeltaPhi { get { return _deltaphi; } set { _deltaphi = value; } }
        public Decimal ThetaMin { get { return _thetamin; } set { _thetamin = value; } }
        public Decimal ThetaMax { get { return _thetamax; } set { _thetamax = value; } }
        public Decimal DeltaTheta { get { return _deltatheta; } set { _deltatheta = value; } }
        public String Messobjektposition { get { return _messobjektposition; } set { _messobjektposition = value; } }
    }
}
