/*
 * Drives the program from standard input. Main handles "--saves" (sets the save path) and "--log"
 * (sends Debug output to stderr), registers the scenes, loads level 0 and runs one frame. It then
 * passes each input line to Run until input ends or a quit is requested. Run dispatches on the
 * first word; most commands change input or fire a UI callback and then advance one frame, so the
 * next "screen" or "inspect" shows the effect. A failing command, such as a bad number or a
 * missing argument, is printed as "error: ..." and reading goes on. Find, ScreenText and Inspect
 * all walk PlayerLoop.Roots and skip inactive objects.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

// The host's part: loads the menu, runs the player loop at a fixed step and reads typed commands, one a line.
public static class Program
{
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	public static int Main(string[] args)
	{
		for (int i = 0; i < args.Length; i++)
		{
			// "--saves" takes the next argument as its value; when it comes last it is ignored.
			if (args[i] == "--saves" && i + 1 < args.Length)
				Application.persistentDataPath = args[++i];
			else if (args[i] == "--log")
				Debug.Writer = Console.Error;
		}
		Scenes.Register();
		Application.LoadLevel(0);
		PlayerLoop.Frame();
		string line;
		// The loop ends on end of input, when ReadLine returns null, or once a quit has been
		// requested.
		while (!PlayerLoop.QuitRequested && (line = Console.ReadLine()) != null)
		{
			try
			{
				string reply = Run(line.Trim());
				if (!string.IsNullOrEmpty(reply))
					Console.Write(reply);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
		// On end of input without a quit, Quit is called here so shutdown still happens.
		if (!PlayerLoop.QuitRequested)
			Application.Quit();
		return 0;
	}

	// Runs one command and returns what it prints.
	public static string Run(string line)
	{
		// Runs of spaces collapse, so blank lines and lines starting with "#" do nothing.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#"))
			return null;
		switch (w[0])
		{
			case "load":
				// A missing or non-numeric level index throws, and Main reports it as an error
				// line.
				Application.LoadLevel(int.Parse(w[1]));
				PlayerLoop.Frame();
				return null;
			case "play":
				return Play(w);
			case "click":
			case "press":
			case "drag":
				return Event(w);
			case "key":
				if (w[1] != "escape")
					return "unknown key\n";
				Input.PressKey(KeyCode.Escape);
				PlayerLoop.Frame();
				return null;
			case "touch":
				return TouchCommand(w);
			case "focus":
				// Only the word "on" gives focus; any other word takes it away.
				PlayerLoop.SendFocus(w[1] == "on");
				PlayerLoop.Frame();
				return null;
			case "tilt":
				Input.acceleration = new Vector3(ParseFloat(w[1]), ParseFloat(w[2]), 0);
				PlayerLoop.Frame();
				return null;
			case "wait":
				PlayerLoop.Run(ParseFloat(w[1]));
				return null;
			case "screen":
				return ScreenText();
			case "inspect":
				return Inspect(w[1]);
			case "quit":
				Application.Quit();
				return null;
			default:
				return "unknown command: " + w[0] + "\n";
		}
	}

	static float ParseFloat(string s) { return float.Parse(s, Inv); }

	/// <summary>
	/// Passes the command's verb to the named object's listener. press reads "down" for true and
	/// anything else for false; drag reads two numbers, as in "drag viewarea 10 0". A frame is run
	/// only when a callback was called.
	/// </summary>
	static string Event(string[] w)
	{
		GameObject go = Find(w[1]);
		if (go == null)
			return "no active object " + w[1] + "\n";
		UIEventListener l = go.GetComponent<UIEventListener>();
		if (l == null)
			return w[1] + " takes no events\n";
		if (w[0] == "click" && l.onClick != null)
			l.onClick(go);
		else if (w[0] == "press" && l.onPress != null)
			l.onPress(go, w[2] == "down");
		else if (w[0] == "drag" && l.onDrag != null)
			l.onDrag(go, new Vector2(ParseFloat(w[2]), ParseFloat(w[3])));
		else
			return w[1] + " does not answer " + w[0] + "\n";
		PlayerLoop.Frame();
		return null;
	}

	// Stands for the tap on a level's or a challenge's row, reached from the main menu through its battle or challenge button.
	static string Play(string[] w)
	{
		MenuUIController menu = MenuUIController.instance;
		if (menu == null)
			return "a game starts from the menu: load 0 first\n";
		GlobalInf.GameMode mode = Enum.Parse<GlobalInf.GameMode>(w[1]);
		// "play level 3" parses the mode with Enum.Parse, which throws on an unknown name, and
		// uses index 3; with no index it uses 0. When the main menu is active it first clicks
		// battlebtn, or challengebtn for other modes, before starting.
		int index = w.Length > 2 ? int.Parse(w[2]) : 0;
		if (menu.mainui.gameObject.active)
			Event(new[] { "click", mode == GlobalInf.GameMode.level ? "battlebtn" : "challengebtn" });
		if (mode == GlobalInf.GameMode.level)
			menu.battleui.startlevel(index);
		else
			menu.challengeui.startchallenge(mode, index);
		PlayerLoop.Frame();
		return null;
	}

	// The finger stays down after began or moved, and lifts after ended.
	static string TouchCommand(string[] w)
	{
		// Any phase word other than "began" or "moved" counts as Ended. The delta is read only
		// when both delta numbers are given.
		TouchPhase phase = w[1] == "began" ? TouchPhase.Began : w[1] == "moved" ? TouchPhase.Moved : TouchPhase.Ended;
		Touch t = new Touch();
		t.phase = phase;
		t.position = new Vector2(ParseFloat(w[2]), ParseFloat(w[3]));
		if (w.Length > 5)
			t.deltaPosition = new Vector2(ParseFloat(w[4]), ParseFloat(w[5]));
		Input.SetTouches(t);
		PlayerLoop.Frame();
		if (phase == TouchPhase.Ended)
		{
			Input.SetTouches();
		}
		else
		{
			// A held finger becomes Stationary with zero delta, so later frames do not repeat the
			// move.
			t.phase = TouchPhase.Stationary;
			t.deltaPosition = Vector2.zero;
			Input.SetTouches(t);
		}
		return null;
	}

	// An active object by name, or by the end of its path ("mainui/battlebtn").
	public static GameObject Find(string name)
	{
		foreach (GameObject root in PlayerLoop.Roots)
		{
			GameObject found = Find(root.transform, name, "");
			if (found != null)
				return found;
		}
		return null;
	}

	/// <summary>
	/// Depth first in root order, with the first match winning. The path gets a leading slash, e.g.
	/// "/ui/mainui/battlebtn", so "mainui/battlebtn" matches through EndsWith. An inactive object
	/// hides its whole subtree.
	/// </summary>
	static GameObject Find(Transform t, string name, string path)
	{
		if (!t.gameObject.active)
			return null;
		path = path + "/" + t.name;
		if (t.name == name || path.EndsWith("/" + name))
			return t.gameObject;
		for (int i = 0; i < t.childCount; i++)
		{
			GameObject found = Find(t.GetChild(i), name, path);
			if (found != null)
				return found;
		}
		return null;
	}

	// Each active label's text and each shown sprite's name, indented by the UI tree; buttons are marked.
	public static string ScreenText()
	{
		StringBuilder sb = new StringBuilder();
		foreach (GameObject root in PlayerLoop.Roots)
			Print(root.transform, 0, sb);
		return sb.ToString();
	}

	/// <summary>
	/// Returns whether anything was printed. Children print into a separate buffer first, so the
	/// parent line can go above them, and a node with no text of its own and no printed child is
	/// dropped. A label wins over a sprite on the same object.
	/// </summary>
	static bool Print(Transform t, int depth, StringBuilder sb)
	{
		GameObject go = t.gameObject;
		if (!go.active)
			return false;
		UIPanel panel = go.GetComponent<UIPanel>();
		UIWidget widget = go.GetComponent<UIWidget>();
		// A panel or widget at alpha 0 or below hides the object and everything under it.
		if ((panel != null && panel.alpha <= 0) || (widget != null && widget.alpha <= 0))
			return false;
		string own = null;
		UILabel label = go.GetComponent<UILabel>();
		UISprite sprite = go.GetComponent<UISprite>();
		if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
			own = "\"" + label.text + "\"";
		else if (sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName))
			own = "[" + sprite.spriteName + "]";
		if (go.GetComponent<UIEventListener>() != null)
			own = (own == null ? "" : own + " ") + "(button)";
		StringBuilder inner = new StringBuilder();
		bool any = false;
		for (int i = 0; i < t.childCount; i++)
			any |= Print(t.GetChild(i), depth + 1, inner);
		if (own == null && !any)
			return false;
		sb.Append(new string(' ', depth * 2)).Append(t.name);
		if (own != null)
			sb.Append(' ').Append(own);
		sb.Append('\n').Append(inner);
		return true;
	}

	// The object's place and its components' public fields.
	public static string Inspect(string name)
	{
		GameObject go = Find(name);
		if (go == null)
			return "no active object " + name + "\n";
		StringBuilder sb = new StringBuilder();
		Transform t = go.transform;
		sb.AppendLine(go.name + " position " + t.position + " local " + t.localPosition + " euler " + t.eulerAngles);
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c is Transform)
				continue;
			sb.AppendLine("  " + c.GetType().Name);
			// Walks from the concrete type up to, but not including, MonoBehaviour or Component.
			// DeclaredOnly lists each member once, at the type that declares it.
			for (Type type = c.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component) && type != null; type = type.BaseType)
			{
				foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					sb.AppendLine("    " + f.Name + " = " + Show(f.GetValue(c)));
				foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					// Indexers and write-only properties are skipped, because they cannot be read
					// without arguments.
					if (p.GetIndexParameters().Length == 0 && p.CanRead)
						sb.AppendLine("    " + p.Name + " = " + Show(p.GetValue(c)));
				}
			}
		}
		return sb.ToString();
	}

	static string Show(object v)
	{
		// Unity's overloaded == treats a destroyed object as null.
		if (v == null || (v is UnityEngine.Object o && o == null))
			return "null";
		if (v is UnityEngine.Object uo)
			return uo.name;
		// Strings are checked before IEnumerable, because a string is enumerable and would
		// otherwise print as a list of characters.
		if (v is string s)
			return "\"" + s + "\"";
		if (v is IEnumerable e)
			return "[" + string.Join(", ", e.Cast<object>().Take(12).Select(Show)) + "]";
		if (v is IFormattable f)
			return f.ToString(null, Inv);
		return v.ToString();
	}
}
