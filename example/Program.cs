using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: loads the scenes that Scenes builds, runs frames of a fixed length and
/// hands on a player's taps and presses, then shows what the screen holds.
/// </summary>
public static class Host {

	public const float FrameLength = 0.02f;

	public const string Help = @"Commands, one a line:
  tap X Y           a touch at screen pixel X Y (800 x 480, origin bottom left) for one frame, then 9 more frames
                    world x = (X - 400) / 80, world y = (Y - 240) / 80; the board spans X 136..664, Y 24..376;
                    seats PS1..PS4 at X 56, PS5..PS8 at X 744, with Y 336, 256, 176, 96
  press NAME [ARG]  press a button or flip a toggle of the current scene (listed under 'button' and 'toggle')
  wait SECONDS      let that much game time pass
  help              this text";

	/// <summary>A fresh start of the game at the given scene.</summary>
	public static void Start (string scene) {
		Engine.Reset ();
		Engine.buildScene = Scenes.Build;
		Application.LoadLevel (scene);
		Step ();
	}

	// A scene loaded at the end of a frame starts in the next one, before the player sees it.
	static void Step () {
		if (Engine.Frame (FrameLength))
			Engine.Frame (FrameLength);
	}

	public static void Wait (float seconds) {
		for (int i = (int)Math.Round (seconds / FrameLength); i > 0 && !Application.isQuit; i--)
			Step ();
	}

	public static void Tap (float x, float y) {
		Touch touch = new Touch ();
		touch.position = new Vector2 (x, y);
		Input.touches = new Touch[] { touch };
		Step ();
		Input.touches = new Touch[0];
		Wait (9 * FrameLength);
	}

	/// <summary>
	/// Presses an active button, or flips an active toggle and runs its handler, in one frame.
	/// </summary>
	public static bool Press (string name, string arg = null) {
		foreach (GameObject go in Engine.Objects ()) {
			if (go.name != name || !go.activeInHierarchy)
				continue;
			Button button = go.GetComponent<Button> ();
			Toggle toggle = go.GetComponent<Toggle> ();
			if (button != null) {
				button.onClick.Invoke (arg);
				Step ();
				return true;
			}
			if (toggle != null) {
				toggle.isOn = !toggle.isOn;
				toggle.onValueChanged.Invoke (arg);
				Step ();
				return true;
			}
		}
		return false;
	}

	/// <summary>What a player sees and hears, one line a thing; each event since the last look once.</summary>
	public static List<string> Screen () {
		List<string> lines = new List<string> ();
		lines.Add ("scene " + Application.loadedLevelName);
		foreach (GameObject go in Engine.Objects ()) {
			if (!go.activeInHierarchy)
				continue;
			Text text = go.GetComponent<Text> ();
			TextMesh mesh = go.GetComponent<TextMesh> ();
			SpriteRenderer sprite = go.GetComponent<SpriteRenderer> ();
			Toggle toggle = go.GetComponent<Toggle> ();
			if (text != null && text.enabled)
				lines.Add (TextLine (go, text.text, text.color));
			if (mesh != null && go.GetComponent<MeshRenderer> ().enabled)
				lines.Add (TextLine (go, mesh.text, mesh.color));
			if (sprite != null && sprite.sprite != null)
				lines.Add ("sprite " + go.name + ": " + sprite.sprite.name);
			if (go.GetComponent<Button> () != null)
				lines.Add ("button " + go.name);
			if (toggle != null)
				lines.Add ("toggle " + go.name + ": " + (toggle.isOn ? "on" : "off"));
		}
		if (SoundManager.instance != null) {
			AudioSource music = SoundManager.instance.musicSource;
			lines.Add ("music " + (music.clip == null ? "none" : music.clip.name) + (music.mute ? " muted" : "") + ", effects" + (SoundManager.instance.efxSource.mute ? " muted" : " on"));
		}
		foreach (string done in Application.record.Distinct ())
			lines.Add ("event " + done);
		Application.record.Clear ();
		return lines;
	}

	static string TextLine (GameObject go, string text, Color color) {
		return "text " + go.name + ": " + text + (color.Equals (Color.white) ? "" : " (" + color + ")");
	}

	public static void Main () {
		Start (Scenes.First);
		Console.WriteLine (string.Join ("\n", Screen ()));
		string line;
		while (!Application.isQuit && (line = Console.ReadLine ()) != null) {
			string[] words = line.Split (new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			Console.WriteLine ("> " + line);
			if (words [0] == "tap" && words.Length == 3)
				Tap (float.Parse (words [1], CultureInfo.InvariantCulture), float.Parse (words [2], CultureInfo.InvariantCulture));
			else if (words [0] == "press" && words.Length >= 2) {
				if (!Press (words [1], words.Length > 2 ? words [2] : null))
					Console.WriteLine ("no button or toggle '" + words [1] + "' shows here");
			} else if (words [0] == "wait" && words.Length == 2)
				Wait (float.Parse (words [1], CultureInfo.InvariantCulture));
			else {
				Console.WriteLine (Help);
				continue;
			}
			Console.WriteLine (string.Join ("\n", Screen ()));
		}
	}
}
