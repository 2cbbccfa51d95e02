// The start: plays the engine's part for the game's scripts. It presses the main menu's button for
// LEVEL, builds the gameplay scene once the menu has loaded it, runs one frame, then runs the
// commands on standard input, one a line (see README.md). What the stand-ins record while a
// command runs is printed under it.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using ControlFreak2;
using UnityEngine;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
GamePlayScene.StartLevel(args.Length > 0 ? int.Parse(args[0]) : 1);
for (string line; (line = Console.ReadLine()) != null;)
{
	string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	try
	{
		if (w.Length > 0)
			Run(w);
	}
	catch (Exception e)
	{
		Console.WriteLine("error: " + e.Message);
	}
}

static void Run(string[] w)
{
	switch (w[0])
	{
		case "frames":
			for (int i = int.Parse(w[1]); i > 0; i--)
				Host.Frame();
			break;
		case "key":
			CF2Input.Press(Enum.Parse<KeyCode>(w[1]));
			Host.Frame();
			break;
		case "call":
			Call(Find(w[1]), w[2], w[3..]);
			break;
		case "touch":
		case "leave":
			Host.Contact(Find(w[1]), Find(w[2]), w[0] == "touch");
			break;
		case "move":
			Find(w[1]).transform.position = new Vector3(float.Parse(w[2]), float.Parse(w[3]), float.Parse(w[4]));
			break;
		case "anim":
			Find(w[1]).GetComponent<Animator>().Play(w[2]);
			break;
		case "set":
			Animator animator = Find(w[1]).GetComponent<Animator>();
			if (bool.TryParse(w[3], out bool on))
				animator.SetBool(w[2], on);
			else
				animator.SetFloat(w[2], float.Parse(w[3]));
			break;
		case "show":
			Show(Find(w[1]));
			break;
		default:
			Console.WriteLine("unknown command: " + w[0]);
			break;
	}
}

static GameObject Find(string name) => GamePlayScene.Get(name) ?? throw new ArgumentException("no object named " + name);

/// <summary>A UI click or an animation event: the public method of one of the object's scripts.</summary>
static void Call(GameObject target, string method, string[] args)
{
	foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
	{
		MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
		if (m != null && m.GetParameters().Length == args.Length)
		{
			m.Invoke(script, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType)).ToArray(), null);
			return;
		}
	}
	Console.WriteLine($"no public method {method} with {args.Length} arguments on {target.name}");
}

/// <summary>Whether the object is active, then the public fields of its components, one name=value a line.</summary>
static void Show(GameObject target)
{
	Console.WriteLine("active=" + target.activeInHierarchy);
	foreach (Component c in target.GetComponents<Component>())
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly))
		{
			object value = f.GetValue(f.IsStatic ? null : c);
			Console.WriteLine($"{c.GetType().Name}.{f.Name}={(value is IEnumerable list && value is not string ? string.Join(", ", list.Cast<object>()) : value)}");
		}
}
