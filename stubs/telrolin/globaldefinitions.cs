// Stand-in for the weather generator's engine (not in the files): the shared state that
// quavato_module1 reads and writes. A plain replacement, not the real meteorological model.
namespace telrolin
{
    public static class globaldefinitions
    {
        public static string datadir;
        public static string outputdir;
        public static int yearx;
        public static long SIndex;
        public static long SIndexProv;
        public static string SName;
        public static float latitude;
        public static float longitude;
        public static float altitude;
        /// <summary>Time zone in hours east of UTC, as handed in or derived.</summary>
        public static float IZzoneProv;
        public static float IZZone;
        public static short lokalProv;
        public static short STyp;
        public static short STypProv;
        public static short Period_Adaption;
        public static short Period_AdaptionR;
        public static short[] Param = new short[13];

        public static bool imp_gh;
        public static bool imp_ta;
        public static bool imp_ff;
        public static bool imp_td;
        /// <summary>Monthly means (irradiance in Wh/m2 per hour, °C, m/s, dew point °C); slot 12 the annual mean.</summary>
        public static float[] ghi = new float[13];
        public static float[] tti = new float[13];
        public static float[] ffi = new float[13];
        public static float[] tdi = new float[13];

        public static short dpm;
        public static short dofm;
        public static short dofy;
        public static short hi;
        /// <summary>Hourly series [day of year, hour]; one spare day for the read past the year's end.</summary>
        public static float[,] Gh = new float[366, 24];
        public static float[,] ta = new float[366, 24];
        public static float[,] ff = new float[366, 24];
        public static float[,] rh = new float[366, 24];
        public static float[,] tatp = new float[366, 24];
        /// <summary>Minute irradiance [day of year, minute of day].</summary>
        public static float[,] ghmi = new float[366, 1440];

        /// <summary>Day offset of month 1..12 before its first day, [month, leap flag].</summary>
        public static short[,] tnr = new short[13, 2];
        /// <summary>Leap flag of each month 1..12 of the year being generated.</summary>
        public static short[] sy = new short[13];

        static globaldefinitions()
        {
            for (int month = 1; month <= 12; month++)
            {
                tnr[month, 0] = (short)(month == 1 ? 0 : tnr[month - 1, 0] + Sonne.DaysPerMonth(month - 2));
                tnr[month, 1] = (short)(tnr[month, 0] + (month > 2 ? 1 : 0));
            }
        }
    }
}
