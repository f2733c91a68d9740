using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads "MainMenu", then plays one action a line from standard input, runs a
/// frame and prints what the screen shows. Actions: `Script.Handler [argument]` clicks a button
/// wired to that handler, `set field value` types into an input field or moves a slider,
/// `key KeyCode` presses a key for a frame, `wait seconds` lets game time pass.
/// </summary>
public static class Host
{
	const float frameSeconds = 0.05f;

	public static void Main()
	{
		Start();
		Show();
		string line;
		while (!EngineHost.quit && (line = Console.ReadLine()) != null)
		{
			if (!Play(line))
				Console.WriteLine("Unknown action, skipped: " + line);
			else
				Show();
		}
	}

	public static void Start()
	{
		EngineHost.buildScene = Scenes.Build;
		if (EngineHost.sceneNames.Count == 0)
			EngineHost.sceneNames.AddRange(new[] { "MainMenu", "Menu" });
		Application.LoadLevel("MainMenu");
		EngineHost.Frame(frameSeconds);
	}

	/// <summary>Plays one action and runs a frame; false when the line is not a known action.</summary>
	public static bool Play(string line)
	{
		var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return false;
		var argument = words.Length > 1 ? words[1] : null;
		if (words[0] == "key" && Enum.TryParse(argument, out KeyCode key))
		{
			EngineHost.keysDown.Add(key);
			EngineHost.Frame(frameSeconds);
		}
		else if (words[0] == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
			for (float passed = 0; passed < seconds; passed += frameSeconds)
				EngineHost.Frame(frameSeconds);
		else if (words[0] == "set" && words.Length == 3 && Set(argument, words[2])) { }
		else if (!Click(words[0], argument))
			return false;
		EngineHost.Frame(frameSeconds);
		return true;
	}

	static bool Set(string field, string value)
	{
		var obj = EngineHost.objects.FirstOrDefault(o => o.name == field);
		if (obj?.GetComponent<InputField>() is InputField input)
			input.text = value;
		else if (obj?.GetComponent<Slider>() is Slider slider && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float number))
			slider.value = number;
		else
			return false;
		return true;
	}

	static bool Click(string handlerName, string argument)
	{
		var parts = handlerName.Split('.');
		var script = Scenes.scripts.FirstOrDefault(s => parts.Length == 2 && s.GetType().Name == parts[0]);
		var handler = script?.GetType().GetMethod(parts[1]);
		if (handler == null || handler.GetParameters().Length != (argument == null ? 0 : 1))
			return false;
		var type = handler.GetParameters().FirstOrDefault()?.ParameterType;
		object value = argument;
		if (type == typeof(Button))
		{
			var button = new GameObject(argument) { tag = argument };
			EngineHost.objects.Remove(button);
			value = button.AddComponent<Button>();
		}
		else if (type == typeof(int))
		{
			if (!int.TryParse(argument, out int number))
				return false;
			value = number;
		}
		handler.Invoke(script, value == null ? null : new[] { value });
		return true;
	}

	/// <summary>Prints the scene's name and each object shown, with what it shows.</summary>
	public static void Show()
	{
		Console.WriteLine("== " + EngineHost.sceneName + " ==");
		foreach (var obj in EngineHost.objects)
		{
			var panel = Scenes.panelOf.GetValueOrDefault(obj);
			if (!obj.activeSelf || obj.GetComponent<MonoBehaviour>() || obj.GetComponent<AudioSource>()
				|| (panel != null && !EngineHost.objects.First(o => o.name == panel).activeSelf))
				continue;
			string shows = "";
			if (obj.GetComponent<Text>() is Text text)
				shows = text.text == "" ? null : text.text;
			else if (obj.GetComponent<Image>() is Image image)
				shows = image.enabled ? "fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + (image.sprite ? ", " + image.sprite.name : "") : null;
			else if (obj.GetComponent<InputField>() is InputField input)
				shows = "[" + input.text + "]";
			else if (obj.GetComponent<Slider>() is Slider slider)
				shows = "value " + slider.value.ToString(CultureInfo.InvariantCulture);
			else if (obj.GetComponent<Button>() is Button button)
				shows = button.interactable ? "button" : "button, not interactable";
			else if (obj.tag == "Truck")
				shows = "at " + obj.transform.position + ", turned " + obj.transform.eulerAngles;
			if (shows != null)
				Console.WriteLine("  " + obj.name + (shows == "" ? "" : ": " + shows));
		}
	}
}
