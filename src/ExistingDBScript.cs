/*
 * Keeps one persistent quiz controller that reads every Person row from existing.db when it starts
 * and serves the questions of one level at a time. Levels.loadData calls loadLevel to fill person,
 * and the Game scene calls setData(0). Each answer goes through clickOtvet, then ShowNextQuestion
 * moves to the next question or, after the last one, opens the next level and reports the score.
 * index, LEVEL and both counters are static, so they are shared and survive scene loads.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;

public class ExistingDBScript : MonoBehaviour
{
    public Text DebugText;
    public GameObject correct;
    public GameObject incorrect;
    /// <summary>
    /// Holds every row from the database; loadLevel reads this set but never changes it.
    /// </summary>
    public IEnumerable<Person> people;
    private static ExistingDBScript _instance;
    /// <summary>
    /// Holds only the current level's questions as boxed Person objects, in the order people yields
    /// them.
    /// </summary>
    public ArrayList person = new ArrayList();
    private System.Random rng = new System.Random();
    public static int index;
    public static int max;
    public static int correctValue;
    public static int incorrectValue;
    public static int LEVEL;

    void Start()
    {
        var db = new DataService("existing.db");
        people = db.GetPersons();
        ToConsole(people);
        index = 0;
        // Resets the counters so a new run starts at the first question with no score.
        correctValue = 0;
        incorrectValue = 0;
    }

    private void ToConsole(IEnumerable<Person> people)
    {
        foreach (Person person in people)
        {
            DebugText.text += Environment.NewLine + person;
        }
    }

    public static ExistingDBScript Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        // Any second copy destroys its own GameObject, so _instance and the loaded data stay with
        // the first copy, which DontDestroyOnLoad keeps across scene changes.
        if (_instance != null && _instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }

    void OnLevelWasLoaded()
    {
        Debug.Log("A new scene was loaded");
        foreach (var item in person)
        {
            Debug.Log(item.ToString());
        }
    }

    public void nextVopros() {
    }

    public void nextLevel()
    {
        Debug.Log("(LEVEL + 1) > 22" + (LEVEL + 1));
        // Levels end at 22, so from level 22 the Game object's rate panel opens instead of level
        // 23 loading.
        if ((LEVEL + 1) > 22)
        {
           var obj = GameObject.Find("Game");
           obj.GetComponent<Game>().openPanelRate();
           Debug.Log("openPanelRate");
        }
        else
        {
            Debug.Log("loadLevel");
            // loadLevel has to run before the scene load so that the new Game scene's Start finds
            // the next level's questions in person.
            loadLevel(LEVEL + 1);
           SceneManager.LoadScene("Game");
        }
        
     
    }

    public void result(string text)
    {
        var obj = GameObject.Find("Game");
        obj.GetComponent<Game>().result(text);
    }

    public void clickOtvet(string otvet, string objgame)
    {
        Debug.Log("Otvet: " + otvet + " index: "+ index + " count: " + (person.Count-1));

        // Otvet1 always holds the correct answer, and setData only shuffles the display order, so
        // the check compares the pressed button's label with Otvet1.
        if (otvet.Equals(((Person)person[index]).Otvet1))
        {
            Debug.Log("верно");
            correctValue += 1;
            var obj = GameObject.Find(objgame);
            Animator anim = obj.GetComponent<Animator>();
            anim.Play("ok", 0, 0.25f);
        } else
        {
            Debug.Log("не верно");
            incorrectValue += 1;
            var obj = GameObject.Find(objgame);
            Animator anim = obj.GetComponent<Animator>();
            anim.Play("no");
            // On a wrong answer, this finds which of the four buttons shows Otvet1 and plays its
            // ok animation, so the player sees the right answer.
            if (GameObject.Find("otvet1").GetComponentInChildren<Text>().text.Equals(((Person)person[index]).Otvet1))
            {
                Animator ani = GameObject.Find("otvet1").GetComponent<Animator>();
                ani.Play("ok", 0, 0.25f);
            }
            else if (GameObject.Find("otvet2").GetComponentInChildren<Text>().text.Equals(((Person)person[index]).Otvet1))
            {
                Animator ani = GameObject.Find("otvet2").GetComponent<Animator>();
                ani.Play("ok", 0, 0.25f);
            }
            else if (GameObject.Find("otvet3").GetComponentInChildren<Text>().text.Equals(((Person)person[index]).Otvet1))
            {
                Animator ani = GameObject.Find("otvet3").GetComponent<Animator>();
                ani.Play("ok", 0, 0.25f);
            }
            else if (GameObject.Find("otvet4").GetComponentInChildren<Text>().text.Equals(((Person)person[index]).Otvet1))
            {
                Animator ani = GameObject.Find("otvet4").GetComponent<Animator>();
                ani.Play("ok", 0, 0.25f);
            }
            GameObject.Find("otvet1").GetComponent<Button>().interactable = false;
            GameObject.Find("otvet2").GetComponent<Button>().interactable = false;
            GameObject.Find("otvet3").GetComponent<Button>().interactable = false;
            GameObject.Find("otvet4").GetComponent<Button>().interactable = false;
           
        }

        // The buttons stay locked until ShowNextQuestion enables them again, so a second click on
        // the same question is not counted.
        GameObject.Find("otvet1").GetComponent<Button>().interactable = false;
        GameObject.Find("otvet2").GetComponent<Button>().interactable = false;
        GameObject.Find("otvet3").GetComponent<Button>().interactable = false;
        GameObject.Find("otvet4").GetComponent<Button>().interactable = false;

        StartCoroutine(ShowNextQuestion());

    }

    IEnumerator ShowNextQuestion()
    {
        yield return new WaitForSeconds(2);
        // With 5 questions, index runs from 0 to 4; at index 4 the test 4 < 4 fails and the
        // results branch runs.
        if (index < (person.Count - 1))
        {
            index += 1;
            setData(index);
        }
        else
        {
            Debug.Log("результат");
            // Saves "open" under the key Levels.Start checks, so for LEVEL 3 the key is level4 and
            // that button becomes active.
            PlayerPrefs.SetString("level" + (LEVEL+1), "open");
            result("Верных ответов: " + correctValue + " Неверных: " + incorrectValue);
        }
        GameObject.Find("otvet1").GetComponent<Button>().interactable = true;
        GameObject.Find("otvet2").GetComponent<Button>().interactable = true;
        GameObject.Find("otvet3").GetComponent<Button>().interactable = true;
        GameObject.Find("otvet4").GetComponent<Button>().interactable = true;
    }

    public void setData(int index)
    {
        GameObject.Find("indexText").GetComponent<Text>().text = (index + 1) + " ВОПРОС";
        Person per = ((Person)person[index]);
        GameObject.Find("Vopros").GetComponentInChildren<Text>().text = per.Vopros;
        // The answers are copied into a new list so the shuffle never reorders the Person fields,
        // which clickOtvet still reads.
        List<string> otvets = new List<string>(new string[] { per.Otvet1, per.Otvet2, per.Otvet3, per.Otvet4 });
        otvets = Shuffle(otvets);
        GameObject.Find("otvet1").GetComponentInChildren<Text>().text = otvets[0];
        GameObject.Find("otvet2").GetComponentInChildren<Text>().text = otvets[1];
        GameObject.Find("otvet3").GetComponentInChildren<Text>().text = otvets[2];
        GameObject.Find("otvet4").GetComponentInChildren<Text>().text = otvets[3];
    }
    public List<string> Shuffle(List<string> list)
    {
        int n = list.Count;
        // This is a Fisher-Yates shuffle done in place: each pass swaps position n with a random k
        // from 0 to n, with n going 3, 2, 1 for four answers, and the same list is returned.
        while (n > 1)
        {
            n--;
            int k = rng.Next(n + 1);
            string value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
        return list;
    }

    public void loadLevel(int level)
    {
        person.Clear();
        Debug.Log("person: " + person.Count + " level: " + level);
        LEVEL = level;
        foreach (Person persons in people)
        {
            Debug.Log(persons.ToString());
            // Only rows whose Level equals the number passed in are added; rows from other levels
            // are skipped.
            if (persons.Level.Equals(level))
            {
                person.Add(persons);
                Debug.Log(persons.ToString());
            }
        }
        index = 0;
        correctValue = 0;
        incorrectValue = 0;
    }
}
