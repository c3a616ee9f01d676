// Stand-in for System.Data.OleDb.OleDbDataAdapter: fills a DataSet from a SQLite query.
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbDataAdapter : IDisposable
    {
        private readonly SqliteDataAdapter inner;

        public OleDbDataAdapter(OleDbCommand command)
        {
            inner = new SqliteDataAdapter(command.Inner);
        }

        public int Fill(DataSet dataSet) { return inner.Fill(dataSet); }

        public void Dispose() { inner.Dispose(); }
    }
}
