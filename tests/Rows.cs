using System.Data;

using InterSystems.Data.CacheClient;

namespace BMS.VistaIntegration.Cache.Tests
{
    /// <summary>
    /// Builds the reader of a query's rows through the stand-in: the column names and each row's
    /// values are given as text split by '^', as a query returns them.
    /// </summary>
    public static class Rows
    {
        public const string Ward = "WARD_IEN^WARD_NAME^WARD_CURRENTLY_OUTOFSERVICE^WARD_SPECIALTY_IEN^WARD_SPECIALTY_NAME";

        public static CacheDataReader Reader(string columns, params string[] rows)
        {
            var table = new DataTable();
            foreach (string column in columns.Split('^'))
                table.Columns.Add(column);
            foreach (string row in rows)
                table.Rows.Add(row.Split('^'));
            return new CacheDataReader(table);
        }
    }
}
