// The start: does the engine's part. It builds the scenes that the scripts load, loads the title
// and takes typed commands, one a line, until the input ends.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Sets up the engine state and then plays typed commands against it; every member is static and
/// shares the stub's scene list.
/// </summary>
public class Game {
	/// <summary>
	/// Counts of boxes and prefabs to build: ships sets the ship boxes, and weapons sets both the
	/// weapon boxes and the stage's weapon prefabs.
	/// </summary>
	public const int ships = 13;
	public const int weapons = 3;

	public static void Main(string[] args) {
		// With no argument the platform is Android; any other name must be a RuntimePlatform
		// member, or Enum.Parse throws before anything is built.
		start(args.Length > 0 ? args[0] : "Android");
		string line;
		// ReadLine gives null at the end of input, which ends the program.
		while ((line = Console.ReadLine()) != null) {
			run(line);
		}
	}

	public static void start(string platform) {
		Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), platform);
		// A registered builder runs inside LoadLevel after the objects that are not kept are
		// destroyed, so each load rebuilds its scene from scratch.
		SceneManager.scenes["Title"] = buildTitle;
		SceneManager.scenes["Market"] = buildMarket;
		SceneManager.scenes["Stage"] = buildStage;

		// Built before the title loads; its Awake marks it kept, so it outlives every LoadLevel.
		SoundManager sound = make<SoundManager>("SoundManager");
		sound.music = sound.gameObject.AddComponent<AudioSource>();
		sound.effect = sound.gameObject.AddComponent<AudioSource>();
		sound.bgMusics = new[] { new AudioClip { name = "bg0" }, new AudioClip { name = "bg1" } };
		// Every single AudioClip field gets a clip named after the field, so an effect prints as,
		// for example, play coin; bgMusics is an array and is filled by hand above.
		foreach (FieldInfo f in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip))) {
			f.SetValue(sound, new AudioClip { name = f.Name });
		}
		Application.LoadLevel("Title");
	}

	// click OBJECT METHOD [N], toggle OBJECT, touch X Y, release, wait SECONDS
	public static void run(string line) {
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		try {
			// A blank line leaves words empty, so words[0] throws and is reported like any other
			// bad command; a missing argument fails the same way.
			switch (words[0]) {
			case "click":
				click(find(words[1]), words[2], words.Length > 3 ? words[3] : null);
				break;
			case "toggle":
				Toggle toggle = find(words[1]).GetComponent<Toggle>();
				toggle.isOn = !toggle.isOn;
				break;
			case "touch":
				Input.mousePosition = new Vector3(number(words[1]), number(words[2]), 0);
				Input.touchCount = 1;
				Input.mouseDown = true;
				break;
			case "release":
				Input.touchCount = 0;
				Input.mouseUp = true;
				break;
			case "wait":
				Time.advance(number(words[1]));
				break;
			default:
				throw new ArgumentException("no such command");
			}
		} catch (Exception e) {
			// Methods called by reflection wrap their exception in a TargetInvocationException, so
			// the inner message is the one that tells what failed.
			Console.WriteLine("can't do '" + line + "': " + (e.InnerException ?? e).Message);
		}
		// Runs after failures too, so every line is followed by the scene listing.
		show();
	}

	static float number(string word) {
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static GameObject find(string name) {
		// Only active objects match, and the first in scene order wins when names repeat.
		GameObject found = GameObject.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		if (found == null) throw new ArgumentException("no active object " + name);
		return found;
	}

	// As a UI button's On Click does.
	static void click(GameObject target, string method, string argument) {
		// The first component with a public method of that name is called. An argument is
		// converted to that method's first parameter type, so click Market ClickCharacterBox 2
		// passes the int 2.
		foreach (Component c in target.GetComponents<Component>()) {
			MethodInfo m = c.GetType().GetMethod(method);
			if (m == null) continue;
			m.Invoke(c, argument == null ? null : new[] { Convert.ChangeType(argument, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) });
			return;
		}
		throw new ArgumentException("no method " + method + " on " + target.name);
	}

	static void show() {
		Console.WriteLine("[" + Application.loadedLevelName + "]");
		// Identical lines are merged with a count, so six clones print once as name x6.
		foreach (var same in GameObject.scene.Where(g => g.activeInHierarchy).Select(describe).GroupBy(s => s)) {
			Console.WriteLine(same.Count() > 1 ? same.Key + " x" + same.Count() : same.Key);
		}
	}

	static string describe(GameObject g) {
		Text text = g.GetComponent<Text>();
		Toggle toggle = g.GetComponent<Toggle>();
		SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
		// Text takes precedence over Toggle, and Toggle over the sprite's name; an object with
		// none of them shows only its name.
		string shown = text != null ? ": " + text.text : toggle != null ? (toggle.isOn ? ": on" : ": off") : sprite != null ? ": " + sprite.sprite.name : "";
		// Only the object holding a Player gets its position.
		return "  " + g.name + shown + (g.GetComponent<Player>() != null ? " at " + g.transform.position : "");
	}

	static GameObject child(string name, GameObject parent, bool active = true) {
		GameObject g = new GameObject(name);
		// When active is false, any behaviour that make adds later gets no Awake until the object
		// and all its parents become active.
		g.transform.parent = parent == null ? null : parent.transform;
		g.SetActive(active);
		return g;
	}

	static T make<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() {
		return child(name, parent, active).AddComponent<T>();
	}

	static void buildTitle() {
		TitleCanvasHandler title = make<TitleCanvasHandler>("Title");
		title.toggleSound = make<Toggle>("toggleSound");
		title.toggleMusic = make<Toggle>("toggleMusic");
		// The new value isOn is dropped, because the handler's methods are called with no
		// argument.
		title.toggleSound.onValueChanged = isOn => title.ClickToggleSound();
		title.toggleMusic.onValueChanged = isOn => title.ClickToggleMusic();
	}

	static void buildMarket() {
		MarketCanvasHandler market = make<MarketCanvasHandler>("Market");
		market.txtCoinTotal = make<Text>("coins");
		market.characterTab = child("ships", null);
		market.weaponTab = child("weapons", null);
		// Ship i costs i*100 and weapon i costs i*200, so ship3 costs 300 and weapon2 costs 400.
		market.characterBoxs = Enumerable.Range(0, ships).Select(i => box<CharacterBox>("ship" + i, market.characterTab, i * 100)).ToArray();
		market.weaponBoxs = Enumerable.Range(0, weapons).Select(i => box<WeaponBox>("weapon" + i, market.weaponTab, i * 200)).ToArray();
		// The box and its panel start inactive. They are therefore not listed, and MessageBox's
		// Awake waits until the box is activated.
		market.msgBox = make<MessageBox>("MessageBox", null, false);
		market.msgBox.panel = child("panel", market.msgBox.gameObject, false);
		market.msgBox.txtMessage = make<Text>("message", market.msgBox.panel);
		market.msgBox.txtButton = make<Text>("button", market.msgBox.panel);
	}

	/// <summary>
	/// WeaponBox derives from CharacterBox, so one builder serves both; the Text it adds is where
	/// setStatus writes the label.
	/// </summary>
	static T box<T>(string name, GameObject tab, int price) where T : CharacterBox, new() {
		T box = make<T>(name, tab);
		box.price = price;
		box.gameObject.AddComponent<Text>();
		return box;
	}

	static void buildStage() {
		// The camera's z is added to the input z by ScreenToWorldPoint, so screen points land at z
		// -10.
		make<Camera>("Camera").transform.position = new Vector3(0, 0, -10);
		// Starting power; in the tests a moon cut takes it from 100 to 50.
		make<PowerManager>("PowerManager").power = 100;

		Player player = make<Player>("Player");
		GameObject ship = player.gameObject;
		player.speed = 5;
		ship.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "ship" };
		ship.AddComponent<Animator>();
		// Six spawn points at x 0.5 relative to the ship, with y running from -0.5 to 0.5 in steps
		// of 0.2.
		player.spaws = Enumerable.Range(0, 6).Select(i => {
			Transform spawn = child("spawn", ship).transform;
			spawn.localPosition = new Vector3(0.5f, i * 0.2f - 0.5f, 0);
			return spawn;
		}).ToArray();
		// All five effects are built inactive.
		player.flyingEffects = Enumerable.Range(0, 5).Select(i => child("flyingEffect" + i, ship, false)).ToArray();
		player.powerUpEffect = child("powerUpEffect", ship, false);
		player.powerUpEffect.AddComponent<Renderer>();
		player.powerUpEffect.AddComponent<ParticleSystem>();
		// Objects made with inScene false are never found or listed; only their clones appear.
		player.weaponMoonCut = new GameObject("moonCut", false);
		player.weaponMultiAttack = new GameObject("multiAttack", false);
		player.weaponPrefabs = Enumerable.Range(0, weapons).Select(i => weapon(i)).ToArray();
	}

	// Weapon i fires bullet i, with powers i+1, 2(i+1) and 3(i+1) for its three levels.
	static PlayerWeapon weapon(int i) {
		PlayerWeapon weapon = new GameObject("weapon" + i, false).AddComponent<PlayerWeapon>();
		weapon.bullet = new GameObject("bullet" + i, false);
		weapon.fireRate = 0.5f;
		weapon.powers = new[] { i + 1, 2 * (i + 1), 3 * (i + 1) };
		return weapon;
	}
}
