// The start: does the Unity player's part for the game's scripts. It registers the scenes (built in
// code by Scenes.cs), loads scene 0 (or --scene N), runs the frames and takes typed commands, one a
// line, printing what the screen shows. Options: --mobile, --language NAME, --prefs FILE, --web URL,
// --scene N, --seed N.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Start(args);
		string line;
		while ((line = Console.ReadLine()) != null)
			if (!Do(line)) break;
	}

	/// <summary>A fresh player: forgets all state (the game's statics too), applies the options, loads the first scene.</summary>
	public static void Start(params string[] args)
	{
		Host.Reset();
		ResetStatics(typeof(GameController).Assembly);
		UnityEngine.Random.InitState(Environment.TickCount);
		int scene = 0;
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--mobile": Host.Mobile = true; break;
				case "--language":
					SystemLanguage language;
					if (Enum.TryParse(args[++i], true, out language)) Host.Language = language;
					else Out.WriteLine("--language takes " + string.Join(", ", Enum.GetNames(typeof(SystemLanguage))));
					break;
				case "--prefs": PlayerPrefs.UseFile(args[++i]); break;
				case "--web": Host.WebBase = args[++i]; break;
				case "--scene": scene = int.Parse(args[++i]); break;
				case "--seed": UnityEngine.Random.InitState(int.Parse(args[++i])); break;
			}
		}
		Build.Clear();
		Scenes.Register();
		Host.LoadScene(scene);
		Host.Frame();
	}

	static List<KeyValuePair<FieldInfo, object>> initial;

	/// <summary>Static fields start over as in a new process: the values they had before the first run.</summary>
	static void ResetStatics(Assembly game)
	{
		if (initial == null)
		{
			initial = new List<KeyValuePair<FieldInfo, object>>();
			foreach (var t in game.GetTypes().Where(t => !t.ContainsGenericParameters))
				foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly) initial.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
		}
		foreach (var kv in initial) kv.Key.SetValue(null, Copy(kv.Value));
	}

	static object Copy(object v)
	{
		if (v is Array) return ((Array)v).Clone();
		if (v is IDictionary && v.GetType().IsGenericType)
		{
			var d = (IDictionary)Activator.CreateInstance(v.GetType());
			foreach (DictionaryEntry e in (IDictionary)v) d.Add(e.Key, e.Value);
			return d;
		}
		if (v is IList && v.GetType().IsGenericType)
		{
			var l = (IList)Activator.CreateInstance(v.GetType());
			foreach (var e in (IList)v) l.Add(e);
			return l;
		}
		return v;
	}

	static TextWriter Out { get { return Host.Out; } }

	/// <summary>Runs one typed command; false on quit.</summary>
	public static bool Do(string line)
	{
		var w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		GameObject g;
		switch (w[0])
		{
			case "wait": Host.Run(F(w[1])); break;
			case "press":
				if ((g = Need(w[1])) == null) break;
				// a scene button's wiring reaches the public methods of the object's scripts only
				if (!g.GetComponentsInChildren<MonoBehaviour>().Any(b => b.gameObject == g && b.GetType().GetMethods().Any(m => m.Name == w[2] && !m.IsStatic)))
				{
					Out.WriteLine("no button for " + w[1] + " " + w[2]);
					break;
				}
				if (w.Length > 3) g.SendMessage(w[2], Arg(string.Join(" ", w.Skip(3))));
				else g.SendMessage(w[2]);
				Host.Frame();
				break;
			case "show":
			case "hide":
				if ((g = Need(w[1])) == null) break;
				g.SetActive(w[0] == "show");
				Host.Frame();
				break;
			case "click":
				if ((g = Need(w[1])) == null) break;
				var c = g.GetComponent<Collider>();
				var p = Camera.main.WorldToScreenPoint(c != null ? c.bounds.center : g.transform.position);
				Tap(p, p);
				break;
			case "tap": Tap(new Vector3(F(w[1]), F(w[2]), 0), new Vector3(F(w[1]), F(w[2]), 0)); break;
			case "drag": Tap(new Vector3(F(w[1]), F(w[2]), 0), new Vector3(F(w[3]), F(w[4]), 0)); break;
			case "key":
				var key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true);
				Input.HostKey(key, true);
				Host.Run(w.Length > 2 ? F(w[2]) : Host.FrameTime);
				Input.HostKey(key, false);
				break;
			case "button": Input.HostButton(w[1]); Host.Frame(); break;
			case "wheel": Input.HostWheel(F(w[1])); Host.Frame(); break;
			case "look": View.Print(Out); break;
			case "prefs":
				foreach (var kv in PlayerPrefs.All) Out.WriteLine(kv.Key + " = " + kv.Value);
				break;
			case "quit": Host.Quit(); return false;
			default: Out.WriteLine("unknown command: " + w[0]); break;
		}
		return true;
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static object Arg(string s)
	{
		int i; float f; bool b;
		if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
		if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
		if (bool.TryParse(s, out b)) return b;
		return s;
	}

	static GameObject Need(string name)
	{
		var g = Host.Find(name);
		if (g == null) Out.WriteLine("no object " + name);
		return g;
	}

	/// <summary>A press at one screen point, moved over a few frames to another, and released.</summary>
	static void Tap(Vector3 from, Vector3 to)
	{
		Input.HostMouseDown(from);
		Host.Frame();
		for (int i = 1; i <= 10 && from != to; i++)
		{
			Input.HostMouseMove(Vector3.Lerp(from, to, i / 10f));
			Host.Frame();
		}
		Input.HostMouseUp();
		Host.Frame();
	}
}
