using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's scenes, built from code when the engine loads one by name: "MainMenu", the garage
/// "Menu", and any other name is a race scene. Each script's public fields of engine and UI types
/// get an object named after the field, as the editor would wire them.
/// </summary>
public static class Scenes
{
	// Layers and dialogs that start hidden, as in a scene.
	static readonly string[] hidden = { "exitLayer", "SettingsLayer", "settingsPanel", "outOfCashLayer", "StoreLayer",
		"truckQuestion", "loadingScreen", "loading", "pauseLayer", "TrackBG" };

	// MenuScript's field headers that name the panel holding the fields below them.
	static readonly Dictionary<string, string> panels = new Dictionary<string, string> {
		["Car Panel"] = "carSelection", ["Track Panel"] = "trackSelection", ["Settings Panel"] = "settingsPanel" };

	public static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();

	/// <summary>The panel each object sits in: it shows only while that panel does.</summary>
	public static readonly Dictionary<GameObject, string> panelOf = new Dictionary<GameObject, string>();

	public static void Build(string sceneName)
	{
		scripts.Clear();
		panelOf.Clear();
		var root = new GameObject(sceneName);
		if (sceneName == "MainMenu")
		{
			Wire(root.AddComponent<MainMenuScript>(), null);
		}
		else if (sceneName == "Menu")
		{
			var menu = root.AddComponent<MenuScript>();
			Wire(menu, null);
			Wire(root.AddComponent<Menu_RaceTypeSelection>(), "trackSelection");
			var sounds = root.AddComponent<SoundManager>();
			scripts.Add(sounds);
			sounds.sounds = new[] { new GameObject("Button").AddComponent<AudioSource>() };
			menu.shouldRotateCar = true;
			menu.menuCars = new List<MenuScript.MenuCar> {
				Truck("Rhino", "Rhino", 0, 60, 55, 70, 50),
				Truck("BloodHound", "Hound", 8000, 75, 70, 60, 65),
				Truck("BullDog", "BullDog", 15000, 85, 80, 65, 75) };
			menu.menuCars[0].unlocked = true;
			menu.raceTracks = new List<MenuScript.RaceTracks> {
				Track("Tutorial", 0), Track("Highway", 6000), Track("Neighborhood", 10000) };
			menu.raceTracks[0].unlocked = true;
		}
		else
		{
			var race = root.AddComponent<GamePlayController>();
			Wire(race, null);
			race.currentCar.tag = "Truck";
			race.currentCar.transform.position = new Vector3(0, 1, 0);
		}
	}

	static void Wire(MonoBehaviour script, string panel)
	{
		scripts.Add(script);
		foreach (var field in script.GetType().GetFields())
		{
			var header = field.GetCustomAttribute<HeaderAttribute>();
			if (header != null)
				panel = panels.GetValueOrDefault(header.header);
			if (field.FieldType != typeof(GameObject) && !field.FieldType.IsSubclassOf(typeof(Component)))
				continue;
			var obj = new GameObject(field.Name);
			field.SetValue(script, field.FieldType == typeof(GameObject) ? obj : obj.AddComponent(field.FieldType));
			obj.SetActive(!hidden.Contains(field.Name));
			if (panel != null)
				panelOf[obj] = panel;
		}
	}

	static MenuScript.MenuCar Truck(string name, string resourceName, int price, float topSpeed, float acceleration, float handling, float braking)
	{
		return new MenuScript.MenuCar { name = name, resourceName = resourceName, price = price, topSpeed = topSpeed,
			acceleration = acceleration, handling = handling, braking = braking, car = new GameObject(name) { tag = "Truck" } };
	}

	static MenuScript.RaceTracks Track(string name, int price)
	{
		// Missing art: a blank placeholder image.
		return new MenuScript.RaceTracks { trackName = name, sceneName = name, price = price, trackImage = new Sprite { name = "blank" } };
	}
}
