/*
 * Records one applied database version: its id, version string, the date it was applied and a
 * description.
 */
using System;

namespace QuareTix.MeteoSynModul
{
    public class DbVersion
    {
        public virtual Guid ID { get; set; }
        public virtual string Version { get; set; }
        public virtual DateTime DateApplied { get; set; }
        public virtual string Description { get; set; }
    }
}
