// The host's part of the engine stand-in: builds the two levels, "menu" and "game", with every
// object that the scripts find, by the names they use, and the scripts' inspector fields set.
// Prefabs are inactive objects. Mass and drag keep speeds at a few units a second.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds every object of a level under the names the scripts look up, and sets the scripts'
/// inspector fields by hand.
/// </summary>
static class Levels
{
	/// <summary>
	/// An unknown name throws before anything is built. The engine's Load calls this right before
	/// sending Awake, so the blank textures below are in place by the time the scripts wake.
	/// </summary>
	public static void Build(string level)
	{
		if (level == "menu") BuildMenu();
		else if (level == "game") BuildGame();
		else throw new ArgumentException($"no level named '{level}'");
		// A texture field left empty in the inspector gets a blank one named after the field.
		foreach (var script in Engine.scene.Where(g => g.transform.parent == null).SelectMany(g => g.GetComponentsInChildren(typeof(MonoBehaviour))))
			foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.FieldType == typeof(Texture2D) && f.GetValue(script) == null))
				field.SetValue(script, new Texture2D(1, 1) { name = field.Name });
	}

	/// <summary>
	/// With no arguments the object stands at the origin with no parent.
	/// </summary>
	static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
	{
		var go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		go.transform.parent = parent?.transform;
		return go;
	}

	/// <summary>
	/// Inactive objects fail Engine's activeInHierarchy test, so they get no messages and their
	/// body is not stepped until a script activates a copy.
	/// </summary>
	static GameObject Prefab(string name, string tag, float mass, float drag)
	{
		var go = Make(name);
		go.tag = tag;
		go.active = false;
		Body(go, mass, drag);
		return go;
	}

	/// <summary>
	/// Each step the engine scales velocity by 1 - drag × 0.02, clamped to 0..1. For example, drag
	/// 10 keeps 0.8 of the speed each frame and drag 5 keeps 0.9. Mass divides only the added
	/// force, not gravity.
	/// </summary>
	static void Body(GameObject go, float mass, float drag)
	{
		var body = go.AddComponent<Rigidbody>();
		body.mass = mass;
		body.drag = drag;
	}

	static GameObject Sound(string name)
	{
		var go = Make(name);
		go.AddComponent<AudioSource>();
		return go;
	}

	static void Emitter(string name, GameObject parent = null) => Make(name, parent: parent).AddComponent<ParticleEmitter>();

	/// <summary>
	/// Returns the transform because the FatGuyScript fields it fills are Transforms.
	/// </summary>
	static Transform Drop(string name)
	{
		var drop = Prefab(name, "Untagged", 1, 1);
		drop.AddComponent<Debris>();
		return drop.transform;
	}

	/// <summary>
	/// The renderer's enabled flag is set from the argument.
	/// </summary>
	static void Mesh(string name, bool enabled) => Make(name).AddComponent<MeshRenderer>().enabled = enabled;

	static void BuildMenu()
	{
		var camera = Make("Main Camera", 0, 1, 0);
		camera.AddComponent<Menu>();
		camera.AddComponent<FadeInOut>();
		// The sounds array keeps this order: "click" first, then "hover". Each entry is a root
		// object with its own AudioSource.
		camera.AddComponent<MenuSoundPlayer>().sounds = new[] { Sound("click"), Sound("hover") };
		camera.AddComponent<AudioListener>();
		// One panel marker a heading round the camera.
		var panels = new[] { "mainmenu", "tut1", "tut2", "tut3", "tut4", "tut5", "highscores", "credits" };
		// The headings are 35 + 40 × i. For example, "mainmenu" gets 35° and "credits" (i = 7)
		// gets 315°.
		for (var i = 0; i < panels.Length; i++) Make(panels[i]).transform.rotation = Quaternion.Euler(0, 35 + 40 * i, 0);
		// The IDs run 1 to 10 with no button for 5.
		foreach (var id in new[] { 1, 2, 3, 4, 6, 7, 8, 9, 10 }) Make("Button" + id).AddComponent<MenuButtons>().ButtonID = id;
		// HighscoresTxtScript matches these names against its column list. Title, Name, Score and
		// Combo map to fields 2, 1, 3 and 4 of a row.
		foreach (var column in new[] { "Title", "Name", "Score", "Combo" })
		{
			var text = Make("HStext_" + column);
			text.AddComponent<GUIText>();
			text.AddComponent<HighscoresTxtScript>();
		}
		Make("finalRomanFlag").AddComponent<MeshRenderer>();
		Make("CarryOver").AddComponent<CarryOverScript>();
	}

	static void BuildGame()
	{
		// With drag 10, a soldier keeps 0.8 of its speed each frame.
		var soldier = Prefab("roman", "Enemy", 1, 10);
		soldier.AddComponent<EnemyController>();
		soldier.AddComponent<SkinnedMeshRenderer>();
		soldier.AddComponent<Animation>();
		Emitter("star_stunned", soldier);
		var mouse = Prefab("mouse", "Mouse", 1, 5);
		mouse.AddComponent<Mouse>();
		var steak = Prefab("steak", "Steak", 1, 2);
		steak.AddComponent<Steak>();

		// FatGuy is active from the start. With mass 20 and drag 3 it keeps 0.94 of its speed each
		// frame.
		var fatGuy = Make("FatGuy");
		Body(fatGuy, 20, 3);
		var fat = fatGuy.AddComponent<FatGuyScript>();
		fat.helmetPrefab = Drop("helmet");
		fat.helmetPrefab_Armor = Drop("helmet_armor");
		fat.helmetPrefab_Speed = Drop("helmet_speed");
		fat.shieldPrefab = Drop("shield");
		fat.shieldPrefab_Armor = Drop("shield_armor");
		fat.shieldPrefab_Speed = Drop("shield_speed");
		fat.swordPrefab = Drop("sword");
		fat.swordPrefab_Armor = Drop("sword_armor");
		fat.sandalsPrefab = Drop("sandals");
		Make("fatman4", parent: fatGuy).AddComponent<Animation>();

		var player = Make("Player", 0, 0, -4);
		Body(player, 1, 5);
		player.AddComponent<Game>();
		player.AddComponent<PlayerController>();
		player.AddComponent<SteakThrowing>().steakpref = steak.transform;
		// Each name becomes a root object with an AudioSource, and the array keeps the order
		// listed.
		player.AddComponent<SoundPlayer>().sounds = new[] { "punch1", "punch2", "punch3", "baseball", "fanfare", "swordhit", "throw",
			"scream1", "scream2", "scream3", "scream4", "femalescream", "newrank", "splatsound" }.Select(Sound).ToArray();
		var spawner = player.AddComponent<EnemySpawner>();
		spawner.enemyprefab = soldier.transform;
		spawner.mouseprefab = mouse.transform;
		Make("small_guy2", parent: player).AddComponent<Animation>();

		var camera = Make("Main Camera");
		camera.AddComponent<CameraController>().target = player.transform;
		camera.AddComponent<AudioListener>();
		Make("chain").AddComponent<Animation>();
		Make("comboBox").AddComponent<GUITexture>();
		Sound("soundtrack");
		Mesh("Aimdecal", false);
		foreach (var name in new[] { "Blood_particle", "tears", "dust_fatguy", "smack_particle", "stars", "boingtext", "splat", "dust_smallguy" }) Emitter(name);
		var confetti = Make("confetti");
		Emitter("confetti_left", confetti);
		Emitter("confetti_right", confetti);
		// The gates stand on a ring of radius 18 round the fat man.
		for (var i = 0; i < 5; i++) Make("SpawnPoint" + i, 18 * (float)Math.Sin(i * 0.4 * Math.PI), 0, 18 * (float)Math.Cos(i * 0.4 * Math.PI)).AddComponent<SpawnPoint>().id = i;
		// The three crowd objects stand at x = -10, 0 and 10, at height 2 and z = 25.
		for (var i = 0; i < 3; i++)
		{
			var fan = Make("crowd" + i, -10 + 10 * i, 2, 25);
			fan.AddComponent<Animation>();
			fan.AddComponent<Crowd>();
		}

		Make("PlayButton", 0, 10, 10).AddComponent<ButtonPress>().isPlayButton = true;
		Make("HighScoresButton", 0, 8, 10).AddComponent<ButtonPress>().isHighScoreButton = true;
		// Back starts out of view, 200 above where the high-score button lowers it to.
		Make("BackButton", 0, 206, 10).AddComponent<ButtonPress>().isBackButton = true;
		Mesh("MenuStart", true);
		Mesh("MenuHS", true);
		Mesh("MenuBack", false);
		// The text starts hidden, and Game.Update enables it in the high-score state. Its name is
		// not in the script's column list, so it shows whole rows.
		var table = Make("HighscoresTxt");
		table.AddComponent<GUIText>().enabled = false;
		table.AddComponent<HighscoresTxtScript>();
	}
}
