// A thin replacement for the SQLite4Unity3d plug-in, which no registry serves: it hands the work on to
// the NuGet package sqlite-net-pcl.
namespace SQLite4Unity3d
{
    /// <summary>Marks the key column. sqlite-net-pcl reads its own attribute alone; the game only reads rows, which needs no key.</summary>
    public class PrimaryKeyAttribute : System.Attribute { }

    public class AutoIncrementAttribute : System.Attribute { }

    public class SQLiteConnection : SQLite.SQLiteConnection
    {
        public SQLiteConnection(string databasePath) : base(databasePath) { }
    }
}
