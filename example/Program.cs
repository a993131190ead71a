// The start: it does the Unity host's part. It builds each scene's objects as the editor's scenes
// would, turns typed lines into button presses and lets the stand-in's clock run.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    static string scene;

    public static void Main()
    {
        SceneManager.builder = Build;
        SceneManager.LoadScene("Menu");
        Console.Write(Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.StartsWith("wait ")) Time.Pass(float.Parse(line.Substring(5), CultureInfo.InvariantCulture));
            else Press(line.Trim());
            Console.Write(Screen());
        }
    }

    /// <summary>Presses the shown button of that name, if it is open: it becomes the selection, then what the scene wires to it runs.</summary>
    public static void Press(string name)
    {
        var button = GameObject.Scene(true).Where(o => o.name == name).Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null);
        if (button == null || !button.interactable) return;
        EventSystem.current.currentSelectedGameObject = button.gameObject;
        button.onClick();
    }

    /// <summary>The scene's name, then a line for each shown object with a Text, a Button or an Animator.</summary>
    public static string Screen()
    {
        var screen = new StringBuilder("== " + scene + " ==\n");
        foreach (var o in GameObject.Scene(true))
        {
            var text = o.GetComponent<Text>();
            var button = o.GetComponent<Button>();
            var animator = o.GetComponent<Animator>();
            if (text == null && button == null && animator == null) continue;
            screen.Append(o.name).Append(text == null ? "" : ": " + text.text);
            if (button != null && !button.interactable) screen.Append(" [locked]");
            if (animator?.state != null) screen.Append(" [" + animator.state + "]");
            screen.Append('\n');
        }
        return screen.ToString();
    }

    /// <summary>Builds the named scene's objects, with the names the scripts look up and the fields the editor sets.</summary>
    public static void Build(string name)
    {
        scene = name;
        var host = Add(name == "Game" ? "Game" : "Scenes");
        var scenes = host.AddComponent<Scenes>();
        switch (name)
        {
            case "Menu":
                var debugText = Add("DebugText");
                debugText.AddComponent<DestoroyObject>().time = 3;
                Add("ExistingDBScript").AddComponent<ExistingDBScript>().DebugText = debugText.AddComponent<Text>();
                AddButton("play", () => scenes.sceneOpen("Levels"));
                AddButton("rate", scenes.rateApp);
                AddButton("share", scenes.ShareButton);
                AddButton("exit", scenes.exitApp);
                break;
            case "Levels":
                var levels = Add("Levels").AddComponent<Levels>();
                for (int i = 1; i <= levels.maxCount; i++)
                {
                    int level = i;
                    AddButton("btn" + level, () => { levels.loadData(level); scenes.sceneOpen("Game"); });
                }
                AddButton("menu", () => scenes.sceneOpen("Menu"));
                break;
            case "Game":
                var game = host.AddComponent<Game>();
                Add("indexText").AddComponent<Text>();
                Add("Vopros").AddComponent<Text>();
                for (int i = 1; i <= 4; i++)
                {
                    var otvet = AddButton("otvet" + i, game.btnOtvet);
                    otvet.AddComponent<Animator>();
                    otvet.AddComponent<Text>();
                }
                game.obgm = Add("result");
                Add("message", game.obgm).AddComponent<Text>();
                AddButton("next", game.nextLevel, game.obgm);
                AddButton("answers", () => scenes.sceneOpen("Otvets"), game.obgm);
                AddButton("levels", () => scenes.sceneOpen("Levels"), game.obgm);
                game.obgm.SetActive(false);
                game.rate = Add("ratePanel");
                AddButton("rate", scenes.rateApp, game.rate);
                game.rate.SetActive(false);
                break;
            case "Otvets":
                // The row template is a prefab: it is not in the scene.
                var row = Add("row");
                SceneManager.roots.Remove(row);
                foreach (var part in new[] { "question", "answer", "explanation" }) Add(part, row).AddComponent<Text>();
                Add("Otvets").AddComponent<Otvets>().otvet = row;
                Add("list").tag = "Otvet";
                AddButton("levels", () => scenes.sceneOpen("Levels"));
                break;
        }
    }

    static GameObject Add(string name, GameObject parent = null)
    {
        var o = new GameObject(name);
        if (parent != null) o.transform.SetParent(parent.transform, false);
        return o;
    }

    static GameObject AddButton(string name, Action onClick, GameObject parent = null)
    {
        var o = Add(name, parent);
        o.AddComponent<Button>().onClick = onClick;
        return o;
    }
}
