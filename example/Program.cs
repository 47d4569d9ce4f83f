// The start of the game here. Unity does not run, so this does the engine's part on the stand-in
// in stubs/: it registers the scenes (Scenes.cs), loads boot, then reads commands from standard
// input, one a line, until it ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public const float FrameLength = 0.02f;

	public static void Main()
	{
		Scenes.Register();
		Engine.Load("boot");
		Settle();

		string line;
		while ( !Engine.HasQuit && ( line = Console.ReadLine() ) != null )
		{
			try
			{
				Run(line);
			}
			catch ( Exception e )
			{
				Console.WriteLine("Error: " + e.Message);
			}
		}
	}

	/// <summary>
	/// Runs one command; but for show, the engine then goes on for a frame, and for one more after
	/// each scene load, so that a command never meets a scene that has not started.
	/// </summary>
	public static void Run(string command)
	{
		string[] word = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch ( word.FirstOrDefault() )
		{
			case null:
				return;
			case "load":
				Engine.Load(word[1]);
				break;
			case "send":
				Find(word[1]).SendMessage(word[2], word.Length > 3 ? Parse(word[3]) : null);
				break;
			case "enter":
				Find(word[1]).SendMessage("OnTriggerEnter", Find(word[2]).GetComponent<Collider>());
				break;
			case "move":
				Find(word[1]).transform.position = new Vector3(Number(word[2]), Number(word[3]), Number(word[4]));
				break;
			case "key":
				Engine.PressKey(Enum.Parse<KeyCode>(word[1]), FrameLength);
				break;
			case "wait":
				// The last frame is the one that every command ends with.
				for ( int i = (int)Math.Round(Number(word[1]) / FrameLength); i > 1; i-- )
				{
					Engine.Frame(FrameLength);
				}
				break;
			case "show":
				Show(word.Length > 1 ? word[1] : null);
				return;
			default:
				Console.WriteLine("Unknown command " + word[0] + ": load, send, enter, move, key, wait or show");
				return;
		}
		Settle();
	}

	static void Settle()
	{
		while ( Engine.Frame(FrameLength) )
		{
		}
	}

	static GameObject Find(string name)
	{
		return GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static object Parse(string word)
	{
		if ( int.TryParse(word, out int i) )
		{
			return i;
		}
		if ( float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) )
		{
			return f;
		}
		if ( bool.TryParse(word, out bool b) )
		{
			return b;
		}
		return word;
	}

	/// <summary>
	/// Every active object by name, with its text; or one object, active or not, with its text and
	/// its colour, position and rotation.
	/// </summary>
	static void Show(string name)
	{
		if ( name == null )
		{
			foreach ( GameObject go in Engine.Objects.Where(o => o.activeInHierarchy) )
			{
				Console.WriteLine(go.name + TextOf(go));
			}
			return;
		}
		GameObject one = Engine.Objects.OrderBy(o => !o.activeInHierarchy).FirstOrDefault(o => o.name == name);
		Console.WriteLine(one == null ? "No object " + name : one.name + ( one.activeInHierarchy ? " (active)" : " (inactive)" )
			+ TextOf(one) + ( one.GetComponent<Text>() ? " in " + one.GetComponent<Text>().color : "" )
			+ " at " + one.transform.position + " rotation " + one.transform.rotation);
	}

	static string TextOf(GameObject go)
	{
		Text text = go.GetComponent<Text>();
		GUIText guiText = go.GetComponent<GUIText>();
		if ( text )
		{
			return ": " + text.text;
		}
		return guiText && guiText.enabled ? ": " + guiText.text : "";
	}
}
