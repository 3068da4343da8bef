/*
 * Holds one country row: a Guid, the wmo2 and wmo3 codes, and names in five languages. ToString
 * returns the eng name, so lists bound to countries show it.
 */
using System;

namespace QuareTix.MeteoSynModul
{
    public class Country
    {
        public virtual Guid ID { get; set; }
        public virtual string wmo2 { get; set; }
        public virtual string wmo3 { get; set; }
        public virtual string deu { get; set; }
        public virtual string eng { get; set; }
        public virtual string fra { get; set; }
        public virtual string ita { get; set; }
        public virtual string esp { get; set; }

        public override string ToString()
        {
            return eng;
        }
    }
}
