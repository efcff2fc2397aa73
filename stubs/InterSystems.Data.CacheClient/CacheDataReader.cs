// A stand-in for the reader of the Caché ADO.NET provider, which no registry serves and which needs
// a Caché server: it serves the rows that a query returned, held in a DataTable.
using System.Data;

namespace InterSystems.Data.CacheClient
{
    public class CacheDataReader
    {
        private DataTableReader rows;

        // The table's columns are named as the query names them. A column it lacks throws when
        // read, and a database null comes back as DBNull.
        public CacheDataReader(DataTable table)
        {
            rows = table.CreateDataReader();
        }

        public bool Read() => rows.Read();

        public object this[string name] => rows[name];
    }
}
