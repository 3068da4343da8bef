/*
 * One location record: a Guid ID, a WmoId, name, country and state, latitude, longitude, altitude
 * and time zone, postal code and data source, integer start and end values for T and G, the means
 * Gm, Tm and Fm, and a file name.
 */
using System;

namespace QuareTix.MeteoSynModul
{
    public interface ILocation
    {
        Guid ID { get; set; }
        string WmoId { get; set; }
        string Name { get; set; }
        string Country { get; set; }
        string State { get; set; }

        double Lat { get; set; }
        double Lon { get; set; }
        double Alt { get; set; }
        double TZone {get; set; }

        string PCode { get; set; }
        string DSource { get; set; }

        int TStart { get; set; }
        int TEnd { get; set; }

        int GStart { get; set; }
        int GEnd { get; set; }

        double Gm { get; set; }
        double Tm { get; set; }
        double Fm { get; set; }

        String FileName { get; set; }
    }
}
