using System.Data;

using InterSystems.Data.CacheClient;

namespace BMS.VistaIntegration.Cache.Tests
{
    /// <summary>
    /// Builds the reader of a query's rows through the stand-in. The columns are named split by
    /// '^'; each row names the values it holds as COLUMN=text split by '^', and leaves the other
    /// columns a database null.
    /// </summary>
    public static class Rows
    {
        public const string Ward = "WARD_IEN^WARD_NAME^WARD_CURRENTLY_OUTOFSERVICE^WARD_SPECIALTY_IEN^WARD_SPECIALTY_NAME";
        public const string Hospital = "HOSPITAL_LOCATION_IEN^HOSPITAL_LOCATION_NAME^HOSPITAL_LOCATION_ABBREVIATION^HOSPITAL_LOCATION_TELEPHONE^" + Ward;
        public const string Patient = "PATIENT^PATIENT_NAME^PATIENT_DATE_OF_BIRTH^f1U4N^PATIENT_SEX^SOCIAL_SECURITY_NUMBER^PATIENT_TREATING_SPECIALTY^"
            + "PATIENT_TREATING_SPECIALTY_NAME^SERVICE_CONNECTED_PERCENTAGE^DIAGNOSIS^PATIENT_ATTENDING_PHYSICIAN^PATIENT_ATTENDING_PHYSICIAN_NAME";

        public static CacheDataReader Reader(string columns, params string[] rows)
        {
            var table = new DataTable();
            foreach (string column in columns.Split('^'))
                table.Columns.Add(column);
            foreach (string row in rows)
            {
                DataRow values = table.NewRow();
                foreach (string value in row.Split('^'))
                    values[value.Substring(0, value.IndexOf('='))] = value.Substring(value.IndexOf('=') + 1);
                table.Rows.Add(values);
            }
            return new CacheDataReader(table);
        }
    }
}
