/*
 * Base for Meteonorm results. It holds the hours, minutes and import buffers and maps numeric
 * error codes to German messages. Subclasses report the error code, message, start and end year
 * and the means from their own buffer.
 */
using System.Collections.Generic;

namespace QuareTix.MeteoSynModul
{
    public abstract class MeteonormData : QuareTix.MeteoSynModul.IMeteonormData
    {
        public telrolin.quavato_class1.f8762_4s hours;
		public telrolin.quavato_class1.f525602_4s minutes;
        public telrolin.quavato_class1.impdata import;

        /// <summary>
        /// Keys run from 0 to 12 plus -999, fourteen entries in all; ErrorMessage in MeteonormHours
        /// compares codes against this count.
        /// </summary>
        protected readonly Dictionary<float, string> errorMsg = new Dictionary<float, string>
        {	
            {0, "Kein Fehler"},
            {1, "Interpolation nicht möglich"},
            {2, "Generierung der Tageswerte der Globalstrahlung nicht möglich"},
            {3, "Generierung der Stundenwerte der Globalstrahlung nicht möglich"},
            {4, "Generierung der Minutenwerte der Globalstrahlung nicht möglich"},
            {5, "Generierung der Diffusstrahlung nicht möglich"},
            {6, "Generierung der Temperatur nicht möglich"},
            {7, "Generierung der Windgeschwindigkeit nicht möglich"},
            {8, "Generierung der Niederschlagsdaten nicht möglich"},
            {9, "Generierung der relativen Feuchte nicht möglich"},
            {10, "Generierung der langwelligen Strahlung nicht möglich"},
            {11, "Generierung der Sonnenscheindauer nicht möglich"},
            {12, "Meteodaten nicht gefunden"},
            {-999, "Fehler MeteoDll"}
        };
        
        /// <summary>
        /// Each cell of rows 0 to 3, columns 0 to 11, of the import buffer starts at -999, the code
        /// this table lists for a DLL error.
        /// </summary>
        public MeteonormData()
        {
        	import.Initialize();
            for (var i = 0; i <= 3; i++)
            {
                for (var j = 0; j <= 11; j++)
                {
                    import.fd[i,j] = -999;
                }
            }
        }
        public abstract double ErrorCode { get; }

        public abstract string ErrorMessage { get; }

        public abstract int GEndYear { get; }

        public abstract double GMean { get; }

        public abstract int GStartYear { get; }

        public abstract double TMean { get; }
    }
}
