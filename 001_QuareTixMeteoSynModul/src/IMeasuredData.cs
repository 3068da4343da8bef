/*
 * Write-only input series G, T, F and H, alongside a readable MeteonormHours result.
 */
#region

using System.Collections.Generic;

#endregion

namespace QuareTix.MeteoSynModul
{
    public interface IMeasuredData
    {
        List<double> G { set; }
        List<double> T { set; }
        List<double> F { set; }
        List<double> H { set; }
        MeteonormHours MeteonormHours { get; }
    }
}
