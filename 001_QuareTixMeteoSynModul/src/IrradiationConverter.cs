/*
 * Registers irradiation conversions around Wh/m2 as the base unit, which this code treats as a
 * mean hourly value, so daily totals are divided by 24 to reach it. Each RegisterConversion call
 * in the static constructor pairs a to-base with a from-base function for one unit before any
 * conversion runs. W/m2 maps one to one onto the base.
 */
namespace QuareTix.MeteoSynModul
{
    public class IrradiationConverter: UnitConverter<IrradiationUnit,double>
    {
        public delegate double ConvertDelegateWithMonth(double input, int month);

        static IrradiationConverter()
        {
            BaseUnit = IrradiationUnit.Wh_m2;
            RegisterConversion( IrradiationUnit.MJ_m2, new ConvertDelegate(MJ_m2ToBase), new ConvertDelegate(BasetoMJ_m2));
            RegisterConversion( IrradiationUnit.Whd_m2, new ConvertDelegate (Whd_m2ToBase),  new ConvertDelegate(BaseToWhd_m2));
            RegisterConversion( IrradiationUnit.kJd_m2, new ConvertDelegate (kJd_m2ToBase),  new ConvertDelegate(BaseTokJd_m2));
            RegisterConversion( IrradiationUnit.kWhd_m2, new ConvertDelegate (kWhd_m2ToBase),  new ConvertDelegate(BaseTokWhd_m2));
            RegisterConversion( IrradiationUnit.W_m2, new ConvertDelegate(W_m2ToBase),  new ConvertDelegate(BaseToW_m2));
        }

        private static int GetDaysInmonth(int month)
        {
            var daysInMonth = System.DateTime.DaysInMonth(2010, month + 1);
            return daysInMonth;
        }

        /// <summary>
        /// A mean irradiance in W/m2 is the mean hourly value in Wh/m2, so it equals the base.
        /// </summary>
        static double W_m2ToBase(double input)
        {
            return input;
        }

        static double BaseToW_m2(double input)
        {
            return input;
        }

        private static double kWhd_m2ToBase(double input)
        {
            // Daily kWh to mean hourly Wh: 4.8 kWh/d gives 4.8 / 24 × 1000 = 200.
            return ((input / 24) * 1000.0);
        }

        private static double BaseTokWhd_m2(double input)
        {
            return (input * 24) / 1000.0;
        }

        static double Whd_m2ToBase (double input)
        {
            // Daily Wh to mean hourly Wh, e.g. 4800 Wh/d gives 200.
            return (input / 24.0);
        }

        static double BaseToWhd_m2(double input)
        {
            return (input * 24.0);
        }

        static double BaseTokJd_m2(double input)
        {
            // 86.4 is 24 h × 3600 s / 1000, turning a mean of 200 W/m2 into 17280 kJ per day.
            return (input * 86.4);
        }

        static double kJd_m2ToBase(double input)
        {
            return (input / 86.4);
        }

        static double BasetoMJ_m2(double input)
        {
            // About 277.78 Wh make one MJ, so a mean of 200 gives 200 / 277.78 × 24 ≈ 17.28 MJ per
            // day.
            return (input / 277.77778)*24.0; 
        }

        static double MJ_m2ToBase(double input)
        {
            return (input * 277.777778 / 24.0);
        }
    }
}
