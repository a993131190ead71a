/*
 * Row type for the SQLite4Unity3d table of quiz questions: each row holds a question, four answers
 * with Otvet1 as the correct one, a level number and an explanation.
 */
using SQLite4Unity3d;
using UnityEngine;

public class Person
{
    /// <summary>
    /// The database assigns Id when a row is inserted.
    /// </summary>
    [PrimaryKey, AutoIncrement]
    public int Id { get; set; }

    public string DetailedAnswer { get; set; }
    public string Vopros { get; set; }
    public string Otvet1 { get; set; }
    public string Otvet2 { get; set; }
    public string Otvet3 { get; set; }
    public string Otvet4 { get; set; }
    public int Level { get; set; }

    public override string ToString()
    {
        return string.Format("[Person: Vopros={0}, Otvet1={1},  Otvet2={2}, Otvet3={3}, Otvet4={4}, Level={5}, DetailedAnswer={6}]", Vopros, Otvet1, Otvet2, Otvet3, Otvet4, Level, DetailedAnswer);
    }
}
