using System;
using System.Reflection;

namespace QuareTix.MeteoSynModul
{
    public class Info
    {
        /// <summary>
        /// Returns the version of the executing assembly, not of the calling application.
        /// </summary>
        public static string GetVersionString()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            Version version = assembly.GetName().Version;
            return version.ToString();
        }
    }
}
