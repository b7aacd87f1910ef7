using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using GameServerStandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does Unity's part and no more. It starts the game server stand-in on loopback, loads
/// scene 0, runs frames on the simulated clock and turns a player's typed commands into clicks.
/// </summary>
public static class Host
{
	public static GameServer server;
	static readonly Assembly game = typeof(MainMenu).Assembly;

	public static void Main()
	{
		Boot();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			if (!Do(line))
				return;
		}
		Do("quit");
	}

	public static void Boot()
	{
		if (server == null)
		{
			server = GameServer.Start(Environment.GetEnvironmentVariable("GAME_SERVER_DATA"));
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
		}
		SceneManager.sceneNames = Scene.names;
		SceneManager.sceneLoader = Scene.Load;
		Scene.Load(0);
		Engine.Run(0.5f);
	}

	/// <summary>
	/// Runs one command line; false after quit.
	/// </summary>
	public static bool Do(string line)
	{
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;
		string rest = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "call":
				string[] parts = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				Call(parts[0], parts.Skip(1).ToArray());
				break;
			case "type":
				string[] target = rest.Split(' ', 2);
				Type(target[0], target.Length > 1 ? target[1] : "");
				break;
			case "open":
			case "close":
				GameObject window = Named(rest);
				bool open = words[0] == "open";
				if (window == null)
					Console.WriteLine("no object named " + rest);
				else if (!Press(window, "SetActive", new object[] { open }, true))
					window.SetActive(open);
				break;
			case "key":
				if (Enum.TryParse(rest, out KeyCode key))
					Input.PressKey(key);
				else
					Console.WriteLine("no key " + rest);
				break;
			case "click":
				GUI.Click(rest);
				break;
			case "wait":
				Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture));
				return true;
			case "show":
				Show();
				return true;
			case "quit":
				Engine.Quit();
				return false;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				return true;
		}
		Engine.Step();
		return true;
	}

	/// <summary>
	/// "Type.Method" or "name/Type.Method": a click on the button wired to that handler, or the handler itself where the
	/// scene wires no button to it.
	/// </summary>
	static void Call(string handler, string[] args)
	{
		Component component = Target(handler.Substring(0, handler.LastIndexOf('.')));
		if (component == null)
			return;
		string name = handler.Substring(handler.LastIndexOf('.') + 1);
		MethodInfo method = component.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
			.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
		if (method == null)
		{
			Console.WriteLine("no handler " + handler);
			return;
		}
		// A click on a toggle flips it; its change event runs the handler wired to it.
		Toggle toggle = component.GetComponent<Toggle>();
		if (toggle != null && args.Length == 0)
		{
			toggle.isOn = !toggle.isOn;
			return;
		}
		try
		{
			object[] values = new object[args.Length];
			for (int i = 0; i < args.Length; i++)
			{
				values[i] = Argument(args[i], method.GetParameters()[i].ParameterType, component.transform);
				if (values[i] == null)
					return;
			}
			if (!Press(component, name, values, false))
				method.Invoke(component, values);
		}
		catch (TargetInvocationException e)
		{
			Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
		}
		catch (Exception e)
		{
			Console.WriteLine("bad argument for " + handler + ": " + e.Message);
		}
	}

	/// <summary>
	/// A click on a button the scene wires to that handler with these arguments (and to nothing else, for a menu
	/// button alone), where a player's finger could reach one: it is shown and no cover lies on it; else refused in one
	/// line. False when no button is wired to it.
	/// </summary>
	static bool Press(UnityEngine.Object target, string method, object[] args, bool alone)
	{
		List<Button> wired = new List<Button>();
		foreach (GameObject go in Engine.AllObjects)
		{
			Button button = go.GetComponent<Button>();
			if (button == null || alone && button.onClick.GetPersistentEventCount() != 1)
				continue;
			for (int i = 0; i < button.onClick.GetPersistentEventCount(); i++)
			{
				if (button.onClick.GetPersistentTarget(i) == target && button.onClick.GetPersistentMethodName(i) == method && button.onClick.GetPersistentArguments(i).SequenceEqual(args))
					wired.Add(button);
			}
		}
		if (wired.Count == 0)
			return false;
		Button free = wired.FirstOrDefault(b => Refusal(b) == null);
		if (free == null)
			Console.WriteLine(Refusal(wired[0]));
		else
			free.onClick.Invoke();
		return true;
	}

	static string Refusal(Button button)
	{
		if (!button.gameObject.activeInHierarchy)
			return "refused: " + Path(button.transform) + " is not shown";
		foreach ((GameObject cover, Transform under) in Scene.covers)
		{
			for (Transform t = button.transform; t != null; t = t.parent)
			{
				if (t == under && cover.activeInHierarchy)
					return "refused: " + Path(button.transform) + " is covered by " + cover.name;
			}
		}
		return null;
	}

	/// <summary>
	/// A number or word, a button's own object ("talent/slot" under the screen), a pointer button, or a product: a
	/// purchase of that id through the store, null when the store does not hand it over.
	/// </summary>
	static object Argument(string arg, System.Type type, Transform screen)
	{
		if (type == typeof(Product))
		{
			Product product = Store.Purchase(arg, out PurchaseFailureReason failure);
			if (product == null)
				Console.WriteLine("store: " + failure);
			return product;
		}
		if (type == typeof(GameObject))
			return screen.GetComponentsInChildren<Transform>().First(t => (Path(t) + "/").EndsWith("/" + arg + "/")).gameObject;
		if (type == typeof(PointerEventData))
			return new PointerEventData { button = Enum.Parse<PointerEventData.InputButton>(arg) };
		return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Typing into an InputField, choosing a Dropdown entry by its number or text, or dragging a Scrollbar to a value.
	/// </summary>
	static void Type(string field, string text)
	{
		Component component = Target(field.Substring(0, field.LastIndexOf('.')));
		if (component == null)
			return;
		FieldInfo info = component.GetType().GetField(field.Substring(field.LastIndexOf('.') + 1));
		if (info == null)
		{
			Console.WriteLine("no field " + field);
			return;
		}
		object value = info.GetValue(component);
		if (value is InputField input)
			input.text = text;
		else if (value is Dropdown dropdown)
			dropdown.value = int.TryParse(text, out int index) ? index : dropdown.options.FindIndex(o => o.text == text);
		else if (value is Scrollbar scrollbar)
			scrollbar.value = float.Parse(text, CultureInfo.InvariantCulture);
	}

	static Component Target(string spec)
	{
		string objectName = spec.Contains('/') ? spec.Substring(0, spec.IndexOf('/')) : null;
		string typeName = spec.Substring(spec.IndexOf('/') + 1);
		System.Type type = game.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes()).FirstOrDefault(t => t.Name == typeName || t.FullName == typeName);
		if (type == null)
		{
			Console.WriteLine("no script " + typeName);
			return null;
		}
		foreach (GameObject go in Engine.AllObjects)
		{
			if (!go.activeInHierarchy || (objectName != null && go.name != objectName))
				continue;
			Component c = go.GetComponent(type);
			if (c != null)
				return c;
		}
		Console.WriteLine("no active " + spec);
		return null;
	}

	/// <summary>
	/// The object of that name that a player could reach (a root, or under an active parent), else the first.
	/// </summary>
	public static GameObject Named(string name)
	{
		GameObject found = null;
		foreach (GameObject go in Engine.AllObjects)
		{
			if (go.name != name)
				continue;
			if (go.transform.parent == null || go.transform.parent.gameObject.activeInHierarchy)
				return go;
			if (found == null)
				found = go;
		}
		return found;
	}

	/// <summary>
	/// Each active Text and InputField with its object's path, the labels OnGUI drew, the music that plays, then the
	/// active windows: the scene's top objects that hold a game script or that a script switched on.
	/// </summary>
	static void Show()
	{
		List<string> windows = new List<string>();
		foreach (GameObject go in Engine.AllObjects)
		{
			if (!go.activeInHierarchy)
				continue;
			string text = go.GetComponent<Text>()?.text ?? go.GetComponent<InputField>()?.text;
			if (!string.IsNullOrEmpty(text))
				Console.WriteLine(Path(go.transform) + ": " + text);
			if (go.transform.parent != null && go.transform.parent.parent == null && go.GetComponent<AudioSource>() == null
				&& (Scene.builtOff.Contains(go) || go.GetComponents<MonoBehaviour>().Any(m => m.GetType().Namespace == null || !m.GetType().Namespace.StartsWith("UnityEngine"))))
				windows.Add(go.name + Markers(go.transform));
		}
		foreach (string label in GUI.labels)
			Console.WriteLine("gui: " + label);
		if (Music.instance != null)
		{
			string track = string.Join(", ", Music.instance.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
			AudioSource background = GameObject.Find("BackgroundMusic").GetComponent<AudioSource>();
			Console.WriteLine("music: " + track + ", volume " + AudioListener.volume + ", background " + background.volume.ToString("0.##", CultureInfo.InvariantCulture));
		}
		Console.WriteLine("windows: " + string.Join(", ", windows));
	}

	/// <summary>
	/// What a window's script has switched on: markers, dialogs and buttons built off (an error, a sold-out sign, the
	/// intro of a map...).
	/// </summary>
	static string Markers(Transform window)
	{
		List<string> on = new List<string>();
		foreach (Transform child in window)
		{
			if (child.gameObject.activeSelf && Scene.builtOff.Contains(child.gameObject))
				on.Add(child.name);
		}
		return on.Count == 0 ? "" : " [" + string.Join(", ", on) + "]";
	}

	static string Path(Transform t)
	{
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}
}
