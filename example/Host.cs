// The host's part: runs the frames and turns typed commands into what a player's taps and the
// animations' events would send.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    /// <summary>
    /// Runs one command and tells what it did; a mistake gives a one-line error.
    /// </summary>
    public static string Run(string line)
    {
        // Splitting on spaces and dropping empty entries ignores extra spaces. A blank line gives
        // no words, so FirstOrDefault is null and the reply is empty.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    return "";
                case "scene":
                    // A build index that is not a number makes int.Parse throw, and the catch
                    // below turns its message into the error line.
                    SceneManager.LoadScene(int.Parse(words[1]));
                    return "loaded scene " + words[1];
                case "frames":
                    // A count of 0 or less runs no frame. Each Engine.Frame moves Time.time on, so
                    // the reply shows where the clock stopped.
                    for (int i = int.Parse(words[1]); i > 0; i--)
                    {
                        Engine.Frame();
                    }
                    return "ran " + words[1] + " frames; time " + Time.time.ToString("0.00");
                case "send":
                    // ARG is optional: with only NAME and METHOD it is passed as null.
                    return Send(words[1], words[2], words.Length > 3 ? words[3] : null);
                case "pref":
                    if (words.Length > 2)
                    {
                        // With a value the key is written first. The read below then reports the
                        // stored value, and a key never written reads as 0.
                        PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
                    }
                    return words[1] + " = " + PlayerPrefs.GetInt(words[1]);
                case "show":
                    // Only show rejoins the rest of the line, so a name with spaces such as Main
                    // Camera works here but not in send.
                    string name = string.Join(" ", words.Skip(1));
                    // Each active object of that name gives its own line, so duplicates are all
                    // listed.
                    List<string> shown = Object.FindObjectsOfType<Transform>().Where(t => t.name == name).Select(t => Show(t.gameObject)).ToList();
                    return shown.Count > 0 ? string.Join("\n", shown) : "error: no active object " + name;
                default:
                    return "error: unknown command " + words[0];
            }
        }
        catch (Exception e)
        {
            // A missing word indexes past the array and is reported as too few words. Any other
            // exception, including one a script throws during frames, gives its own message.
            return "error: " + (e is IndexOutOfRangeException ? "too few words" : e.Message);
        }
    }

    /// <summary>
    /// A tap or an animation event. ARG is an int, a float or a word; a word names an object of the
    /// scene, active or not, where the method takes a GameObject.
    /// </summary>
    static string Send(string name, string method, string arg)
    {
        // GameObject.Find sees active objects only, and Run turns the exception into an error
        // line.
        GameObject target = GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);
        if (target.GetComponent<Button>() is Button button && !button.interactable)
        {
            return "error: " + name + " is not interactable";
        }
        object value = arg;
        // An int is tried before a float, so 3 stays an int and 1.5 becomes a float. The invariant
        // culture keeps the point as the decimal sign.
        if (int.TryParse(arg, out int number))
        {
            value = number;
        }
        else if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float real))
        {
            value = real;
        }
        else if (arg != null && target.GetComponents<MonoBehaviour>().SelectMany(s => s.GetType().GetMethods())
            .Any(m => m.Name == method && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(GameObject)))
        {
            // A word becomes a GameObject only when some script on the target has a method of that
            // name taking one GameObject. Inactive objects are searched too, and the first of that
            // name wins; otherwise the word goes as a string.
            value = Object.FindObjectsOfType<Transform>(true).FirstOrDefault(t => t.name == arg)?.gameObject ?? throw new ArgumentException("no object " + arg);
        }
        target.SendMessage(method, value);
        return "sent " + method + " to " + name;
    }

    /// <summary>
    /// Position, then each script's public fields of simple types, texts, sliders and buttons.
    /// </summary>
    static string Show(GameObject go)
    {
        List<string> parts = new List<string> { go.name + " at " + go.transform.position };
        foreach (Component component in go.GetComponents<Component>())
        {
            if (component is Text text)
            {
                parts.Add("text \"" + text.text + "\"");
            }
            else if (component is Slider slider)
            {
                parts.Add("slider " + slider.value + " of " + slider.minValue + ".." + slider.maxValue);
            }
            else if (component is Button button)
            {
                parts.Add("button interactable=" + button.interactable);
            }
            else if (component is MonoBehaviour && component.GetType().Assembly != typeof(Object).Assembly)
            {
                // Only public instance fields of primitive, enum or string type are listed, so
                // arrays and references are left out.
                IEnumerable<FieldInfo> fields = component.GetType().GetFields().Where(f => !f.IsStatic && (f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string)));
                parts.Add(component.GetType().Name + " " + string.Join(", ", fields.Select(f => f.Name + "=" + f.GetValue(component))));
            }
        }
        return string.Join("; ", parts);
    }
}
