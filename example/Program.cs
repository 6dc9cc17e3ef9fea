using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: builds the scene, then reads commands a line at a time and prints what a player
/// would see after each.
/// </summary>
public static class Program
{
    // The messages that the shipyard's buttons send.
    static readonly string[] messages =
    {
        "ShipyardInit", "NextShip", "PrevShip", "NextUpgrade", "PrevUpgrade", "BuyUpgradeConfirm",
        "BuyUpgrade", "BuyShipConfirm", "BuyShip", "Next10Levels", "Prev10Levels", "DismissScreen",
        "ShipPanelRender"
    };

    public static void Main()
    {
        Scene scene = Scene.Build();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            float seconds, dx, dy;
            if (words.Length == 1 && Array.IndexOf(messages, words[0]) >= 0)
            {
                scene.ui.gameObject.SendMessage(words[0]);
            }
            else if (words.Length == 2 && words[0] == "wait" && Number(words[1], out seconds))
            {
                Engine.Run(seconds);
            }
            else if (words.Length == 3 && words[0] == "drag" && Number(words[1], out dx) && Number(words[2], out dy))
            {
                Input.Drag(dx, dy);
                Engine.Run(Time.deltaTime);
            }
            else if (!(words.Length == 3 && words[0] == "set" && Set(words[1], words[2])))
            {
                Console.WriteLine("unknown command: " + line);
                continue;
            }
            Console.WriteLine("> " + line);
            foreach (string state in scene.Describe())
            {
                Console.WriteLine(state);
            }
        }
    }

    static bool Number(string text, out float value)
    {
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    // Sets a public static of GameDataManager or Windmeter, as other game code does.
    static bool Set(string name, string text)
    {
        FieldInfo field = typeof(GameDataManager).GetField(name, BindingFlags.Public | BindingFlags.Static)
            ?? typeof(Windmeter).GetField(name, BindingFlags.Public | BindingFlags.Static);
        try
        {
            field.SetValue(null, Convert.ChangeType(text, field.FieldType, CultureInfo.InvariantCulture));
            return true;
        }
        catch (Exception e) when (e is NullReferenceException || e is FormatException || e is InvalidCastException)
        {
            return false;
        }
    }
}
