// The player: stands in for the Unity host. It runs the game's [RuntimeInitializeOnLoadMethod] methods as Unity does
// after its first scene (a main camera exists), runs frames, prints the screen as text and reads a person's commands:
//   click NAME [N] | type NAME TEXT | drag NAME [N] TO NAME [N] | key escape | wait SECONDS | screen | quit
// Usage: dotnet run --project stubs/Player -- [--data DIR] [--scene TYPE]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
	private const float SettleSeconds = 5f;
	private const float MaxSettleSeconds = 600f;

	public static void Main(string[] args)
	{
		string scene = null;
		for (var i = 0; i < args.Length - 1; i++)
		{
			if (args[i] == "--data") Host.DataPath = Path.GetFullPath(args[i + 1]);
			if (args[i] == "--scene") scene = args[i + 1];
		}
		Console.Out.Flush();
		new GameObject("Main Camera").AddComponent<Camera>();
		var game = typeof(Assets.Scripts.Main).Assembly;
		if (scene != null)
		{
			var type = game.GetTypes().First(t => t.Name == scene && typeof(MonoBehaviour).IsAssignableFrom(t));
			UnityEngine.Object.Instantiate(Resources.Load<GameObject>(scene)).GetComponent(type);
		}
		// Unity runs each such method once at the load stage its attribute names, some of them
		// before the first scene loads. This player calls every one after the camera and any
		// --scene object exist, whatever stage is named, in the order reflection gives.
		foreach (var method in game.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(m => m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute))))
			method.Invoke(null, null);
		Settle(SettleSeconds);
		Print();
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try { Run(line.Trim()); }
			catch (CommandError e) { Console.WriteLine("! " + e.Message); }
			catch (Exception e) { Console.WriteLine("! " + e.Message); Debug.LogException(e); }
			Print();
		}
	}

	private static void Run(string command)
	{
		var verb = command.Split(' ')[0];
		var rest = command.Length > verb.Length ? command.Substring(verb.Length + 1).Trim() : string.Empty;
		switch (verb)
		{
			case "click":
				var target = Find(rest, go => go.GetComponents<Button>().Any() || go.GetComponents<Toggle>().Any());
				var button = target.GetComponents<Button>().FirstOrDefault();
				var toggle = target.GetComponents<Toggle>().FirstOrDefault();
				// Unity silently ignores a click on a non-interactable control, whereas this
				// player prints a note and invokes nothing.
				if (button != null && !button.interactable || toggle != null && !toggle.interactable) Console.WriteLine("! " + target.name + " is not interactable");
				else if (button != null) button.onClick.Invoke();
				else toggle.isOn = !toggle.isOn;
				break;
			case "type":
				var space = rest.IndexOf(' ');
				Find(space < 0 ? rest : rest.Substring(0, space), go => go.GetComponents<InputField>().Any())
					.GetComponents<InputField>()[0].text = space < 0 ? string.Empty : rest.Substring(space + 1);
				break;
			case "drag":
				var parts = rest.Split(new[] { " TO " }, StringSplitOptions.None);
				var from = Find(parts[0], go => go.GetComponents<IBeginDragHandler>().Any());
				var to = Find(parts[1], go => go.GetComponents<IDropHandler>().Any());
				// Unity's event system sends OnDrag as the pointer moves and sends OnDrop to
				// whatever lies under the pointer on release. Here each handler gets one call with
				// the same PointerEventData, with nothing set on it, and the drop goes to the
				// named target.
				var data = new PointerEventData();
				foreach (var h in from.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(data);
				foreach (var h in from.GetComponents<IDragHandler>()) h.OnDrag(data);
				foreach (var h in to.GetComponents<IPointerEnterHandler>()) h.OnPointerEnter(data);
				foreach (var h in to.GetComponents<IDropHandler>()) h.OnDrop(data);
				foreach (var h in from.GetComponents<IEndDragHandler>()) h.OnEndDrag(data);
				break;
			case "key":
				if (rest != "escape") throw new CommandError("Only `key escape` is known");
				Host.PressKey(KeyCode.Escape);
				break;
			case "wait":
				var end = Host.Time + float.Parse(rest, CultureInfo.InvariantCulture);
				while (Host.Time < end) Host.Frame();
				return;
			case "screen":
				return;
			default:
				throw new CommandError("Unknown command: " + command);
		}
		Settle(SettleSeconds);
	}

	/// <summary>Runs frames until nothing a person can see has changed for a while.</summary>
	private static void Settle(float quiet)
	{
		var start = Host.Time;
		var stableSince = Host.Time;
		var last = Host.ChangeCount;
		do
		{
			Host.Frame();
			if (Host.ChangeCount != last)
			{
				last = Host.ChangeCount;
				stableSince = Host.Time;
			}
		}
		while (Host.Time - stableSince < quiet && Host.Time - start < MaxSettleSeconds);
	}

	/// <summary>Active views, topmost (highest sort order, then newest) first.</summary>
	private static IEnumerable<GameObject> Views()
	{
		return Host.Roots.Select((go, i) => new { go, i })
			.Where(v => v.go.activeSelf)
			.OrderByDescending(v => v.go.GetComponents<Canvas>().Select(c => c.sortingOrder).FirstOrDefault())
			.ThenByDescending(v => v.i)
			.Select(v => v.go).ToList();
	}

	private static GameObject Find(string spec, Func<GameObject, bool> accepts)
	{
		var words = spec.Trim().Split(' ');
		var numbered = words.Length > 1 && int.TryParse(words[words.Length - 1], out _);
		var n = numbered ? int.Parse(words[words.Length - 1]) : 1;
		var name = numbered ? string.Join(" ", words.Take(words.Length - 1)) : spec.Trim();
		var found = Views().SelectMany(v => Descendants(v)).Where(go => go.name == name && accepts(go)).ToList();
		if (found.Count < n) throw new CommandError("No active " + name + (n > 1 ? " number " + n : string.Empty) + " on the screen");
		return found[n - 1];
	}

	private static IEnumerable<GameObject> Descendants(GameObject go)
	{
		if (!go.activeSelf) yield break;
		yield return go;
		foreach (Transform child in go.transform)
			foreach (var d in Descendants(child.gameObject)) yield return d;
	}

	private static void Print()
	{
		var screen = new StringBuilder();
		foreach (var view in Views())
		{
			var lines = Render(view, 0);
			if (lines.Count > 0) screen.AppendLine("== " + view.name).Append(string.Concat(lines));
		}
		Console.Write(screen.ToString() + "> ");
		Console.Out.Flush();
	}

	private static List<string> Render(GameObject go, int depth)
	{
		var indent = new string(' ', depth * 2 + 2);
		var own = new List<string>();
		var button = go.GetComponents<Button>().FirstOrDefault();
		var text = go.GetComponents<Text>().FirstOrDefault();
		var input = go.GetComponents<InputField>().FirstOrDefault();
		var toggle = go.GetComponents<Toggle>().FirstOrDefault();
		var label = button == null && input == null ? null : text ?? go.transform.Cast<Transform>().Where(c => c.gameObject.activeSelf).SelectMany(c => c.gameObject.GetComponents<Text>()).FirstOrDefault();
		if (button != null)
		{
			own.Add(indent + "[" + go.name + "]" + (label != null && label.text != string.Empty ? " " + Flat(label.text, indent) : string.Empty) + (button.interactable ? string.Empty : " (disabled)") + "\n");
		}
		else if (input != null) own.Add(indent + go.name + ": [" + input.text + "]" + (input.interactable ? string.Empty : " (disabled)") + "\n");
		else if (toggle != null) own.Add(indent + go.name + ": " + (toggle.isOn ? "(x)" : "( )") + "\n");
		else if (text != null && text.text != string.Empty) own.Add(indent + go.name + ": " + Flat(text.text, indent) + "\n");
		var children = new List<string>();
		foreach (Transform child in go.transform)
		{
			if (!child.gameObject.activeSelf) continue;
			if (label != null && label.gameObject == child.gameObject) continue;
			children.AddRange(Render(child.gameObject, depth + 1));
		}
		var leaves = go.transform.Cast<Transform>().Where(c => c.gameObject.activeSelf).Select(c => c.gameObject).ToList();
		var texts = leaves.SelectMany(c => c.GetComponents<Text>()).Select(t => t.text).Where(t => t != string.Empty).ToList();
		if (own.Count == 0 && depth > 0 && texts.Count > 1 && leaves.All(c => c.transform.childCount == 0 && !c.GetComponents<Selectable>().Any()))
			return new List<string> { indent + go.name + ": " + Flat(string.Join(" | ", texts), indent) + "\n" };
		if (own.Count == 0 && (children.Count > 0 || go.GetComponents<IDropHandler>().Any()) && depth > 0) own.Add(indent + go.name + "\n");
		own.AddRange(children);
		return own;
	}

	private class CommandError : Exception
	{
		public CommandError(string message) : base(message) { }
	}

	private static string Flat(string text, string indent)
	{
		return text.TrimEnd().Replace("\n", "\n" + indent + "  ");
	}
}
