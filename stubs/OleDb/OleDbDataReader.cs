// Stand-in for System.Data.OleDb.OleDbDataReader over a SQLite reader: the members the site calls.
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbDataReader : IDisposable
    {
        private readonly SqliteDataReader inner;

        internal OleDbDataReader(SqliteDataReader inner) { this.inner = inner; }

        public object this[string name] { get { return inner[name]; } }

        public bool Read() { return inner.Read(); }

        public void Close() { inner.Close(); }

        public void Dispose() { inner.Dispose(); }
    }
}
