// The start: a console host that does what Unity's player does on a phone. It makes the persistent
// "GameManager" object, registers a builder for every scene the scripts load, loads "menu", then
// runs the commands a player types: button clicks, pointer presses, the joystick and time.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public static void Start()
    {
        Scenes.Register();
        Engine.Build(() =>
        {
            GameObject manager = new GameObject("GameManager");
            manager.AddComponent<GameHandler>();
            manager.AddComponent<saveManager>();
            GameManager gameManager = manager.AddComponent<GameManager>();
            manager.AddComponent<PlayServices>();
            manager.AddComponent<IAPManager>();
            manager.AddComponent<AudioSource>().Play();
            gameManager.missileTypeIconArray = Scenes.Sprites("missileType", 3);
            gameManager.playerVehicleSprite = Scenes.Sprites("vehicle", 6);
            gameManager.selectedMapSprite = Scenes.Sprites("map", 4);
        });
        SceneManager.LoadScene("menu");
        Engine.Frame();
    }

    /// <summary>Runs one command and returns what the screen shows and what the game logged.</summary>
    public static string Execute(string command)
    {
        string[] words = command.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "press":
            case "release":
                GameObject target = GameObject.Find(argument);
                if (target == null) Debug.Log("NOTHING NAMED " + argument);
                else if (words[0] == "press") foreach (IPointerDownHandler h in target.GetComponents<IPointerDownHandler>()) h.OnPointerDown(new PointerEventData());
                else foreach (IPointerUpHandler h in target.GetComponents<IPointerUpHandler>()) h.OnPointerUp(new PointerEventData());
                Engine.Frame();
                break;
            case "axis":
                Input.SetAxis("Vertical", float.Parse(argument, CultureInfo.InvariantCulture));
                Engine.Frame();
                break;
            case "wait":
                Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture));
                break;
            case "show":
            case "":
                break;
            default:
                Click(words[0]);
                Engine.Frame();
                break;
        }
        return Screen();
    }

    /// <summary>A button click: the public method on the active component of that type.</summary>
    static void Click(string command)
    {
        string[] parts = command.Split('.');
        Type type = parts.Length == 2 ? typeof(playerStats).Assembly.GetType(parts[0]) : null;
        MethodInfo method = type?.GetMethod(parts[1], BindingFlags.Instance | BindingFlags.Public, Type.EmptyTypes);
        UnityEngine.Object component = type == null ? null : UnityEngine.Object.FindObjectOfType(type);
        if (method == null || component == null)
        {
            Debug.Log("NO BUTTON " + command + " HERE");
            return;
        }
        try { method.Invoke(component, null); }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
    }

    /// <summary>
    /// The active texts, pictures and bars of the scene, with their colour where it isn't white, then
    /// the game's log since the last command.
    /// </summary>
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder("[" + Engine.sceneName + "]");
        foreach (Graphic g in UnityEngine.Object.FindObjectsOfType<Graphic>())
        {
            string shown = g is Text text ? text.text : (g as Image)?.sprite?.name;
            if (g is Image image && image.fillAmount < 1) shown = (shown + " " + (int)Math.Round(image.fillAmount * 100) + "%").Trim();
            if (!string.IsNullOrEmpty(shown) && !g.color.Equals(Color.white)) shown += " (" + g.color + ")";
            if (!string.IsNullOrEmpty(shown)) screen.Append("\n  " + g.gameObject.name + ": " + shown.Replace("\n", " "));
        }
        foreach (string message in Debug.messages) screen.Append("\n  log: " + message);
        Debug.messages.Clear();
        return screen.ToString();
    }
}
