/*
 * Copies a year of 8760 hourly values out of a MeteonormHours result into four arrays, taking rows
 * 0 to 3 of its hours table as Gh, Ta, FF and RH.
 */
using QuareTix.Common;

namespace QuareTix.MeteoSynModul
{
    public class MeteoTestHours
    {
        double[] _FF = new double[8760];
		double[] _Gh = new double[8760];
		double[] _RH = new double[8760];
		double[] _Ta = new double[8760];
				
		public MeteoTestHours(MeteonormHours meteo) 
		{
			for (int i=0; i<8760;i++)
			{
                // Gh is rounded half away from zero, like MeteonormHours.G: 2.5 becomes 3 and -2.5
                // becomes -3.
                Gh[i] = System.Math.Round(meteo.hours.fd[0, i], System.MidpointRounding.AwayFromZero);
				Ta[i] = meteo.hours.fd[1, i];
				FF[i] = meteo.hours.fd[2, i];
				RH[i] = meteo.hours.fd[3, i];
			}

		}
		
		public double[] FF
		{
			get
			{
				return this._FF;
			}
			set
			{
				this._FF = value;
			}
		}
		
		public double[] Gh
		{
			get
			{
				return this._Gh;
			}
			set
			{
				this._Gh = value;
			}
		}
		
		public double[] RH
		{
			get
			{
				return this._RH;
			}
			set
			{
				this._RH = value;
			}
		}
		
		public double[] Ta
		{
			get
			{
				return this._Ta;
			}
			set
			{
				this._Ta = value;
			}
		}

	}
}
