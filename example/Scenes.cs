/*
 * Builds every scene the game loads, in code: Host.Start hands Build to the engine, which calls it
 * with a scene's name after clearing the objects not kept across loads, then awakes what was
 * built. Fields that a scene file would fill are set directly. Each button or toggle gets a single
 * persistent listener, naming a target method and an optional string argument, which is resolved
 * by reflection when it is pressed. The table and its sound object are built once, taken out of
 * the scene as prefabs and put in the Loader's fields. Object names are what Host prints and what
 * 'press' matches.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene that the game loads, in code, as the engine would load it from a scene file.
/// Art and sounds are blank placeholders with a name.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Host.Main starts the game with this name, and the first case in Build matches it.
	/// </summary>
	public const string First = "loginScene";

	// Board slots: the singles, then the pairs that GetPlayerInput pays.
	public static readonly int[] SlotIds = { 1, 2, 3, 4, 5, 6, 12, 23, 45, 56, 14, 25, 36, 13, 31, 46, 64, 15, 24, 26, 35, 42, 51, 53, 62, 16, 34, 43, 61 };

	/// <summary>
	/// Runs while Engine.building is set, so SetActive on a new object awakes nothing yet; a name
	/// with no case leaves only the objects kept across loads.
	/// </summary>
	public static void Build (string name) {
		switch (name) {
		case First:
			// With no parent given, UIButton hangs the login button under the LoginManager's own
			// object, and a press calls that component's Login.
			UIButton ("login", Make ("Login", null).AddComponent<LoginManager> (), "Login");
			AdsObject ();
			break;
		case "loadingScene":
			Make ("Loading", null).AddComponent<LoadingManager> ();
			break;
		case "lobbyScene":
			LobbyManager lobby = Make ("Lobby", null).AddComponent<LobbyManager> ();
			UIButton ("play", lobby, "PlaySelect");
			UIButton ("quickplay", lobby, "QuickPlay");
			break;
		case "MainScene":
			BuildMenu ();
			SoundObject ();
			AdsObject ();
			break;
		case "11Hilo":
			GameObject cam = Make ("Main Camera", null);
			cam.tag = "MainCamera";
			// Size 3 makes the 480-pixel screen 6 world units high, so 80 pixels a unit: screen X
			// 56 gives world x (56 - 400) / 80 = -4.3, the left seats' x below.
			cam.AddComponent<Camera> ().orthographicSize = 3;
			Loader loader = Make ("Loader", null).AddComponent<Loader> ();
			// Prefab takes each tree out of the roots, so neither is awoken, updated, shown or hit
			// by a raycast until it is instantiated.
			loader.gameManager = Engine.Prefab (TablePrefab ());
			loader.soundManager = Engine.Prefab (SoundObject ());
			break;
		}
	}

	static void BuildMenu () {
		GameFunction gf = Make ("Menu", null).AddComponent<GameFunction> ();
		Transform main = (gf.PanelMainGO = Make ("mainPanel", gf.transform)).transform;
		Transform set = (gf.PanelSettingGO = Make ("settingsPanel", gf.transform)).transform;
		Transform exit = (gf.PanelExitGO = Make ("exitPanel", gf.transform)).transform;
		gf.textHighScore = UIText ("highScore", main);
		gf.textPlayerCoin = UIText ("coins", main);
		gf.btnWatchRewardVideo = UIButton ("video", gf, "PlayUnityRewardVideoAd", main);
		gf.btnRateUs = UIButton ("rate", gf, "RateUs", main);
		// The fixed argument is the scene name; UnityEvent.Invoke converts it to LoadScene's
		// parameter type, and an argument given with 'press' replaces it.
		UIButton ("play", gf, "LoadScene", main, "lobbyScene");
		UIButton ("quickplay", gf, "LoadScene", main, "11Hilo");
		UIButton ("settings", gf, "SwitchPanel", main, "3");
		UIButton ("exit", gf, "SwitchPanel", main, "4");
		// Toggles carry no fixed argument; Host.Press flips isOn before the handler runs, so the
		// handler reads the new state.
		gf.tgAutomatic = UIToggle ("automatic", gf, "SetOpenAutomatic", set);
		gf.tgManual = UIToggle ("manual", gf, "SetOpenManual", set);
		gf.tgChipLevel1 = UIToggle ("chipLevel1", gf, "SetChipLv1", set);
		gf.tgChipLevel2 = UIToggle ("chipLevel2", gf, "SetChipLv2", set);
		gf.tgChipLevel3 = UIToggle ("chipLevel3", gf, "SetChipLv3", set);
		gf.tgBGMusic = UIToggle ("music", gf, "SetBGMusic", set);
		gf.tgEFSound = UIToggle ("sound", gf, "SetEFSound", set);
		gf.txtMNTimer = UIText ("openTimer", set);
		// Both timer buttons call the same method, with -1 and 1, converted at press time to its
		// parameter type.
		UIButton ("timerDown", gf, "SetMNTimer", set, "-1");
		UIButton ("timerUp", gf, "SetMNTimer", set, "1");
		UIButton ("back", gf, "SwitchPanel", set, "1");
		UIButton ("quit", gf, "ExitGame", exit);
		UIButton ("cancel", gf, "SwitchPanel", exit, "1");
		gf.audioBgMusic = Clip ("menuMusic");
	}

	// The table: GameManager, BoardManager, KratipManager and PlayerManager on one object, with
	// everything they reference as its children.
	static GameObject TablePrefab () {
		// All four managers share one GameObject and everything below is its child, so one
		// Instantiate copies the whole table.
		GameObject root = Make ("GameManager", null);
		Transform t = root.transform;
		GameManager gm = root.AddComponent<GameManager> ();
		BoardManager board = root.AddComponent<BoardManager> ();
		KratipManager kratip = root.AddComponent<KratipManager> ();
		PlayerManager seats = root.AddComponent<PlayerManager> ();

		gm.txtPlayerCoin = UIText ("coins", t);
		gm.txtTimer = UIText ("timer", t);
		gm.txtProfit = UIText ("profit", t);
		gm.winString = "Win +";
		gm.loseString = "Lose -";
		gm.drawString = "Draw";
		gm.pnPlayObject = Make ("playPanel", t);
		Transform play = gm.pnPlayObject.transform;
		gm.myChips = new GameManager.MyChip[4];
		for (int i = 0; i < 4; i++) {
			// Chip i+1 passes its number as a string, e.g. chip3 passes 3 to
			// ChangeSelectedChipsByBtn; its label Text is a child of the chip button.
			Button chip = UIButton ("chip" + (i + 1), gm, "ChangeSelectedChipsByBtn", play, (i + 1).ToString ());
			UIText ("chip" + (i + 1) + " label", chip.transform);
			gm.myChips [i] = new GameManager.MyChip (i + 1, chip, Art ("chip"), Art ("chipSelected"), 0, 0, "");
		}
		UIButton ("undo", gm, "ResetPayChip", play);
		UIButton ("repeat", gm, "RepeatPayChips", play);
		UIButton ("clear", gm, "ClearBoard", play);
		gm.btnRiseObject = UIButton ("rise", gm, "Separator", play).gameObject;
		UIButton ("history", gm, "SetShowHideStatic", t);
		UIButton ("lobby", gm, "BackToLobby", t);
		UIButton ("menu", gm, "BackToMenu", t);
		gm.btnMNOpen = UIButton ("open", gm, "ManualOpenKratip", t);
		gm.btnMNClose = UIButton ("close", gm, "MNCloseKratip", t);
		gm.panelMDGameOver = Make ("gameOver", t);
		UIText ("gameOver text", gm.panelMDGameOver.transform).text = "Game over";
		gm.historyGroup = Make ("historyGroup", t);
		gm.audioShakes = new AudioClip[] { Clip ("shake1"), Clip ("shake2"), Clip ("shake3") };
		gm.audioPayCoin = Clip ("coin");
		gm.audioBgMusic = Clip ("tableMusic");

		// Singles pay per matching die; the pair slots' comments say X2.
		board.channelBoard = new BoardManager.ChannelBoard[SlotIds.Length];
		// One ChannelBoard per id in SlotIds, with a chips child and a total TextMesh; the last
		// argument is 1 for single ids below 10 and 2 for two-digit pair ids, so slot5 gets 1 and
		// slot12 gets 2.
		for (int i = 0; i < SlotIds.Length; i++) {
			int id = SlotIds [i];
			GameObject slot = Make ("slot" + id, t);
			GameObject chips = Make ("slot" + id + " chips", slot.transform);
			board.channelBoard [i] = new BoardManager.ChannelBoard (id, slot, chips, Mesh ("slot" + id + " total", slot.transform), id < 10 ? 1 : 2);
		}
		board.allDice = new MyDice[6];
		board.spResultBlackBlocks = new GameObject[6];
		// Dice values run 1 to 6 in index order, so allDice[v - 1] holds the die of value v; each
		// die's black block starts inactive.
		for (int i = 0; i < 6; i++) {
			MyDice dice = new MyDice ();
			dice.value = i + 1;
			dice.name = "dice" + (i + 1);
			dice.image = Art ("dice" + (i + 1));
			dice.imgShow = Art ("dice" + (i + 1) + " small");
			board.allDice [i] = dice;
			board.spResultBlackBlocks [i] = Picture ("block" + (i + 1), t, Art ("black"));
			board.spResultBlackBlocks [i].SetActive (false);
		}
		board.resultCallTextList = new string[] { "CDE", "DEF", "high", "AC BC C", "call4", "call5", "FEC", "FEB", "low", "call9", "ABC" };

		kratip.kratipObj = Make ("bowl", t);
		kratip.goClose = Picture ("bowl closed", kratip.kratipObj.transform, Art ("bowlClosed"));
		kratip.goOpen = Picture ("bowl open", kratip.kratipObj.transform, Art ("bowlOpen"));
		kratip.goDiceShow1 = Picture ("die1", t, null);
		kratip.goDiceShow2 = Picture ("die2", t, null);
		kratip.goDiceShow3 = Picture ("die3", t, null);
		kratip.txtResult = Mesh ("call", t);
		kratip.currentResult = ResultRow ("result", t);
		kratip.historyResults = new KratipManager.ResultDice[8];
		// The history rows hang under historyGroup, so deactivating the group hides all of them
		// through activeInHierarchy.
		for (int i = 0; i < 8; i++)
			kratip.historyResults [i] = ResultRow ("history" + (i + 1), gm.historyGroup.transform);

		// Seats PS1..PS4 left of the board, PS5..PS8 right of it.
		seats.players = new PlayerManager.PlayerSlot[8];
		// Seat i sits at x -4.3 (PS1..PS4) or 4.3 (PS5..PS8) and y 1.2 - (i % 4), i.e. 1.2, 0.2,
		// -0.8, -1.8; at 80 pixels a unit that is screen X 56 or 744 and Y 336, 256, 176, 96, as
		// the help text lists.
		for (int i = 0; i < 8; i++) {
			GameObject seat = Make ("seat" + (i + 1), t);
			seat.tag = "PS" + (i + 1);
			seat.transform.position = new Vector3 (i < 4 ? -4.3f : 4.3f, 1.2f - (i % 4));
			// A box 0.8 units, 64 pixels, a side is what Physics2D.Raycast tests a tap against;
			// the PS tag names the seat it hits.
			seat.AddComponent<BoxCollider2D> ().size = new Vector2 (0.8f, 0.8f);
			seats.players [i] = new PlayerManager.PlayerSlot (i + 1, 0, Mesh ("seat" + (i + 1) + " name", seat.transform),
				Picture ("seat" + (i + 1) + " image", seat.transform, null), Mesh ("seat" + (i + 1) + " chips", seat.transform), null);
		}
		seats.ownPlayer = new Player ();
		seats.ownPlayer.id = 1;
		seats.ownPlayer.name = "You";
		seats.defImage = Art ("emptySeat");
		seats.sampleImage = Art ("playerPhoto");
		return root;
	}

	static KratipManager.ResultDice ResultRow (string name, Transform parent) {
		return new KratipManager.ResultDice (Picture (name + " 1", parent, null), Picture (name + " 2", parent, null), Picture (name + " 3", parent, null));
	}

	static GameObject SoundObject () {
		GameObject go = Make ("SoundManager", null);
		SoundManager sound = go.AddComponent<SoundManager> ();
		sound.efxSource = go.AddComponent<AudioSource> ();
		sound.musicSource = go.AddComponent<AudioSource> ();
		return go;
	}

	static void AdsObject () {
		Make ("GoogleAdsManager", null).AddComponent<GoogleAdsManager> ();
	}

	/// <summary>
	/// A new GameObject enters the roots by itself; SetParent moves it from there into the parent's
	/// children.
	/// </summary>
	static GameObject Make (string name, Transform parent) {
		GameObject go = new GameObject (name);
		if (parent != null)
			go.transform.SetParent (parent);
		return go;
	}

	static Text UIText (string name, Transform parent) {
		return Make (name, parent).AddComponent<Text> ();
	}

	static TextMesh Mesh (string name, Transform parent) {
		GameObject go = Make (name, parent);
		go.AddComponent<MeshRenderer> ();
		return go.AddComponent<TextMesh> ();
	}

	static GameObject Picture (string name, Transform parent, Sprite sprite) {
		GameObject go = Make (name, parent);
		go.AddComponent<SpriteRenderer> ().sprite = sprite;
		return go;
	}

	// A button wired to one method of target, with an optional fixed argument.
	static Button UIButton (string name, MonoBehaviour target, string method, Transform parent = null, string arg = null) {
		// With no parent, the button goes under the target's own object.
		GameObject go = Make (name, parent ?? target.transform);
		go.AddComponent<Image> ().sprite = Art ("button");
		Button button = go.AddComponent<Button> ();
		// One listener is kept per event; the fixed argument stays a string until a press converts
		// it.
		button.onClick.AddPersistentListener (target, method, arg);
		return button;
	}

	static Toggle UIToggle (string name, MonoBehaviour target, string method, Transform parent) {
		Toggle toggle = Make (name, parent).AddComponent<Toggle> ();
		toggle.onValueChanged.AddPersistentListener (target, method);
		return toggle;
	}

	/// <summary>
	/// A placeholder asset carrying only a name, which is what Screen and the sound record print.
	/// </summary>
	static Sprite Art (string name) {
		Sprite sprite = new Sprite ();
		sprite.name = name;
		return sprite;
	}

	static AudioClip Clip (string name) {
		AudioClip clip = new AudioClip ();
		clip.name = name;
		return clip;
	}
}
