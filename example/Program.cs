/*
 * Builds an in-memory table of room-bed rows, reads it through a data reader with the generic
 * translator, and stores on a command info whether another fetch is due and from which key. It
 * then prints each bed with its wards, its out-of-service times and any hold. Data moves one way:
 * table, reader, translator, bed list. The info object only receives the returned key and flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using BMS.VistaIntegration.Cache.Commands;
using InterSystems.Data.CacheClient;
using Data = BMS.VistaIntegration.Data;

namespace Example
{
    /// <summary>
    /// Translates the rows that a room-bed query would return, served by the reader's stand-in,
    /// and keeps the key to resume from in the command's info.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var table = new DataTable();
            // Columns added by name alone are string-typed, so every cell below holds text, and an
            // empty string marks an absent value rather than DBNull.
            foreach (string column in new[] { "IEN", "NAME", "CURRENTLY_OUTOFSERVICE", "OUT_OF_SERVICE_DATE", "BED_HOLD", "BED_HOLD_DATE",
                "WARD_IEN", "WARD_NAME", "WARD_CURRENTLY_OUTOFSERVICE", "WARD_SPECIALTY_IEN", "WARD_SPECIALTY_NAME" })
                table.Columns.Add(column);
            // Bed 1 appears in two rows with wards 10 and 11, and only the first carries an
            // out-of-service time. Bed 2 has no such time but is held for patient 77.
            table.Rows.Add("1", "101-A", "1", "2026-03-01 08:30", "", "", "10", "NORTH", "0", "5", "SURGERY");
            table.Rows.Add("1", "101-A", "1", "", "", "", "11", "SOUTH", "0", "6", "MEDICINE");
            table.Rows.Add("2", "102-B", "0", "", "77", "2026-02-27 10:00", "10", "NORTH", "0", "5", "SURGERY");

            var info = new CacheCommandInfo("room beds");
            IList<Data.RoomBed> beds;
            // The out list receives the translated beds. The tests show the returned key is the
            // last row's key for other types, and null when no rows were read.
            string lastIen = Translators.Translate<Data.RoomBed>(new CacheDataReader(table), info.IsBedHoldSupported, out beds);
            // A null key means nothing more; otherwise the next fetch resumes after it.
            info.HasMore = lastIen != null;
            if (info.HasMore)
                info.LastIen = lastIen;

            foreach (Data.RoomBed bed in beds)
            {
                Console.WriteLine("Bed " + bed.IEN + " " + bed.Name + (bed.CurrentlyOutOfService ? " (out of service)" : ""));
                Console.WriteLine("  wards: " + String.Join(", ", bed.Wards.Select(w => w.IEN + " " + w.Name)));
                // The format gives a 24-hour time with minutes; an empty date list prints nothing
                // after the colon.
                Console.WriteLine("  out of service on: " + String.Join(", ", bed.OutOfServiceDates.Select(d => d.ToString("yyyy-MM-dd HH:mm"))));
                if (!String.IsNullOrEmpty(bed.BedHoldPatientIen))
                    Console.WriteLine("  held for patient " + bed.BedHoldPatientIen + " since " + bed.BedHoldStartDate.Value.ToString("yyyy-MM-dd HH:mm"));
            }
            Console.WriteLine("Resume after bed " + info.LastIen + "; more: " + info.HasMore);
        }
    }
}
