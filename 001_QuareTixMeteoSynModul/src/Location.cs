/*
 * Location is a mutable, settable-only record of one site: identity, station id, name, country and
 * state, coordinates and altitude, time zone, postal code, data source, file name, two integer
 * start/end pairs and three double values, all exposed as virtual properties over private fields.
 * Nothing is validated or derived on set. ToString joins postal code and name, and
 * PostalCodeToLocationAdapter fills a Location from a PostalCodes lookup result so it can be used
 * wherever a Location or ILocation is expected.
 */
using QuareTix.MeteoSynModul;
using System;

namespace QuareTix.MeteoSynModul
{
    /// <summary>
    /// Summary description for Location.
    /// </summary>
    public class Location : ILocation
    {
        /// <summary>
        /// Leaves every field at its default: an empty Guid, null strings and zero numbers.
        /// </summary>
        public Location()
        {
        }
        private Guid idField;
        private string wmoIdField;
        private string nameField;
        private string countryField;
        private string stateField;
        private double latField;
        private double lonField;
        private double altField;
        private int TStartField;
        private int TEndField;

        /// <summary>
        /// GStart and GEnd feed WbvCreator.AppendYearToFilename, which appends both only when
        /// GStart is above zero and below GEnd.
        /// </summary>
        private int GStartField;
        private int GEndField;

        private double gmField;
        private double tmField;
        private double fmField;

        /// <summary>
        /// WbvCreator.CreateWbvAndCorrectTZone negates this value on the passed object itself, so
        /// calling it twice on one instance restores the original sign.
        /// </summary>
        private double TZoneField;
        private string PCodeField;
        private string DSourceField;
        private string FileNameField;
        public virtual System.Guid ID
        {
            get { return this.idField; }
            set { this.idField = value; }
        }
        public virtual string FileName
        {
            get { return this.FileNameField; }
            set { this.FileNameField = value; }
        }
        public virtual string WmoId
        {
            get { return this.wmoIdField; }
            set { this.wmoIdField = value; }
        }
        public virtual string Name
        {
            get { return this.nameField; }
            set { this.nameField = value; }
        }
        public virtual string Country
        {
            get { return this.countryField; }
            set { this.countryField = value; }
        }
        public virtual string State
        {
            get { return this.stateField; }
            set { this.stateField = value; }
        }
        public virtual double Lat
        {
            get { return this.latField; }
            set { this.latField = value; }
        }
        public virtual double Lon
        {
            get { return this.lonField; }
            set { this.lonField = value; }
        }
        public virtual double Alt
        {
            get { return this.altField; }
            set { this.altField = value; }
        }
        public virtual double TZone
        {
            get { return this.TZoneField; }
            set { this.TZoneField = value; }
        }
        public virtual string PCode
        {
            get { return this.PCodeField; }
            set { this.PCodeField = value; }
        }
        public virtual string DSource
        {
            get { return this.DSourceField; }
            set { this.DSourceField = value; }
        }
        public virtual int TStart
        {
            get { return this.TStartField; }
            set { this.TStartField = value; }
        }
        public virtual int TEnd
        {
            get { return this.TEndField; }
            set { this.TEndField = value; }
        }
        public virtual int GStart
        {
            get { return this.GStartField; }
            set { this.GStartField = value; }
        }
        public virtual int GEnd
        {
            get { return this.GEndField; }
            set { this.GEndField = value; }
        }
        public virtual double Gm
        {
            get { return this.gmField; }
            set { this.gmField = value; }
        }
        public virtual double Tm
        {
            get { return this.tmField; }
            set { this.tmField = value; }
        }
        public virtual double Fm
        {
            get { return this.fmField; }
            set { this.fmField = value; }
        }

        /// <summary>
        /// String.Format renders a null PCode as empty: PCode "8001" with Name "Bern" gives "8001
        /// Bern", while a null PCode gives " Bern" with a leading space.
        /// </summary>
        public override string ToString()
        {
            return String.Format("{0} {1}", PCode, Name);
        }
    }

    class PostalCodeToLocationAdapter : Location
    {
        /// <summary>
        /// Copies six values; ID, Alt, TZone, WmoId, DSource, FileName and the start/end and mean
        /// fields keep their defaults. A null postalCode throws NullReferenceException on the first
        /// read.
        /// </summary>
        public PostalCodeToLocationAdapter(PostalCodes postalCode)
            : base()
        {
            this.Name = postalCode.Location;
            this.Country = postalCode.CountryCode;
            this.Lat = postalCode.Lat;
            this.Lon = postalCode.Lon;
            this.PCode = postalCode.ZipCode;
            this.State = postalCode.State;
        }
    }
}
