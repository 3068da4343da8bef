using System;
using System.Linq;

namespace QuareTix.MeteoSynModul
{
    public class FeatureToggle
    {
        /// <summary>
        /// Hides features of MeteoSyn which are under construction.
        /// Just add the attribute *;-IsOn("featurename")                       , to
        /// specify that a feature need to have the a shortcut "featurename"    , in order to be seen.
        /// </summary>
        /// <param name="toggle"></param>
        /// <returns></returns>
        public static bool IsOn(string toggle)
        {
            // This is a plain substring test over the whole command line, case-insensitive, so the
            // executable path or any argument containing the name also turns the toggle on.
            if (System.Environment.CommandLine.ToLower().Contains(toggle.ToLower()))
                return true;
            else return false;
        }
    }
}
