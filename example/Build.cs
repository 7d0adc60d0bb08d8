// Helpers for building scenes in code, as the Unity editor would have laid them out: objects,
// components with their Inspector values, prefabs, and blank placeholders for the art.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

static class Build
{
	/// <summary>The panels that `look` reports when they are active.</summary>
	public static readonly List<GameObject> Panels = new List<GameObject>();
	static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	public static GameObject Panel(string name, GameObject parent, bool active = false)
	{
		var g = Obj(name, parent);
		if (!active) g.SetActive(false);
		Panels.Add(g);
		return g;
	}

	public static T Add<T>(GameObject g, Action<T> set = null) where T : Component
	{
		var c = g.AddComponent<T>();
		if (set != null) set(c);
		return c;
	}

	public static UILabel Label(string name, GameObject parent, string text = "")
	{
		return Add<UILabel>(Obj(name, parent), l => l.text = text);
	}

	public static BoxCollider Box(GameObject g, float w, float h, float d = 4)
	{
		return Add<BoxCollider>(g, b => b.size = new Vector3(w, h, d));
	}

	/// <summary>A button in the scene: a box that sends message(value) to target when clicked.</summary>
	public static MenuObject Button(string name, GameObject parent, float x, float y, GameObject target, string message, int value = 0)
	{
		var g = Obj(name, parent, x, y, -5);
		Box(g, 8, 8);
		return Add<MenuObject>(g, m => { m.Target = target; m.message = message; m.value = value; });
	}

	/// <summary>A prefab: never wakes; Instantiate copies it. Fields left empty get blank placeholders.</summary>
	public static GameObject Prefab(string name, string tag = null, params Type[] components)
	{
		var g = new GameObject(name);
		if (tag != null) g.tag = tag;
		foreach (var t in components) g.AddComponent(t);
		foreach (var c in g.GetComponentsInChildren<Component>()) Wire(c);
		Host.Prefab(g);
		prefabs[name] = g;
		return g;
	}

	public static GameObject Get(string name) { return prefabs[name]; }
	public static void Clear() { prefabs.Clear(); Panels.Clear(); }

	/// <summary>Fills the empty GameObject and component fields of a script with blank children named after the field.</summary>
	public static void Wire(Component c)
	{
		if (c.GetType().Assembly != typeof(GameController).Assembly) return;
		foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.GetValue(c) != null) continue;
			if (f.FieldType == typeof(GameObject)) f.SetValue(c, Obj(f.Name, c.gameObject));
			else if (typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(Transform) && !f.FieldType.IsAbstract)
				f.SetValue(c, Obj(f.Name, c.gameObject).AddComponent(f.FieldType));
			else if (f.FieldType == typeof(Transform)) f.SetValue(c, Obj(f.Name, c.gameObject).transform);
		}
	}

	public static T Wired<T>(GameObject g, Action<T> set = null) where T : Component
	{
		var c = Add(g, set);
		Wire(c);
		return c;
	}
}
