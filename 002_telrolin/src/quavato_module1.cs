/*
 * Builds one year of output in four rows (Gh, ta, ff and rh), either hourly or per minute, with
 * two trailing columns for the period years, a status code and annual means. Both entry methods
 * prefill their buffer with -999 and check for dat2005pwv.mdb. They then write location, time
 * zone, reference period and station type into static globaldefinitions fields before calling
 * InterPolation.set_location_params and Chain_algorithms.Calculate. IDs above 100 go through
 * read_wmonr, which reads station metadata from stn2005v.mdb and overwrites the caller's location;
 * other IDs become type 6 when Impdata carries values and type 5 otherwise. Results are read back
 * from the global day-by-hour arrays, and the minute method also runs mngen.ktmin_gen2 and
 * interpolates between hours. All of this passes through static state, so each call overwrites
 * what the previous one set.
 */
using System;
using System.Data.OleDb;
using System.IO;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace telrolin
{
    [StandardModule()]
    public sealed class quavato_module1
    {
        /// <summary>
        /// These four period-year fields are written only inside read_wmonr and are static, so
        /// every call shares them. When its query returns no row, the years of an earlier call stay
        /// and are still written to the period column for type 3.
        /// </summary>
        private static short beginnPT;

        private static short beginnPG;

        private static short endPT;

        private static short endPG;
        /// <summary>
        /// Returns 8760 hourly values per row in columns 0-8759 and the period years in column
        /// 8760. Column 8761 holds the status in row 0 and the annual means of ghi, tti and ffi in
        /// rows 1-3. Status stays -999 if an exception escapes before it is set, is 12 when
        /// dat2005pwv.mdb is missing, 0 after a successful calculation, and otherwise the number
        /// truncated from the calculation's error message.
        /// </summary>
        public static quavato_class1.f8762_4s get_meteo_h(string ID, string name, float lat, float lon, float alt, float tzone, short lage, short beginnP, short endP, quavato_class1.impdata Impdata, string datapath)
        {
            quavato_class1.f8762_4s hours = default(quavato_class1.f8762_4s);
            try
            {
                // default(...) leaves fd null, so Initialize has to run before the first write; it
                // allocates 4 by 8762.
                hours.Initialize();
                // Every cell starts at -999, so hours, period years and status that are never
                // written read as missing.
                long row = 0L;
                // Inside checked, an overflowing cast or sum throws into the outer catch instead
                // of wrapping.
                checked
                {
                    do
                    {
                        long col = 0L;
                        do
                        {
                            hours.fd[(int)row, (int)col] = -999f;
                            col += 1L;
                        }
                        while (col <= 8761L);
                        row += 1L;
                    }
                    while (row <= 3L);
                    // The file names are appended by plain concatenation, so datapath has to end
                    // with a directory separator for dat2005pwv.mdb and stn2005v.mdb to be found;
                    // outputdir is set to the same directory.
                    globaldefinitions.datadir = datapath;
                    globaldefinitions.outputdir = globaldefinitions.datadir;
                    // Without this file nothing is calculated: the buffer returns all -999 except
                    // status 12.
                    if (!File.Exists(globaldefinitions.datadir + "dat2005pwv.mdb"))
                    {
                        hours.fd[0, 8761] = 12f;
                    }
                    else
                    {
                        // The year is fixed at 2005. Conversions.ToLong throws on an ID that is
                        // not numeric, which ends in the outer catch with status -999 and no data.
                        globaldefinitions.yearx = 2005;
                        globaldefinitions.SIndex = Conversions.ToLong(ID);
                        globaldefinitions.SName = name;
                        globaldefinitions.latitude = lat;
                        globaldefinitions.longitude = lon;
                        globaldefinitions.altitude = alt;
                        // Any tzone below -12 asks for the zone to be derived: calc_timezone runs
                        // and the result is taken from IZZone. So -12 itself is used as given.
                        if (tzone >= -12f)
                        {
                            globaldefinitions.IZzoneProv = tzone;
                        }
                        else
                        {
                            InterPolation.calc_timezone();
                            globaldefinitions.IZzoneProv = globaldefinitions.IZZone;
                        }
                        // lage is stored as given; for type 3 read_wmonr replaces it with the
                        // station's lokaldb value.
                        globaldefinitions.lokalProv = lage;
                        // Start years up to 1980 select the older reference period (flag 0); later
                        // ones the newer (flag 1). Set before read_wmonr, which reads them.
                        if (beginnP <= 1980)
                        {
                            globaldefinitions.Period_Adaption = 0;
                            globaldefinitions.Period_AdaptionR = 0;
                        }
                        else
                        {
                            globaldefinitions.Period_Adaption = 1;
                            globaldefinitions.Period_AdaptionR = 1;
                        }
                        // IDs above 100 are looked up in the mn60_stations table. read_wmonr then
                        // replaces the name, coordinates, altitude, lage and time zone set above,
                        // and an exception from it reaches the outer catch.
                        if (globaldefinitions.SIndex > 100L)
                        {
                            globaldefinitions.STyp = 3;
                            read_wmonr();
                        }
                        else if (Impdata.fd[0, 6] > -99f | Impdata.fd[1, 6] > -99f | Impdata.fd[2, 6] > -99f | Impdata.fd[3, 6] > -99f)
                        {
                            globaldefinitions.STyp = 6;
                            globaldefinitions.imp_gh = true;
                            // imp_gh stays true only if all 12 values of row 0 are above zero; one
                            // month at 0 or -999 rejects the whole row.
                            short month = 0;
                            do
                            {
                                if (Impdata.fd[0, month] <= 0f)
                                {
                                    globaldefinitions.imp_gh = false;
                                }
                                month += 1;
                            }
                            while (month <= 11);
                            if (globaldefinitions.imp_gh)
                            {
                                // Index 12 collects the sum of months 0-11 and is divided by 12
                                // after the loop: twelve values of 150 give ghi[12] = 150.
                                globaldefinitions.ghi[12] = 0f;
                                month = 0;
                                do
                                {
                                    globaldefinitions.ghi[month] = Impdata.fd[0, month];
                                    globaldefinitions.ghi[12] += globaldefinitions.ghi[month];
                                    month += 1;
                                }
                                while (month <= 11);
                                globaldefinitions.ghi[12] /= 12f;
                            }
                            globaldefinitions.imp_ta = true;
                            // Row 1 is rejected when months 0, 3 and 6 are all exactly 0, or when
                            // any of those three is -999. The other nine months are not tested,
                            // and zero or negative values pass.
                            if ((Impdata.fd[1, 0] == 0f & Impdata.fd[1, 3] == 0f & Impdata.fd[1, 6] == 0f) | ((Impdata.fd[1, 0] == -999f | Impdata.fd[1, 3] == -999f) | Impdata.fd[1, 6] == -999f))
                            {
                                globaldefinitions.imp_ta = false;
                            }
                            if (globaldefinitions.imp_ta)
                            {
                                globaldefinitions.tti[12] = 0f;
                                month = 0;
                                do
                                {
                                    globaldefinitions.tti[month] = Impdata.fd[1, month];
                                    globaldefinitions.tti[12] += globaldefinitions.tti[month];
                                    month += 1;
                                }
                                while (month <= 11);
                                globaldefinitions.tti[12] /= 12f;
                            }
                            // Row 2 uses the same all-months-positive test as row 0.
                            globaldefinitions.imp_ff = true;
                            month = 0;
                            do
                            {
                                if (Impdata.fd[2, month] <= 0f)
                                {
                                    globaldefinitions.imp_ff = false;
                                }
                                month += 1;
                            }
                            while (month <= 11);
                            if (globaldefinitions.imp_ff)
                            {
                                // ffi[12] becomes the mean of the twelve copied values, computed
                                // as for ghi.
                                globaldefinitions.ffi[12] = 0f;
                                month = 0;
                                do
                                {
                                    globaldefinitions.ffi[month] = Impdata.fd[2, month];
                                    globaldefinitions.ffi[12] += globaldefinitions.ffi[month];
                                    month += 1;
                                }
                                while (month <= 11);
                                globaldefinitions.ffi[12] /= 12f;
                            }
                            globaldefinitions.imp_td = true;
                            // Row 3 uses the same three-month test as row 1 and fills tdi, whose
                            // mean is computed but not placed in the returned buffer.
                            if ((Impdata.fd[3, 0] == 0f & Impdata.fd[3, 3] == 0f & Impdata.fd[3, 6] == 0f) | ((Impdata.fd[3, 0] == -999f | Impdata.fd[3, 3] == -999f) | Impdata.fd[3, 6] == -999f))
                            {
                                globaldefinitions.imp_td = false;
                            }
                            if (globaldefinitions.imp_td)
                            {
                                globaldefinitions.tdi[12] = 0f;
                                month = 0;
                                do
                                {
                                    globaldefinitions.tdi[month] = Impdata.fd[3, month];
                                    globaldefinitions.tdi[12] += globaldefinitions.tdi[month];
                                    month += 1;
                                }
                                while (month <= 11);
                                globaldefinitions.tdi[12] /= 12f;
                            }
                        }
                        else
                        {
                            // No station number and no imported values gives type 5, whose period
                            // years are fixed constants below.
                            globaldefinitions.STyp = 5;
                        }
                        // The Prov copies take the final ID and type, after read_wmonr or the
                        // import checks, before set_location_params runs.
                        globaldefinitions.SIndexProv = globaldefinitions.SIndex;
                        globaldefinitions.STypProv = globaldefinitions.STyp;
                        // set_location_params is outside the inner try, so an exception from it
                        // skips the calculation and the copy loop and returns status -999.
                        InterPolation.set_location_params();
                        try
                        {
                            Chain_algorithms.Calculate();
                            // Success is reported as 0 only once the calculation has returned.
                            hours.fd[0, 8761] = 0f;
                        }
                        catch (Exception ex)
                        {
                            // A failing calculation is expected to carry a numeric code as its
                            // message; a non-numeric message throws here and the outer catch
                            // returns the buffer with the -999 status of the prefill. After a
                            // failure the loop below still copies whatever the global arrays hold.
                            hours.fd[0, 8761] = Conversions.ToSingle(Conversion.Fix(ex.Message));
                        }
                        // index starts at -1 and is raised before each write, so it counts every
                        // hour written: the first visited day fills columns 0-23 and hour 5 of the
                        // second lands in column 29.
                        long index = -1L;
                        short monthIndex = 0;
                        do
                        {
                            // DaysPerMonth decides how many days of month monthIndex are visited;
                            // a 365-day total fills exactly columns 0-8759 and leaves the two
                            // trailing columns to the code below.
                            globaldefinitions.dpm = (short)Sonne.DaysPerMonth(monthIndex);
                            short firstDay = 0;
                            short lastDay = (short)checked(globaldefinitions.dpm - 1);
                            globaldefinitions.dofm = firstDay;
                            while (globaldefinitions.dofm <= lastDay)
                            {
                                checked
                                {
                                    // tnr, indexed by the month number monthIndex + 1 and the sy
                                    // entry for that month, gives the offset that turns the day of
                                    // the month into the row dofy of the global day-by-hour
                                    // arrays.
                                    globaldefinitions.dofy = (short)(globaldefinitions.dofm + globaldefinitions.tnr[monthIndex + 1, globaldefinitions.sy[monthIndex + 1]]);
                                    globaldefinitions.hi = 0;
                                    do
                                    {
                                        index += 1L;
                                        // Output rows 0-3 take Gh, ta, ff and rh for that day and
                                        // hour.
                                        hours.fd[0, (int)index] = globaldefinitions.Gh[globaldefinitions.dofy, globaldefinitions.hi];
                                        hours.fd[1, (int)index] = globaldefinitions.ta[globaldefinitions.dofy, globaldefinitions.hi];
                                        hours.fd[2, (int)index] = globaldefinitions.ff[globaldefinitions.dofy, globaldefinitions.hi];
                                        hours.fd[3, (int)index] = globaldefinitions.rh[globaldefinitions.dofy, globaldefinitions.hi];
                                        globaldefinitions.hi += 1;
                                    }
                                    while (globaldefinitions.hi <= 23);
                                    globaldefinitions.dofm += 1;
                                }
                            }
                            monthIndex += 1;
                        }
                        while (monthIndex <= 11);
                        // Column 8760 holds the period. Type 3 writes the years read_wmonr stored
                        // (rows 0-1 from beginnPT and endPT, rows 2-3 from beginnPG and endPG),
                        // type 5 a fixed set chosen by Period_Adaption, and type 6 the caller's
                        // beginnP and endP in both pairs.
                        if (globaldefinitions.STyp == 3)
                        {
                            hours.fd[0, 8760] = beginnPT;
                            hours.fd[1, 8760] = endPT;
                            hours.fd[2, 8760] = beginnPG;
                            hours.fd[3, 8760] = endPG;
                        }
                        else if (globaldefinitions.STyp == 5)
                        {
                            // Period_Adaption 0, that is beginnP up to 1980, gives 1961-1990 in
                            // both pairs; otherwise rows 0-1 get 1996-2005 and rows 2-3 get
                            // 1980-2000.
                            if (globaldefinitions.Period_Adaption == 0)
                            {
                                hours.fd[0, 8760] = 1961f;
                                hours.fd[1, 8760] = 1990f;
                                hours.fd[2, 8760] = 1961f;
                                hours.fd[3, 8760] = 1990f;
                            }
                            else
                            {
                                hours.fd[0, 8760] = 1996f;
                                hours.fd[1, 8760] = 2005f;
                                hours.fd[2, 8760] = 1980f;
                                hours.fd[3, 8760] = 2000f;
                            }
                        }
                        else
                        {
                            hours.fd[0, 8760] = beginnP;
                            hours.fd[1, 8760] = endP;
                            hours.fd[2, 8760] = beginnP;
                            hours.fd[3, 8760] = endP;
                        }
                        // Rows 1-3 of column 8761 take the means at index 12 of ghi, tti and ffi
                        // as the globals hold them. This method sets those only in the type-6
                        // branch, and only when the matching row was accepted.
                        hours.fd[1, 8761] = globaldefinitions.ghi[12];
                        hours.fd[2, 8761] = globaldefinitions.tti[12];
                        hours.fd[3, 8761] = globaldefinitions.ffi[12];
                    }
                }
            }
            catch (Exception)
            {
                // The buffer goes back as far as it was filled.
            }
            // The struct is returned by value, but fd refers to the array filled above, which the
            // caller now holds.
            return hours;
        }
        /// <summary>
        /// Follows the same steps as get_meteo_h at minute resolution: columns 0-525599 hold 525600
        /// values per row (365 × 24 × 60), column 525600 the period years and column 525601 the
        /// status and means. After the calculation it runs mngen.ktmin_gen2, takes Gh per minute
        /// from ghmi and interpolates ta, ff and tatp between hours, deriving row 3 from the last
        /// two.
        /// </summary>
        public static quavato_class1.f525602_4s get_meteo_min(string ID, string name, float lat, float lon, float alt, float tzone, short lage, short beginnP, short endP, quavato_class1.impdata Impdata, string datapath)
        {
            quavato_class1.f525602_4s minutes = default(quavato_class1.f525602_4s);
            try
            {
                // Initialize allocates 4 by 525602 floats, all filled with -999 below before any
                // check, so even the missing-file case returns a full buffer.
                minutes.Initialize();
                long row = 0L;
                checked
                {
                    do
                    {
                        long col = 0L;
                        do
                        {
                            minutes.fd[(int)row, (int)col] = -999f;
                            col += 1L;
                        }
                        while (col <= 525601L);
                        row += 1L;
                    }
                    while (row <= 3L);
                    globaldefinitions.datadir = datapath;
                    globaldefinitions.outputdir = globaldefinitions.datadir;
                    // As in the hourly method, a missing dat2005pwv.mdb returns status 12 with no
                    // data.
                    if (!File.Exists(globaldefinitions.datadir + "dat2005pwv.mdb"))
                    {
                        minutes.fd[0, 525601] = 12f;
                    }
                    else
                    {
                        // Apart from the buffer size, the setup from here to set_location_params
                        // matches the hourly method step for step, including the tzone threshold
                        // and type selection.
                        globaldefinitions.yearx = 2005;
                        globaldefinitions.SIndex = Conversions.ToLong(ID);
                        globaldefinitions.SName = name;
                        globaldefinitions.latitude = lat;
                        globaldefinitions.longitude = lon;
                        globaldefinitions.altitude = alt;
                        if (tzone >= -12f)
                        {
                            globaldefinitions.IZzoneProv = tzone;
                        }
                        else
                        {
                            InterPolation.calc_timezone();
                            globaldefinitions.IZzoneProv = globaldefinitions.IZZone;
                        }
                        globaldefinitions.lokalProv = lage;
                        // Both flags always take the same value, so read_wmonr uses either tyear
                        // and g1 from the row, or 1996-2005 and g2.
                        if (beginnP <= 1980)
                        {
                            globaldefinitions.Period_Adaption = 0;
                            globaldefinitions.Period_AdaptionR = 0;
                        }
                        else
                        {
                            globaldefinitions.Period_Adaption = 1;
                            globaldefinitions.Period_AdaptionR = 1;
                        }
                        if (globaldefinitions.SIndex > 100L)
                        {
                            globaldefinitions.STyp = 3;
                            read_wmonr();
                        }
                        else if (Impdata.fd[0, 6] > -99f | Impdata.fd[1, 6] > -99f | Impdata.fd[2, 6] > -99f | Impdata.fd[3, 6] > -99f)
                        {
                            globaldefinitions.STyp = 6;
                            globaldefinitions.imp_gh = true;
                            short month = 0;
                            do
                            {
                                if (Impdata.fd[0, month] <= 0f)
                                {
                                    globaldefinitions.imp_gh = false;
                                }
                                month += 1;
                            }
                            while (month <= 11);
                            if (globaldefinitions.imp_gh)
                            {
                                globaldefinitions.ghi[12] = 0f;
                                month = 0;
                                do
                                {
                                    globaldefinitions.ghi[month] = Impdata.fd[0, month];
                                    globaldefinitions.ghi[12] += globaldefinitions.ghi[month];
                                    month += 1;
                                }
                                while (month <= 11);
                                globaldefinitions.ghi[12] /= 12f;
                            }
                            globaldefinitions.imp_ta = true;
                            // Example: months 0, 3 and 6 of row 1 at 0, 0 and 0 reject the row; 0,
                            // 0 and 2 accept it, even with -999 in month 9.
                            if ((Impdata.fd[1, 0] == 0f & Impdata.fd[1, 3] == 0f & Impdata.fd[1, 6] == 0f) | (Impdata.fd[1, 0] == -999f | Impdata.fd[1, 3] == -999f | Impdata.fd[1, 6] == -999f))
                            {
                                globaldefinitions.imp_ta = false;
                            }
                            if (globaldefinitions.imp_ta)
                            {
                                globaldefinitions.tti[12] = 0f;
                                month = 0;
                                do
                                {
                                    globaldefinitions.tti[month] = Impdata.fd[1, month];
                                    globaldefinitions.tti[12] += globaldefinitions.tti[month];
                                    month += 1;
                                }
                                while (month <= 11);
                                globaldefinitions.tti[12] /= 12f;
                            }
                            globaldefinitions.imp_ff = true;
                            month = 0;
                            do
                            {
                                if (Impdata.fd[2, month] <= 0f)
                                {
                                    globaldefinitions.imp_ff = false;
                                }
                                month += 1;
                            }
                            while (month <= 11);
                            if (globaldefinitions.imp_ff)
                            {
                                globaldefinitions.ffi[12] = 0f;
                                month = 0;
                                do
                                {
                                    globaldefinitions.ffi[month] = Impdata.fd[2, month];
                                    globaldefinitions.ffi[12] += globaldefinitions.ffi[month];
                                    month += 1;
                                }
                                while (month <= 11);
                                globaldefinitions.ffi[12] /= 12f;
                            }
                            globaldefinitions.imp_td = true;
                            if ((Impdata.fd[3, 0] == 0f & Impdata.fd[3, 3] == 0f & Impdata.fd[3, 6] == 0f) | ((Impdata.fd[3, 0] == -999f | Impdata.fd[3, 3] == -999f) | Impdata.fd[3, 6] == -999f))
                            {
                                globaldefinitions.imp_td = false;
                            }
                            if (globaldefinitions.imp_td)
                            {
                                globaldefinitions.tdi[12] = 0f;
                                month = 0;
                                do
                                {
                                    globaldefinitions.tdi[month] = Impdata.fd[3, month];
                                    globaldefinitions.tdi[12] += globaldefinitions.tdi[month];
                                    month += 1;
                                }
                                while (month <= 11);
                                globaldefinitions.tdi[12] /= 12f;
                            }
                        }
                        else
                        {
                            globaldefinitions.STyp = 5;
                        }
                        globaldefinitions.SIndexProv = globaldefinitions.SIndex;
                        globaldefinitions.STypProv = globaldefinitions.STyp;
                        InterPolation.set_location_params();
                        try
                        {
                            // A failing Calculate records its numeric code, but the minute
                            // generation below still runs.
                            Chain_algorithms.Calculate();
                            minutes.fd[0, 525601] = 0f;
                        }
                        catch (Exception ex)
                        {
                            minutes.fd[0, 525601] = Conversions.ToSingle(Conversion.Fix(ex.Message));
                        }
                        // ktmin_gen2 runs whatever Calculate returned; if it throws, status
                        // becomes 4 and replaces the code set above, including 0.
                        try
                        {
                            mngen.ktmin_gen2();
                        }
                        catch (Exception)
                        {
                            minutes.fd[0, 525601] = 4f;
                        }
                        // index counts minutes written: hour h of the k-th day visited starts at
                        // column (24k + h) × 60, so hour 1 of the first day covers columns 60-119.
                        long index = -1L;
                        short monthIndex = 0;
                        do
                        {
                            globaldefinitions.dpm = (short)Sonne.DaysPerMonth(monthIndex);
                            short firstDay = 0;
                            short lastDay = (short)checked(globaldefinitions.dpm - 1);
                            globaldefinitions.dofm = firstDay;
                            while (globaldefinitions.dofm <= lastDay)
                            {
                                checked
                                {
                                    globaldefinitions.dofy = (short)(globaldefinitions.dofm + globaldefinitions.tnr[monthIndex + 1, globaldefinitions.sy[monthIndex + 1]]);
                                    globaldefinitions.hi = 0;
                                    do
                                    {
                                        float taNext;
                                        float ffNext;
                                        float tdNext;
                                        float taPrev;
                                        float ffPrev;
                                        float tdPrev;
                                        // The next hour comes from the same day, else from hour 0
                                        // of the next day. At dofy 365 or above the current hour
                                        // is reused, so the second half of that last hour stays
                                        // flat.
                                        if (globaldefinitions.hi < 23)
                                        {
                                            taNext = globaldefinitions.ta[globaldefinitions.dofy, globaldefinitions.hi + 1];
                                            ffNext = globaldefinitions.ff[globaldefinitions.dofy, globaldefinitions.hi + 1];
                                            tdNext = globaldefinitions.tatp[globaldefinitions.dofy, globaldefinitions.hi + 1];
                                        }
                                        else if (globaldefinitions.dofy < 365)
                                        {
                                            taNext = globaldefinitions.ta[globaldefinitions.dofy + 1, 0];
                                            ffNext = globaldefinitions.ff[globaldefinitions.dofy + 1, 0];
                                            tdNext = globaldefinitions.tatp[globaldefinitions.dofy + 1, 0];
                                        }
                                        else
                                        {
                                            taNext = globaldefinitions.ta[globaldefinitions.dofy, globaldefinitions.hi];
                                            ffNext = globaldefinitions.ff[globaldefinitions.dofy, globaldefinitions.hi];
                                            tdNext = globaldefinitions.tatp[globaldefinitions.dofy, globaldefinitions.hi];
                                        }
                                        // The previous hour falls back to hour 23 of the day
                                        // before, and at dofy 0 to the current hour, giving a flat
                                        // first half hour of the year.
                                        if (globaldefinitions.hi > 0)
                                        {
                                            taPrev = globaldefinitions.ta[globaldefinitions.dofy, globaldefinitions.hi - 1];
                                            ffPrev = globaldefinitions.ff[globaldefinitions.dofy, globaldefinitions.hi - 1];
                                            tdPrev = globaldefinitions.tatp[globaldefinitions.dofy, globaldefinitions.hi - 1];
                                        }
                                        else if (globaldefinitions.dofy > 0)
                                        {
                                            taPrev = globaldefinitions.ta[globaldefinitions.dofy - 1, 23];
                                            ffPrev = globaldefinitions.ff[globaldefinitions.dofy - 1, 23];
                                            tdPrev = globaldefinitions.tatp[globaldefinitions.dofy - 1, 23];
                                        }
                                        else
                                        {
                                            taPrev = globaldefinitions.ta[globaldefinitions.dofy, globaldefinitions.hi];
                                            ffPrev = globaldefinitions.ff[globaldefinitions.dofy, globaldefinitions.hi];
                                            tdPrev = globaldefinitions.tatp[globaldefinitions.dofy, globaldefinitions.hi];
                                        }
                                        short minute = 0;
                                        do
                                        {
                                            index += 1L;
                                            // Gh is not interpolated: ghmi holds one value per
                                            // minute, read at hi × 60 + minute, so hour 2 minute
                                            // 15 is read at 135.
                                            minutes.fd[0, (int)index] = globaldefinitions.ghmi[globaldefinitions.dofy, globaldefinitions.hi * 60 + minute];
                                            float taMinute;
                                            float ffMinute;
                                            float tdMinute;
                                            // Each hourly value is placed at minute 30 and joined
                                            // by straight lines to its neighbours' midpoints; 60.0
                                            // keeps the fraction in double. With ta 10, previous 8
                                            // and next 14: minute 0 gives 10 + (-30/60) × 2 = 9,
                                            // minute 45 gives 10 + (15/60) × 4 = 11, and the next
                                            // hour's minute 0 gives 12, the midpoint between 10
                                            // and 14.
                                            if (minute >= 30)
                                            {
                                                taMinute = (float)((minute - 30) / 60.0 * (taNext - globaldefinitions.ta[globaldefinitions.dofy, globaldefinitions.hi]) + globaldefinitions.ta[globaldefinitions.dofy, globaldefinitions.hi]);
                                                ffMinute = (float)((minute - 30) / 60.0 * (ffNext - globaldefinitions.ff[globaldefinitions.dofy, globaldefinitions.hi]) + globaldefinitions.ff[globaldefinitions.dofy, globaldefinitions.hi]);
                                                tdMinute = (float)((minute - 30) / 60.0 * (tdNext - globaldefinitions.tatp[globaldefinitions.dofy, globaldefinitions.hi]) + globaldefinitions.tatp[globaldefinitions.dofy, globaldefinitions.hi]);
                                            }
                                            else
                                            {
                                                taMinute = (float)((minute - 30) / 60.0 * (globaldefinitions.ta[globaldefinitions.dofy, globaldefinitions.hi] - taPrev) + globaldefinitions.ta[globaldefinitions.dofy, globaldefinitions.hi]);
                                                ffMinute = (float)((minute - 30) / 60.0 * (globaldefinitions.ff[globaldefinitions.dofy, globaldefinitions.hi] - ffPrev) + globaldefinitions.ff[globaldefinitions.dofy, globaldefinitions.hi]);
                                                tdMinute = (float)((minute - 30) / 60.0 * (globaldefinitions.tatp[globaldefinitions.dofy, globaldefinitions.hi] - tdPrev) + globaldefinitions.tatp[globaldefinitions.dofy, globaldefinitions.hi]);
                                            }
                                            // Row 3 is not interpolated itself: math.rhcalc
                                            // derives it per minute from the interpolated tatp and
                                            // ta values.
                                            float rhMinute = math.rhcalc(tdMinute, taMinute);
                                            minutes.fd[1, (int)index] = taMinute;
                                            minutes.fd[2, (int)index] = ffMinute;
                                            minutes.fd[3, (int)index] = rhMinute;
                                            minute += 1;
                                        }
                                        while (minute <= 59);
                                        globaldefinitions.hi += 1;
                                    }
                                    while (globaldefinitions.hi <= 23);
                                    globaldefinitions.dofm += 1;
                                }
                            }
                            monthIndex += 1;
                        }
                        while (monthIndex <= 11);
                        // Period columns follow the hourly method's rules and are written at
                        // 525600 after the loop, so they are set last.
                        if (globaldefinitions.STyp == 3)
                        {
                            minutes.fd[0, 525600] = beginnPT;
                            minutes.fd[1, 525600] = endPT;
                            minutes.fd[2, 525600] = beginnPG;
                            minutes.fd[3, 525600] = endPG;
                        }
                        else if (globaldefinitions.STyp == 5)
                        {
                            if (globaldefinitions.Period_Adaption == 0)
                            {
                                minutes.fd[0, 525600] = 1961f;
                                minutes.fd[1, 525600] = 1990f;
                                minutes.fd[2, 525600] = 1961f;
                                minutes.fd[3, 525600] = 1990f;
                            }
                            else
                            {
                                minutes.fd[0, 525600] = 1996f;
                                minutes.fd[1, 525600] = 2005f;
                                minutes.fd[2, 525600] = 1980f;
                                minutes.fd[3, 525600] = 2000f;
                            }
                        }
                        else
                        {
                            minutes.fd[0, 525600] = beginnP;
                            minutes.fd[1, 525600] = endP;
                            minutes.fd[2, 525600] = beginnP;
                            minutes.fd[3, 525600] = endP;
                        }
                        // Row 0 of column 525601 keeps the status; rows 1-3 take the ghi, tti and
                        // ffi means as in the hourly method.
                        minutes.fd[1, 525601] = globaldefinitions.ghi[12];
                        minutes.fd[2, 525601] = globaldefinitions.tti[12];
                        minutes.fd[3, 525601] = globaldefinitions.ffi[12];
                    }
                }
            }
            catch (Exception)
            {
                // The buffer goes back as far as it was filled.
            }
            // Returned even after an exception, so the caller has to read the status in row 0 of
            // column 525601 before relying on the data.
            return minutes;
        }
        /// <summary>
        /// Reads the mn60_stations row in stn2005v.mdb whose wmonr equals SIndex and whose STypdb
        /// is 3 or 10. It copies the row's name, location, lokaldb, time zone, period years and
        /// thirteen yn_ flags into shared state. Every matching row is applied in turn, so the last
        /// one wins; with no match nothing changes, including the static period fields.
        /// </summary>
        internal static void read_wmonr()
        {
            string query = "SELECT * FROM mn60_stations WHERE [wmonr] = " + Conversions.ToString(globaldefinitions.SIndex) + " and ([STypdb] = 3 or [STypdb] = 10)";
            string databaseFile = globaldefinitions.datadir + "stn2005v.mdb";
            // The Jet 4.0 OLE DB provider exists only as a 32-bit component, so opening fails in a
            // 64-bit process.
            string connectionString = "Provider=Microsoft.Jet.OleDb.4.0;Data Source=" + databaseFile;
            OleDbConnection oleDbConnection = new OleDbConnection(connectionString);
            try
            {
                oleDbConnection.Open();
                OleDbCommand oleDbCommand = new OleDbCommand(query, oleDbConnection);
                OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
                while (oleDbDataReader.Read())
                {
                    globaldefinitions.SName = Conversions.ToString(oleDbDataReader["snamedb"]);
                    globaldefinitions.latitude = Conversions.ToSingle(oleDbDataReader["lat"]);
                    globaldefinitions.longitude = Conversions.ToSingle(oleDbDataReader["lon"]);
                    globaldefinitions.altitude = Conversions.ToSingle(oleDbDataReader["alt"]);
                    globaldefinitions.lokalProv = Conversions.ToShort(oleDbDataReader["lokaldb"]);
                    // izzonedb is stored with the opposite sign, so NegateObject flips it: a
                    // stored -1 becomes an IZzoneProv of 1.
                    globaldefinitions.IZzoneProv = Conversions.ToSingle(Operators.NegateObject(oleDbDataReader["izzonedb"]));
                    // The adaption flags are those of the current call, set before this runs.
                    if (globaldefinitions.Period_Adaption == 0)
                    {
                        // Flag 0 takes the first period from the row's tyear columns; flag 1 fixes
                        // it at 1996-2005 without reading them.
                        beginnPT = Conversions.ToShort(oleDbDataReader["tyearbeg"]);
                        endPT = Conversions.ToShort(oleDbDataReader["tyearend"]);
                    }
                    else
                    {
                        beginnPT = 1996;
                        endPT = 2005;
                    }
                    // The second period comes from the row's g1 columns with flag 0 and g2 columns
                    // with flag 1.
                    if (globaldefinitions.Period_AdaptionR == 0)
                    {
                        beginnPG = Conversions.ToShort(oleDbDataReader["g1yearbeg"]);
                        endPG = Conversions.ToShort(oleDbDataReader["g1yearend"]);
                    }
                    else
                    {
                        beginnPG = Conversions.ToShort(oleDbDataReader["g2yearbeg"]);
                        endPG = Conversions.ToShort(oleDbDataReader["g2yearend"]);
                    }
                    // Param takes the thirteen yn_ columns at fixed indices 0-12. A conversion
                    // error on any of them reaches the catch below, with the globals written up to
                    // that point already overwritten.
                    globaldefinitions.Param[0] = Conversions.ToShort(oleDbDataReader["yn_ta1"]);
                    globaldefinitions.Param[1] = Conversions.ToShort(oleDbDataReader["yn_gh1"]);
                    globaldefinitions.Param[2] = Conversions.ToShort(oleDbDataReader["yn_ff1"]);
                    globaldefinitions.Param[3] = Conversions.ToShort(oleDbDataReader["yn_dd"]);
                    globaldefinitions.Param[4] = Conversions.ToShort(oleDbDataReader["yn_rr1"]);
                    globaldefinitions.Param[5] = Conversions.ToShort(oleDbDataReader["yn_sd"]);
                    globaldefinitions.Param[6] = Conversions.ToShort(oleDbDataReader["yn_td1"]);
                    globaldefinitions.Param[7] = Conversions.ToShort(oleDbDataReader["yn_rd"]);
                    globaldefinitions.Param[8] = Conversions.ToShort(oleDbDataReader["yn_ta2"]);
                    globaldefinitions.Param[9] = Conversions.ToShort(oleDbDataReader["yn_gh2"]);
                    globaldefinitions.Param[10] = Conversions.ToShort(oleDbDataReader["yn_ff2"]);
                    globaldefinitions.Param[11] = Conversions.ToShort(oleDbDataReader["yn_rr2"]);
                    globaldefinitions.Param[12] = Conversions.ToShort(oleDbDataReader["yn_td2"]);
                }
                oleDbConnection.Close();
            }
            catch (Exception ex)
            {
                // Closing also ends the reader, so the database file is not left open.
                oleDbConnection.Close();
                // Only the message is passed on, in a new Exception; the caller does not catch it
                // before its outer catch, so the returned buffer keeps status -999.
                throw new Exception(ex.Message);
            }
        }

    }
}
