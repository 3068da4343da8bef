/*
 * A log4net pattern converter that writes the path of the special folder named by its Option,
 * parsed case-insensitively, e.g. "CommonApplicationData".
 */
using System;
using System.IO;
using log4net.Util;

namespace QuareTix.MeteoSynModul
{
    /// <summary>
    /// Katalogpfade über Pattern Converter holen
    /// </summary>
    public class SpecialFolderPatternConverter : PatternConverter
    {
        override protected void Convert(TextWriter writer, object state)
        {
            var folderEnum = (Environment.SpecialFolder)Enum.Parse(typeof(Environment.SpecialFolder), Option, true);
            writer.Write(Environment.GetFolderPath(folderEnum));
        }
    }
}
