// The engine's part for the menu scene, on the UnityEngine stand-in: builds the scene, then runs a frame for each typed command.
using System;
using System.Linq;
using UnityEngine;

public static class MenuHost {

	// As the scene file would: the Ads prefab (an asset, not in the scene), the menu with its audio, the loader,
	// and a blank placeholder, named after its field, for each texture, style and clip.
	public static Main_Menu Build() {
		var ads = new GameObject("Ads");
		ads.AddComponent<BaiduAdsScript>();
		var menuObject = new GameObject("Menu");
		menuObject.AddComponent<AudioSource>();
		var menu = menuObject.AddComponent<Main_Menu>();
		menu.ads = ads;
		menu.loder = new GameObject("Loader");
		Engine.scene.Add(menuObject);
		Engine.scene.Add(menu.loder);
		foreach (var f in typeof(Main_Menu).GetFields())
			f.SetValue(menu, f.FieldType.Name switch {
				"Texture" => new Texture { name = f.Name, width = 512, height = 512 },
				"GUIStyle" => new GUIStyle { name = f.Name },
				"AudioClip" => new AudioClip { name = f.Name },
				_ => f.GetValue(menu)
			});
		return menu;
	}

	public static void Main(string[] args) {
		Application.platform = RuntimePlatform.Android;
		if (args.Length == 2) {
			Screen.width = int.Parse(args[0]);
			Screen.height = int.Parse(args[1]);
		}
		var audio = Build().audio;
		Show(audio);
		for (string line; !Engine.quit && (line = Console.ReadLine()) != null; ) {
			var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			switch (w.FirstOrDefault()) {
				case "click": Engine.click = new Vector2(float.Parse(w[1]), float.Parse(w[2])); break;
				case "back": Engine.key = KeyCode.Escape; break;
				case "scroll": Engine.wheel = float.Parse(w[1]); break;
				case "wait": Engine.time += float.Parse(w[1]); break;
				case "send": GameObject.Find("Ads(Clone)").BroadcastMessage(w[1]); break;
				default: Console.WriteLine("commands: click X Y, back, scroll PIXELS, wait SECONDS, send METHOD"); continue;
			}
			Show(audio);
		}
	}

	static void Show(AudioSource audio) {
		Engine.Frame();
		Console.WriteLine("painted: " + string.Join(", ", Engine.painted));
		var music = audio.isPlaying ? audio.clip.name + (audio.loop ? " (loop)" : "") : "off";
		Console.WriteLine($"music: {music} | clicks: {audio.played.Count} | level: {Engine.level ?? "-"} | mode: {Global.CURRENT_MODE ?? "-"}");
		audio.played.Clear();
	}
}
