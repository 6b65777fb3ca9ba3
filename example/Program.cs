// The example host: it does Unity's part for GM with the stand-in in stubs/. It builds the scene,
// then reads typed commands, one a line, until the input ends (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build is the callback handed to Host.Load, which keeps it in Host.Build; Application.LoadLevel
/// reloads through Host.Build, so each reload runs Build again and yields a new GM component with
/// fresh placeholders.
/// </summary>
public static class Scene
{
	/// <summary>
	/// A GameObject holding GM, and for each public GameObject, Text and Sprite field of GM a
	/// blank placeholder named after the field, all hidden but the start menu.
	/// </summary>
	public static void Build()
	{
		// AddComponent calls a behaviour's Awake at once, so any Awake on GM runs before the loop
		// below has filled its fields.
		GM gm = new GameObject("GM").AddComponent<GM>();
		// DeclaredOnly keeps out public fields inherited from the engine base classes, such as
		// name and gameObject; fields of any other type keep their defaults.
		foreach (FieldInfo field in typeof(GM).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
		{
			if (field.FieldType == typeof(GameObject))
			{
				GameObject placeholder = new GameObject(field.Name);
				placeholder.AddComponent<SpriteRenderer>();
				placeholder.SetActive(field.Name == "startmenu");
				field.SetValue(gm, placeholder);
			}
			else if (field.FieldType == typeof(Text))
			{
				GameObject placeholder = new GameObject(field.Name);
				// Show still prints hidden Text objects, since it checks only that their text is
				// not empty.
				placeholder.SetActive(false);
				field.SetValue(gm, placeholder.AddComponent<Text>());
			}
			else if (field.FieldType == typeof(Sprite))
			{
				// The field name becomes the sprite name so Show can tell which sprite a renderer
				// holds.
				field.SetValue(gm, new Sprite { name = field.Name });
			}
		}
	}

	/// <summary>Presses Escape for one frame.</summary>
	public static void Escape()
	{
		// RunFrame clears Pressed after the Update pass, so the key is seen for this single frame.
		Host.Pressed = KeyCode.Escape;
		Host.RunFrame(1f / 60f);
	}

	/// <summary>Runs frames of 1/60 s for that long.</summary>
	public static void Wait(float seconds)
	{
		// Wait(1.1f) runs 66 frames and Wait(0.95f) 57; zero or negative seconds run none.
		for (int i = 0; i < Math.Round(seconds * 60f); i++)
		{
			Host.RunFrame(1f / 60f);
		}
	}
}

public static class Program
{
	public static void Main()
	{
		Host.Load(Scene.Build);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				// Dropping empty entries makes runs of spaces harmless, and a blank line becomes
				// an empty array that the null case ignores.
				Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			}
			catch (Exception e)
			{
				// Reflection wraps what an invoked method throws in a TargetInvocationException,
				// so the inner message is shown; too few words fail with an index error that lands
				// here too, and the loop goes on.
				Console.WriteLine("cannot do \"" + line.Trim() + "\": " + (e.InnerException ?? e).Message);
			}
		}
	}

	private static void Run(string[] words)
	{
		// Cases are tried in order, so "set" with a dot reaches a static field and any other "set"
		// a scene object; "key" with any word but escape falls to default.
		switch (words.FirstOrDefault())
		{
			case null:
				break;
			case "call":
				MethodInfo method = typeof(GM).GetMethod(words[1], BindingFlags.Public | BindingFlags.Instance) ?? throw new ArgumentException("GM has no public method " + words[1]);
				ParameterInfo[] parameters = method.GetParameters();
				if (parameters.Length != words.Length - 2)
				{
					throw new ArgumentException(words[1] + " takes " + parameters.Length + " arguments");
				}
				// Words are converted with the invariant culture, so "-40.5" reads as a float
				// whatever the machine's locale.
				object[] arguments = parameters.Select((parameter, i) => Convert.ChangeType(words[i + 2], parameter.ParameterType, CultureInfo.InvariantCulture)).ToArray();
				object result = method.Invoke(GM.instance, arguments);
				if (method.ReturnType != typeof(void))
				{
					Console.WriteLine(Convert.ToString(result, CultureInfo.InvariantCulture));
				}
				break;
			case "set" when words[1].Contains('.'):
				string[] names = words[1].Split('.');
				// The type is found by plain name in GM's assembly, so "set walls.index 3" sets
				// walls.index.
				FieldInfo field = typeof(GM).Assembly.GetType(names[0])?.GetField(names[1], BindingFlags.Public | BindingFlags.Static) ?? throw new ArgumentException("no static field " + words[1]);
				field.SetValue(null, Convert.ChangeType(words[2], field.FieldType, CultureInfo.InvariantCulture));
				break;
			case "set":
				// Clones are named "name(Clone)", so this matches the placeholder from Build, not
				// its copies.
				GameObject target = Host.Objects.Find(o => o.name == words[1]) ?? throw new ArgumentException("no scene object " + words[1]);
				target.SetActive(words[2] == "on" ? true : words[2] == "off" ? false : throw new ArgumentException("say on or off"));
				break;
			case "pref":
				PlayerPrefs.SetInt(words[1], int.Parse(words[2], CultureInfo.InvariantCulture));
				break;
			case "key" when words[1] == "escape":
				Scene.Escape();
				break;
			case "wait":
				Scene.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "show":
				Show();
				break;
			default:
				throw new ArgumentException("unknown command");
		}
	}

	private static void Show()
	{
		foreach (GameObject o in Host.Objects.Where(o => o.active && o.GetComponent<GM>() == null && !o.name.EndsWith("(Clone)")))
		{
			Sprite sprite = o.GetComponent<SpriteRenderer>()?.sprite;
			Console.WriteLine("visible " + o.name + (sprite != null ? " " + sprite.name : string.Empty));
		}
		foreach (Text text in Host.Objects.Select(o => o.GetComponent<Text>()).Where(t => t != null && !string.IsNullOrEmpty(t.text)))
		{
			Console.WriteLine("text " + text.name + ": " + text.text.Replace('\n', ' '));
		}
		Console.WriteLine("moving Bricks " + Bricks.moves + ", Ball " + Ball.moves + ", diamond1 " + diamond1.moves);
		// Stored is a SortedDictionary, so prefs print in key order.
		foreach (var pref in PlayerPrefs.Stored)
		{
			Console.WriteLine("pref " + pref.Key + " " + pref.Value);
		}
		foreach (GameObject o in Host.Objects.Where(o => o.name.EndsWith("(Clone)")))
		{
			Console.WriteLine("spawned " + o.name + " at " + o.transform.position);
		}
	}
}
