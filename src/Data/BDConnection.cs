/*
 * Opens the SQLite database at the given path and fills it from the embedded VELDARA.sql script
 * only when the file is new; the data table classes use it through App.Database._database.
 */
using SQLite;
using VeldaRa.Model;

namespace VeldaRa.Data
{
    public class BDConnection
    {
        public readonly SQLiteConnection _database;

        public BDConnection(string dbPath)
        {
            // This check has to run before the connection is built, because opening the connection
            // creates the file and the check would then always be false.
            bool create = !System.IO.File.Exists(dbPath);
            _database = new SQLiteConnection(dbPath, true);
            if (create)
            {
                // A new install: build the bundled database from its script.
                SQLitePCL.raw.sqlite3_exec(_database.Handle, new System.IO.StreamReader(typeof(BDConnection).Assembly.GetManifestResourceStream("VELDARA.sql")).ReadToEnd());
            }
        }
    }
}
