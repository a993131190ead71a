using SQLite4Unity3d;
using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Opens the question database in StreamingAssets and reads its rows.
/// </summary>
public class DataService
{
    private SQLiteConnection _connection;

    public DataService(string databaseName)
    {
        _connection = new SQLiteConnection(Path.Combine(Application.streamingAssetsPath, databaseName));
    }

    public IEnumerable<Person> GetPersons()
    {
        return _connection.Table<Person>();
    }
}
