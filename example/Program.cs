// The start: a console program that does the host's part for the scripts. It loads a level, reads
// commands from standard input, one a line, and runs frames of the engine stand-in.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

static class Program
{
	static void Main(string[] args)
	{
		Host.Start(args.Length > 0 ? args[0] : "menu");
		string line;
		while ((line = Console.ReadLine()) != null) Host.Exec(line, Console.Out);
	}
}

public static class Host
{
	/// <summary>Empties the scene and loads the level, as at the program's start.</summary>
	public static void Start(string level)
	{
		Engine.Reset();
		Engine.build = Levels.Build;
		Application.LoadLevel(level);
	}

	/// <summary>Runs one command line; what it shows goes to output. "#" starts a comment.</summary>
	public static void Exec(string line, TextWriter output)
	{
		var words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
		if (words.Length == 0) return;
		try
		{
			Run(words, output);
		}
		catch (Exception e)
		{
			output.WriteLine($"error: {e.GetType().Name}: {e.Message}");
		}
	}

	static void Run(string[] words, TextWriter output)
	{
		// Object names may hold spaces ("Main Camera"): a name is all the words its command leaves.
		string Name(int trailing) => string.Join(" ", words.Skip(1).Take(words.Length - 1 - trailing));
		GameObject Named(int trailing) => GameObject.Find(Name(trailing)) ?? throw new ArgumentException($"no object named '{Name(trailing)}'");
		float Number(int index) => float.Parse(words[index], CultureInfo.InvariantCulture);

		switch (words[0])
		{
			case "load": Application.LoadLevel(Name(0)); break;
			case "hold": Engine.Hold(Name(0)); break;
			case "release": Engine.Release(Name(0)); break;
			case "press": Engine.Hold(Name(0)); Engine.Frame(); Engine.Release(Name(0)); break;
			case "axis": Engine.SetAxis(Name(1), Number(words.Length - 1)); break;
			case "click": Named(0).SendMessage("OnMouseUp"); break;
			case "hover": Named(0).SendMessage("OnMouseOver"); break;
			case "leave": Named(0).SendMessage("OnMouseExit"); break;
			case "put": Named(3).transform.position = new Vector3(Number(words.Length - 3), Number(words.Length - 2), Number(words.Length - 1)); break;
			case "run": for (var i = 0; i < int.Parse(words[1]); i++) Engine.Frame(); break;
			case "show": Show(Named(0), output); break;
			case "gui": foreach (var draw in Engine.draws) output.WriteLine(draw); break;
			case "tagged":
				var tagged = GameObject.FindGameObjectsWithTag(Name(0));
				output.WriteLine(tagged.Length);
				foreach (var go in tagged) output.WriteLine($"{go.name} {go.transform.position}");
				break;
			default: throw new ArgumentException($"unknown command '{words[0]}'");
		}
	}

	/// <summary>Each component a line: its fields and properties, public or not, as name=value.</summary>
	static void Show(GameObject go, TextWriter output)
	{
		const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
		output.WriteLine(go.name);
		foreach (var component in go.GetComponentsInChildren(typeof(Component)).Where(c => c.gameObject == go))
		{
			var values = new System.Collections.Generic.List<string>();
			for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
			{
				values.AddRange(type.GetFields(all).Where(f => !f.Name.Contains('<')).Select(f => $"{f.Name}={Format(f.GetValue(component))}"));
				values.AddRange(type.GetProperties(all).Where(p => p.GetIndexParameters().Length == 0).Select(p => $"{p.Name}={Format(p.GetValue(component))}"));
			}
			output.WriteLine($"  {component.GetType().Name}: {string.Join(" ", values)}");
		}
	}

	static string Format(object value) => value switch
	{
		null => "null",
		Material m => $"Material({Format(m.mainTexture)})",
		Object o => o.name ?? o.GetType().Name,
		string s => "\"" + s.Replace("\n", "\\n") + "\"",
		IDictionary d => "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => $"{k}: {Format(d[k])}")) + "}",
		IEnumerable e => "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]",
		IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
		_ => value.ToString(),
	};
}
