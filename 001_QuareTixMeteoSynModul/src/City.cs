/*
 * Holds one city's identifier, name, Iso2 code and Lat, Lon, Alt and TZone values as a plain ICity
 * data object, with each property reading and writing its own field directly and no checks on the
 * values.
 */
using System;

namespace QuareTix.MeteoSynModul
{
    /// <summary>
    /// Plain mapped entity; properties are virtual so NHibernate can proxy them.
    /// </summary>
    public class City : ICity
    {
        /// <summary>
        /// Stays Guid.Empty until the ID setter runs, since nothing here generates an identifier.
        /// </summary>
        private Guid _id;
        private String _iso2;
        private double _alt;
        private double _tZone;
        private String _name;
        /// <summary>
        /// The double fields default to 0 until set, so an unset coordinate looks the same as a
        /// real zero.
        /// </summary>
        private double _lat;
        private double _lon;

        public virtual Guid ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public virtual String Iso2
        {
            get { return _iso2; }
            set { _iso2 = value; }
        }

        public virtual double Alt
        {
            get { return _alt; }
            set { _alt = value; }
        }

        public virtual double TZone
        {
            get { return _tZone; }
            set { _tZone = value; }
        }

        public virtual String Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public virtual double Lat
        {
            get { return _lat; }
            set { _lat = value; }
        }

        public virtual double Lon
        {
            get { return _lon; }
            set { _lon = value; }
        }

        /// <summary>
        /// Returns the name so list controls display the city by name.
        /// </summary>
        public override string ToString()
        {
            // Gives null if Name was never set, because the getter returns the field unchanged.
            return Name;
        }
    }
}
