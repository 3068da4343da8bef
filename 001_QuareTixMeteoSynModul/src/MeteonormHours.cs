/*
 * Reads hourly Meteonorm results from a table whose rows 0 to 3 hold the hourly series at columns
 * 0 to 8759. Summary values are stored past the hours: the years at column 8760, and the error
 * code and means at column 8761.
 */
using QuareTix.Common;

namespace QuareTix.MeteoSynModul
{
    public class MeteonormHours : MeteonormData, IMeteonormHours
    {

        private const int Steps = 8760;

        public override double ErrorCode
        {
            get { return System.Convert.ToDouble(hours.fd[0, 8761]); }
        }

        public override string ErrorMessage
        {
            get
            {
                // Codes below the table's entry count are looked up, so -999 gives the DLL error
                // text; codes of 14 and above give Unknown Error.
                if (ErrorCode < errorMsg.Count)
                {
                    return errorMsg[hours.fd[0, 8761]];
                }
                return "Unknown Error";
            }
        }

        public override int GEndYear
        {
            get { return System.Convert.ToInt16(hours.fd[3, Steps]); }
        }

        public override double GMean
        {
            // The stored value is multiplied by 24 * 365 = 8760, so 0.5 gives 4380.
            get { return System.Convert.ToDouble(hours.fd[1, 8761] * 24f * 365f); }
        }

        public override int GStartYear
        {
            get { return System.Convert.ToInt16(hours.fd[2, Steps]); }
        }

        public override double TMean
        {
            get { return System.Convert.ToDouble(hours.fd[2, 8761]); }
        }
        #region IMeteonormHours Member

        public double G(int i )
        {
            return System.Math.Round(hours.fd[0, i], System.MidpointRounding.AwayFromZero);
        }

        public double T(int i)
        {
            return hours.fd[1, i];
        }

        public double F(int i)
        {
            return hours.fd[2, i];
        }
        
        public double H(int i )
        {
            return hours.fd[3, i];
        }
    

        #endregion
    }
}
