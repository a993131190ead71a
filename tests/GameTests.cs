/*
 * Drives each scene through the same build and press calls the console start uses, and reads the
 * results from the screen text, the scripts' static counters and what is written to standard
 * output. Helpers open a level by unlocking it in PlayerPrefs, then press its button; they find
 * answer buttons by their shown text and play a level by answering and letting the clock run until
 * the result panel appears. Each test loads the scene it starts from, so no test needs another's
 * scene.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the game through the start's scenes and presses. The kept ExistingDBScript, PlayerPrefs and
/// the static counters are shared, so these run one at a time and each sets what it needs first.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so the builder is set again before every test.
    /// </summary>
    public GameTests()
    {
        // LoadScene calls this builder to create the scene's objects, so it has to be set before
        // any scene loads.
        SceneManager.builder = Program.Build;
    }

    static void OpenLevel(int level)
    {
        // Test 534 shows that "open" unlocks the matching Levels button when the scene loads, and
        // Press ignores a button that is not interactable, so this must come before the load.
        PlayerPrefs.SetString("level" + level, "open");
        SceneManager.LoadScene("Levels");
        Program.Press("btn" + level);
    }

    static GameObject[] AnswerButtons()
    {
        // Find searches inactive objects too, so this works even while the result panel hides the
        // answers.
        return Enumerable.Range(1, 4).Select(i => GameObject.Find("otvet" + i)).ToArray();
    }

    static GameObject Showing(string text)
    {
        // Throws if no button shows that text; the tests pick answers by text, not by position.
        return AnswerButtons().First(o => o.GetComponent<Text>().text == text);
    }

    static string Played(GameObject otvet)
    {
        return otvet.GetComponent<Animator>().state;
    }

    static void PlayLevel()
    {
        // Find also sees the hidden "result" panel, so the loop ends when it turns active; if it
        // never does, the loop never ends.
        while (!GameObject.Find("result").activeSelf)
        {
            Program.Press("otvet1");
            // Two seconds is enough for the pending routine to show the next question, as test 569
            // checks.
            Time.Pass(2);
        }
    }

    [Fact]
    public void MenuListsEveryRowOfTheDatabase()
    {
        SceneManager.LoadScene("Menu");

        // Only the first Menu's script reads the rows; later Menus keep that instance and its DebugText.
        string listed = ExistingDBScript.Instance.DebugText.text;
        Assert.Equal(44, Regex.Matches(listed, @"\[Person: ").Count);
        Assert.Contains("Vopros=Сколько месяцев в исламском календаре?, Otvet1=Двенадцать", listed);
    }

    [Fact]
    public void LevelsStayLockedUntilOpened()
    {
        PlayerPrefs.SetString("level2", "");
        PlayerPrefs.SetString("level3", "open");
        SceneManager.LoadScene("Levels");

        Assert.Contains("btn2 [locked]\nbtn3\nbtn4 [locked]", Program.Screen());
        // btn2 is locked, so the press does nothing and the Levels scene stays loaded.
        Program.Press("btn2");
        Assert.StartsWith("== Levels ==", Program.Screen());
        Program.Press("btn1");
        Assert.StartsWith("== Game ==", Program.Screen());
    }

    [Fact]
    public void LevelButtonShowsItsFirstQuestion()
    {
        OpenLevel(1);

        Assert.Contains("indexText: 1 ВОПРОС\nVopros: Сколько столпов у ислама?", Program.Screen());
        Assert.Equal(new[] { "Десять", "Пять", "Семь", "Три" }, AnswerButtons().Select(o => o.GetComponent<Text>().text).OrderBy(t => t));
    }

    [Fact]
    public void AnswerCountsPlaysAndLocksUntilTheNextQuestion()
    {
        OpenLevel(1);
        var right = Showing("Пять");

        Program.Press(right.name);
        Assert.Equal((1, 0), (ExistingDBScript.correctValue, ExistingDBScript.incorrectValue));
        Assert.Equal("ok", Played(right));
        Assert.All(AnswerButtons(), o => Assert.False(o.GetComponent<Button>().interactable));
        // The buttons are still locked, so this second press must change neither counter.
        Program.Press(AnswerButtons().First(o => o != right).name);
        Assert.Equal((1, 0), (ExistingDBScript.correctValue, ExistingDBScript.incorrectValue));

        Time.Pass(2);
        Assert.Contains("indexText: 2 ВОПРОС", Program.Screen());
        Assert.All(AnswerButtons(), o => Assert.True(o.GetComponent<Button>().interactable));

        // Clears the states played for the first question, so Played reports only the next press.
        foreach (var otvet in AnswerButtons()) otvet.GetComponent<Animator>().state = null;
        right = Showing("Коран");
        var wrong = AnswerButtons().First(o => o != right);
        Program.Press(wrong.name);
        Assert.Equal((1, 1), (ExistingDBScript.correctValue, ExistingDBScript.incorrectValue));
        Assert.Equal(("no", "ok"), (Played(wrong), Played(right)));
        Assert.All(AnswerButtons(), o => Assert.False(o.GetComponent<Button>().interactable));
        // Lets the pending routine finish, so nothing is still waiting on the clock when the next
        // test starts.
        Time.Pass(2);
    }

    [Fact]
    public void LevelEndShowsTheScoreAndOpensTheNextLevel()
    {
        PlayerPrefs.SetString("level2", "");
        OpenLevel(1);

        Program.Press(Showing("Пять").name);
        Time.Pass(2);
        // Level 1 has two questions: one right and one wrong answer end it with the score 1 and 1.
        Program.Press(AnswerButtons().First(o => o.GetComponent<Text>().text != "Коран").name);
        Time.Pass(2);

        Assert.Contains("message: Верных ответов: 1 Неверных: 1", Program.Screen());
        Assert.Equal("open", PlayerPrefs.GetString("level2"));
    }

    [Fact]
    public void NextGoesOnToTheFollowingLevelAndAfterTheLastOpensRate()
    {
        OpenLevel(1);
        PlayLevel();
        Program.Press("next");
        Assert.Contains("indexText: 1 ВОПРОС\nVopros: Сколько обязательных молитв совершают за сутки?", Program.Screen());

        // Together with level 1 this plays 22 levels; the rate panel should appear only after the
        // last one.
        for (int level = 2; level <= 22; level++)
        {
            Assert.DoesNotContain("ratePanel", Program.Screen());
            PlayLevel();
            Program.Press("next");
        }
        Assert.True(GameObject.Find("ratePanel").activeSelf);
        // The rate button is listed only once its parent panel is active.
        Assert.Contains("\nrate\n", Program.Screen());
    }

    [Fact]
    public void AnswersListTheLevelsQuestionsWithExplanations()
    {
        OpenLevel(2);
        PlayLevel();
        Program.Press("answers");

        string screen = Program.Screen();
        Assert.Contains("question: Сколько обязательных молитв совершают за сутки?\nanswer: Пять\nexplanation: Мусульманин совершает пять обязательных намазов в сутки.", screen);
        Assert.Contains("question: В каком городе родился пророк Мухаммад?\nanswer: Мекка\nexplanation: Пророк Мухаммад родился в Мекке около 570 года.", screen);
    }

    [Fact]
    public void DebugTextRemovesItselfAfterThreeSeconds()
    {
        SceneManager.LoadScene("Menu");

        Time.Pass(2);
        Assert.NotNull(GameObject.Find("DebugText"));
        // DestroyObject waits three seconds in total; Destroy then takes the object out of the
        // scene, so Find returns null.
        Time.Pass(1);
        Assert.Null(GameObject.Find("DebugText"));
    }

    [Fact]
    public void RateOpensTheMarketAndShareStartsAChooser()
    {
        SceneManager.LoadScene("Menu");
        var before = Console.Out;
        var output = new StringWriter();
        // OpenURL and the Android bridge write each call to standard output, so the output is
        // captured here and restored before the asserts.
        Console.SetOut(output);
        Program.Press("rate");
        Program.Press("share");
        Console.SetOut(before);

        string written = output.ToString();
        Assert.Contains("market://details?id=com.torlerovictorina", written);
        Assert.Contains("setType(text/plain)", written);
        Assert.Contains("putExtra(EXTRA_SUBJECT, Исламская Викторина)", written);
        Assert.Contains("putExtra(EXTRA_TEXT, Загрузить бесплатно: https://play.google.com/store/apps/details?id=com.torlerovictorina)", written);
        Assert.Contains("android.content.Intent.createChooser(android.content.Intent, Share Via)\ncurrentActivity.startActivity(createChooser)", written);
    }
}
