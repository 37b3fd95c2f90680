using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static world: the tests take turns in it.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>What a player does and sees, through the example's host and scenes.</summary>
static class Play {

	// A slot's id and a world point inside it, as GetPlayerInput draws the board.
	public static readonly (int id, float x, float y)[] Slots = {
		(1, -2.3f, 0.9f), (2, 0f, 0.9f), (3, 2.3f, 0.9f), (4, -2.3f, -1.7f), (5, 0f, -1.7f), (6, 2.3f, -1.7f),
		(12, -1.2f, 1f), (23, 1.2f, 1f), (45, -1.2f, -2f), (56, 1.2f, -2f), (14, -2.5f, -0.5f), (25, 0f, -0.5f),
		(36, 2.5f, -0.5f), (13, -3.2f, 0.7f), (31, 3.2f, 0.7f), (46, -3.2f, -1.7f), (64, 3.2f, -1.7f),
		(15, -1.5f, -0.1f), (24, -0.9f, -0.1f), (26, 0.9f, -0.1f), (35, 1.5f, -0.1f), (42, -1.5f, -0.9f),
		(51, -0.9f, -0.9f), (53, 0.9f, -0.9f), (62, 1.5f, -0.9f), (16, -3.2f, 1.6f), (34, 3.2f, 1.6f),
		(43, -3.2f, -2.6f), (61, 3.2f, -2.6f) };

	/// <summary>
	/// From the login scene through the lobby to the table, past its first second; saved data is
	/// set before the game starts.
	/// </summary>
	public static GameManager Table (Action saved = null) {
		Host.Start (Scenes.First);
		if (saved != null)
			saved ();
		Host.Press ("login");
		Host.Wait (0.1f);
		Host.Press ("quickplay");
		Host.Wait (1.1f);
		return GameManager.instance;
	}

	public static BoardManager Board { get { return GameManager.instance.GetComponent<BoardManager> (); } }

	public static void Bet (int id) {
		var slot = Slots.First (s => s.id == id);
		Host.Tap (400 + slot.x * 80, 240 + slot.y * 80);
	}

	public static GameObject Obj (string name) {
		return Engine.Objects ().First (o => o.name == name);
	}

	public static bool Shows (string name) {
		return Obj (name).activeInHierarchy;
	}

	public static string Text (string name) {
		GameObject go = Obj (name);
		return go.GetComponent<Text> () != null ? go.GetComponent<Text> ().text : go.GetComponent<TextMesh> ().text;
	}

	public static int Coins () {
		return int.Parse (Text ("coins").Replace (",", ""));
	}

	public static bool Until (Func<bool> condition, float seconds = 20) {
		for (float t = 0; t < seconds && !condition (); t += Host.FrameLength)
			Host.Wait (Host.FrameLength);
		return condition ();
	}

	public static bool Open () {
		return Shows ("bowl open");
	}

	/// <summary>Waits for the bowl to open and reads the faces it shows.</summary>
	public static int[] Roll () {
		Assert.True (Until (Open));
		return Faces ("die");
	}

	/// <summary>Exactly the result blocks of the faces the roll lacks show.</summary>
	public static void AbsentFacesShowBlocks (int[] faces) {
		for (int face = 1; face <= 6; face++)
			Assert.Equal (!faces.Contains (face), Shows ("block" + face));
	}

	public static int[] Faces (string row) {
		return new[] { "1", "2", "3" }.Select (i => Obj (row + i).GetComponent<SpriteRenderer> ().sprite.name [4] - '0').ToArray ();
	}

	/// <summary>What a slot returns for a stake, by the rules: 0 when it loses.</summary>
	public static int Pays (int id, int stake, int[] faces) {
		int a = id < 10 ? id : id / 10;
		int matches = faces.Count (f => f == a);
		if (id < 10)
			return matches > 0 ? stake + stake * matches : 0;
		return matches > 0 && faces.Contains (id % 10) ? stake + stake * 2 : 0;
	}
}
