/*
 * Generic base for converting values between units through one base unit per concrete converter. A
 * derived class sets BaseUnit and registers a delegate pair per other unit in its static
 * constructor, and Convert then maps the source unit to the base and the base to the target.
 * BaseUnit and both dictionaries are static per closed generic type, so converters with different
 * type arguments keep separate registries.
 */
using System;
using System.Collections.Generic;
using QuareTix.MeteoSynModul;

namespace QuareTix.MeteoSynModul
{
    public abstract class  UnitConverter<TUnitType, TValueType>
    {
        public delegate double ConvertDelegate(double input);
        protected static TUnitType BaseUnit;

        private static Dictionary<TUnitType, Delegate> ConversionTo;
        private static Dictionary<TUnitType, Delegate> ConversionFrom;

        public static void RegisterConversion(TUnitType convertToUnit, Delegate conversionTo, Delegate conversionFrom)
        {
            if(ConversionFrom == null)
            {
                ConversionFrom = new Dictionary<TUnitType, Delegate>();
            }
            if (ConversionTo == null)
            {
                ConversionTo = new Dictionary<TUnitType, Delegate>();
            }
            // The names are crossed: ConversionFrom stores the unit-to-base delegate and
            // ConversionTo the base-to-unit one; registering a unit twice throws from
            // Dictionary.Add.
            ConversionFrom.Add(convertToUnit, conversionTo);
            ConversionTo.Add(convertToUnit, conversionFrom);
        }

        public TValueType Convert(TValueType value, TUnitType from, TUnitType to)
        {
            if (from.Equals(to)) return value;

            if (!from.Equals(BaseUnit))
            {
                // An unregistered unit throws KeyNotFoundException; e.g. 212 Fahrenheit becomes
                // 100 Celsius here.
                value = (TValueType)ConversionFrom[from].DynamicInvoke(new object[] { value });
            }

            if(!to.Equals(BaseUnit))
            {
                value = (TValueType)ConversionTo[to].DynamicInvoke(new object[] { value } );
            }

            return value;
        }

        public TValueType Convert(TValueType value, TUnitType from, TUnitType to, int month)
        {
            // Month is zero-based and 2010 is not a leap year, so February counts 28 days; the
            // registered delegates must accept (value, days), since DynamicInvoke throws on an
            // argument-count mismatch.
            int daysInMonth = DateTime.DaysInMonth(2010, month + 1);
            if (from.Equals(to)) return value;

            if (!from.Equals(BaseUnit))
            {
                value = (TValueType)ConversionFrom[from].DynamicInvoke(new object[] { value, daysInMonth });
            }

            if (!to.Equals(BaseUnit))
            {
                value = (TValueType)ConversionTo[to].DynamicInvoke(new object[] { value, daysInMonth });
            }

            return value;
        }
    }

    public class TemperatureConverter : UnitConverter<Temperature, double>
    {
        static TemperatureConverter()
        {
            BaseUnit = Temperature.Celsius;
            // Fahrenheit is the only non-base unit registered for temperatures.
            RegisterConversion(Temperature.Fahrenheit, new ConvertDelegate(FtoC), new ConvertDelegate(CtoF));
        }
     
        static double FtoC(double input)
        {
            return (input - 32) * 5 / 9;
        }

        public static double CtoF(double input)
        {
            return (input * 9 / 5) + 32;
        }
    }
}
