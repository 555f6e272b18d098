using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays through the start, with nothing saved and the ad service not started.
public abstract class GameTest {
	StringWriter output = new StringWriter();

	protected GameTest() {
		PlayerPrefs.DeleteAll();
		Advertisement.isInitialized = false;
		Config.setPlayGame();
		System.Console.SetOut(output);
	}

	// Starts the game anew, as a restart does, keeping what is saved.
	protected string start(string platform = "Android") {
		foreach (GameObject g in GameObject.scene.ToArray()) {
			UnityEngine.Object.Destroy(g);
		}
		Game.start(platform);
		return take();
	}

	protected string run(params string[] lines) {
		foreach (string line in lines) {
			Game.run(line);
		}
		return take();
	}

	protected string take() {
		string text = output.ToString();
		output.GetStringBuilder().Clear();
		return text;
	}
}
