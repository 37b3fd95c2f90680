/*
 * Plays rounds at the table through Play and checks betting, the automatic and manual round
 * cycles, settling, the game-over restock, the undo, clear and repeat buttons, chip levels, seats,
 * history and the board's own sums. Play.Table restarts from login each time and takes saved data
 * to set first, so one test can play several tables in a row. Play.Roll waits for the bowl to open
 * and reads the dice, and Play.Pays works out each slot's expected return from those faces. The
 * last tests call BoardManager directly so that they can give it fixed faces instead of rolled
 * ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TableTests {

	[Fact]
	public void Table_start_loads_saved_data_once_and_spawns_the_managers_once () {
		GameManager table = Play.Table (() => {
			DataManager.SavePlayerCoin (50000);
			DataManager.SaveChipLevel (2);
			DataManager.SaveOpenTimer (12);
		});
		// Saved data takes effect at the start: 50000 coins, chip level 2 makes the first chip
		// 10K, and a timer of 12 counts down from 7, so it reads 6 after the 1.1 s that Play.Table
		// waits.
		Assert.Equal (50000, Play.Coins ());
		Assert.Equal ("10K", Play.Text ("chip1 label"));
		Assert.Equal ("6", Play.Text ("timer"));
		Assert.True (Play.Shows ("bowl closed") && !Play.Shows ("slot1"));
		Assert.Equal ("You", Play.Text ("seat1 name"));
		Assert.True (GoogleAdsManager.interstitial.IsLoaded ());
		Host.Wait (2);
		Assert.Equal ("tableMusic", SoundManager.instance.musicSource.clip.name);

		// Reloading the table scene must not spawn a second GameManager or SoundManager clone, and
		// instance must still be the first one.
		Application.LoadLevel ("11Hilo");
		Host.Wait (0.1f);
		Assert.Single (Engine.Objects (), o => o.name == "GameManager(Clone)");
		Assert.Single (Engine.Objects (), o => o.name == "SoundManager(Clone)");
		Assert.True (GameManager.instance == table);

		// Going out through the lobby and back does replace the manager.
		Host.Press ("lobby");
		Host.Press ("play");
		Assert.True (GameManager.instance != null && GameManager.instance != table);
	}

	[Fact]
	public void Automatic_round_counts_down_shakes_rolls_settles_lifts_and_clears () {
		Play.Table ();
		Play.Bet (1);
		// The bet is placed 1.1 s in, so a saved 15 (shown from 10) has already ticked to 9.
		Assert.Equal ("9", Play.Text ("timer"));
		Host.Wait (0.5f);
		// Half a second later the bowl is tilted, because it is shaking.
		Assert.NotEqual (0f, Play.Obj ("bowl").transform.localEulerAngles.z);
		int[] faces = Play.Roll ();
		Assert.Equal (faces, Play.Faces ("result "));
		Assert.Equal (faces, Play.Faces ("history1 "));
		// The balance is the 10000 start, less the 1000 stake, plus the slot's return for these
		// faces.
		Assert.Equal (9000 + Play.Pays (1, 1000, faces), Play.Coins ());
		// Four seconds after opening the bowl is lifted above y 2. It then closes within 2 s and
		// clears the stakes, dice and result. The next roll fills the second history row.
		Host.Wait (4);
		Assert.True (Play.Obj ("bowl").transform.position.y > 2);
		Assert.True (Play.Until (() => !Play.Open (), 2));
		Assert.False (Play.Shows ("slot1") || Play.Shows ("die1") || Play.Shows ("result 1"));
		Assert.Equal (Play.Roll (), Play.Faces ("history2 "));
		Assert.True (Play.Obj ("bowl").transform.position.y < 1);
	}

	[Fact]
	public void Manual_round_waits_for_open_and_holds_until_close () {
		// In manual mode the open button shows and the timer reads 0, and the bowl stays shut for
		// 20 s until open is pressed.
		Play.Table (() => DataManager.SaveIsManual (1));
		Host.Wait (0.5f);
		Assert.True (Play.Shows ("open"));
		Assert.Equal ("0", Play.Text ("timer"));
		Host.Wait (20);
		Assert.False (Play.Open ());
		Host.Press ("open");
		Assert.False (Play.Shows ("open"));
		Play.AbsentFacesShowBlocks (Play.Roll ());
		// The close button appears between 3.9 s and 4.1 s after the bowl opens. The bowl then
		// stays open until close is pressed.
		Host.Wait (3.9f);
		Assert.False (Play.Shows ("close"));
		Host.Wait (0.2f);
		Assert.True (Play.Shows ("close"));
		Host.Wait (10);
		Assert.True (Play.Open ());
		Host.Press ("close");
		Assert.True (Play.Until (() => !Play.Open (), 3));
		Assert.True (Play.Until (() => Play.Shows ("open"), 2));
	}

	[Fact]
	public void A_tap_on_each_slot_stakes_the_selected_chip_there () {
		// The 100000 balance covers all 29 slots at the default 1000 chip: 29000 is staked,
		// leaving 71000. The record is cleared first so that only these 29 coin sounds are
		// counted.
		Play.Table (() => DataManager.SavePlayerCoin (100000));
		Application.record.Clear ();
		foreach (var slot in Play.Slots) {
			Play.Bet (slot.id);
			Assert.Equal ("1000", Play.Text ("slot" + slot.id + " total"));
		}
		Assert.Equal (100000 - 29000, Play.Coins ());
		Assert.Equal (29, Application.record.Count (r => r == "sound coin"));
	}

	[Fact]
	public void Bets_are_refused_over_the_balance_while_open_and_in_the_first_second () {
		Play.Table (() => DataManager.SavePlayerCoin (15000));
		// At level 1 chip4 stakes 10000. From 15000 the first bet leaves 5000, and the second is
		// refused because 10000 is more than the balance.
		Host.Press ("chip4");
		Play.Bet (1);
		Play.Bet (2);
		Assert.Equal (5000, Play.Coins ());
		Assert.False (Play.Shows ("slot2"));
		Play.Roll ();
		int coins = Play.Coins ();
		// While the bowl is open, neither a new bet nor clear changes the balance.
		Play.Bet (3);
		Host.Press ("clear");
		Assert.Equal (coins, Play.Coins ());
		Assert.True (Play.Until (() => !Play.Open ()));
		// This bet comes right after the bowl closes, inside the first second, so it is refused.
		Play.Bet (3);
		Assert.False (Play.Shows ("slot3"));
		Assert.Equal (coins, Play.Coins ());
	}

	[Fact]
	public void Settling_pays_by_the_faces_marks_losses_and_absent_faces_and_saves () {
		Play.Table ();
		// Nine 1000 stakes, 9000 in all, leave 1000 of the starting 10000.
		int[] ids = { 1, 2, 3, 4, 5, 6, 12, 34, 56 };
		foreach (int id in ids)
			Play.Bet (id);
		int[] faces = Play.Roll ();
		int won = ids.Sum (id => Play.Pays (id, 1000, faces));
		foreach (int id in ids) {
			int pays = Play.Pays (id, 1000, faces);
			// A winning slot shows its gain (return less stake) in green, and a losing one shows
			// -1000 in red.
			Assert.Equal (pays > 0 ? "+" + (pays - 1000) : "-1000", Play.Text ("slot" + id + " total"));
			Assert.Equal (pays > 0 ? Color.green : Color.red, Play.Obj ("slot" + id + " total").GetComponent<TextMesh> ().color);
		}
		Play.AbsentFacesShowBlocks (faces);
		int profit = won - 9000;
		Assert.Equal (profit > 0 ? "Win +" + profit.ToString ("N0") : profit < 0 ? "Lose -" + (-profit).ToString ("N0") : "Draw", Play.Text ("profit"));
		Assert.Equal (1000 + won, Play.Coins ());
		Assert.Equal (1000 + won, DataManager.GetPlayerCoin ());
		// The high score starts at 0, so it takes the new balance.
		Assert.Equal (1000 + won, DataManager.GetHighScore ());
	}

	[Fact]
	public void Under_1000_coins_the_game_is_over_restocked_to_10000_and_back_at_the_menu () {
		Play.Table (() => DataManager.SavePlayerCoin (1000));
		// Starting from 1000, a pair bet is placed each round until one loses and leaves 0, with
		// at most 30 rounds. Each bet waits 1.1 s after the bowl closes, because bets in the first
		// second are refused.
		for (int i = 0; i < 30 && Play.Coins () >= 1000; i++) {
			Play.Until (() => !Play.Open ());
			Host.Wait (1.1f);
			Play.Bet (12);
			Play.Roll ();
		}
		Assert.Equal (0, Play.Coins ());
		// After 2.1 s the game-over panel replaces the play panel and 10000 is saved. After 3.1 s
		// more MainScene shows 10,000.
		Host.Wait (2.1f);
		Assert.True (Play.Shows ("gameOver") && !Play.Shows ("playPanel"));
		Assert.Equal (10000, DataManager.GetPlayerCoin ());
		Host.Wait (3.1f);
		Assert.Equal ("MainScene", Application.loadedLevelName);
		Assert.Equal ("10,000", Play.Text ("coins"));
	}

	[Fact]
	public void Undo_refunds_clear_empties_and_repeat_replays_the_last_round () {
		Play.Table ();
		Play.Bet (1);
		Play.Bet (12);
		// One undo takes back both stakes of the round.
		Host.Press ("undo");
		Assert.Equal (10000, Play.Coins ());
		Assert.False (Play.Shows ("slot1") || Play.Shows ("slot12"));
		Play.Bet (1);
		// After bet, clear and undo the balance is back at 10000 and the slot stays empty.
		Host.Press ("clear");
		Host.Press ("undo");
		Assert.Equal (10000, Play.Coins ());
		Assert.False (Play.Shows ("slot1"));
		Play.Bet (2);
		Play.Bet (23);
		Play.Roll ();
		int coins = Play.Coins ();
		Play.Until (() => !Play.Open ());
		// Waiting out the first second lets repeat place the last round's 2000 again, on the same
		// two slots.
		Host.Wait (1.1f);
		Host.Press ("repeat");
		Assert.Equal (coins - 2000, Play.Coins ());
		Assert.Equal ("1000", Play.Text ("slot2 total"));
		Assert.Equal ("1000", Play.Text ("slot23 total"));
	}

	[Fact]
	public void Chip_level_follows_the_setting_and_steps_down_with_the_balance () {
		Play.Table (() => { DataManager.SavePlayerCoin (150000); DataManager.SaveChipLevel (3); });
		Assert.Equal (new[] { "100K", "200K", "500K", "1M" }, new[] { 1, 2, 3, 4 }.Select (i => Play.Text ("chip" + i + " label")));
		// At 50000 coins a saved level 3 steps down to level 2, whose first chip is 10K, and level
		// 2 is saved.
		Play.Table (() => { DataManager.SavePlayerCoin (50000); DataManager.SaveChipLevel (3); });
		Assert.Equal ("10K", Play.Text ("chip1 label"));
		Assert.Equal (2, DataManager.GetChipLevel ());

		// A lost 10K stake out of 19000 leaves 9000: level 1, and the 5K chip is the largest left.
		for (int i = 0; i < 30; i++) {
			// Each try restarts the table. A win leaves more than 9000, so tables are played, up
			// to 30 of them, until one loses.
			Play.Table (() => { DataManager.SavePlayerCoin (19000); DataManager.SaveChipLevel (2); });
			Play.Bet (12);
			Play.Roll ();
			if (Play.Coins () == 9000)
				break;
		}
		// The drop to level 1 is checked once the bowl has closed.
		Play.Until (() => !Play.Open ());
		Assert.Equal ("1K", Play.Text ("chip1 label"));
		Assert.Equal (1, DataManager.GetChipLevel ());
		Assert.Equal ("chipSelected", Play.Obj ("chip3").GetComponent<UnityEngine.UI.Image> ().sprite.name);
	}

	[Fact]
	public void Rise_frees_the_seat_and_a_tap_on_a_free_seat_sits_the_player () {
		Play.Table ();
		Host.Press ("rise");
		// After rising, seat 1 is empty, the play panel is hidden and taps on the board stake
		// nothing.
		Assert.Equal ("emptySeat", Play.Obj ("seat1 image").GetComponent<SpriteRenderer> ().sprite.name);
		Assert.False (Play.Shows ("playPanel"));
		Play.Bet (1);
		Assert.Equal (10000, Play.Coins ());
		// Play.Bet maps world to screen as 400 + x·80 and 240 + y·80, so this tap is at world
		// (-4.3, -0.8), where seat 3 is. The player sits there with 10000 and can bet again.
		Host.Tap (56, 176);
		Assert.True (Play.Obj ("seat3 name").GetComponent<MeshRenderer> ().enabled);
		Assert.Equal ("You", Play.Text ("seat3 name"));
		Assert.Equal ("10000", Play.Text ("seat3 chips"));
		Play.Bet (1);
		Assert.Equal (9000, Play.Coins ());
	}

	[Fact]
	public void History_shows_and_hides_fills_then_shifts_left_with_the_newest_last () {
		Play.Table ();
		// The history group starts shown, so the first press hides it and the second shows it
		// again.
		Host.Press ("history");
		Assert.False (Play.Shows ("historyGroup"));
		Host.Press ("history");
		Assert.True (Play.Shows ("historyGroup"));
		List<int[]> rolls = new List<int[]> ();
		for (int i = 0; i < 9; i++) {
			rolls.Add (Play.Roll ());
			// History row 2 is empty only after the first roll.
			Assert.Equal (i == 0, !Play.Shows ("history2 1"));
			Play.Until (() => !Play.Open ());
		}
		// After nine rolls the first has shifted out, so rows 1 to 8 hold rolls 2 to 9, with the
		// newest in row 8.
		for (int row = 0; row < 8; row++)
			Assert.Equal (rolls [row + 1], Play.Faces ("history" + (row + 1) + " "));
	}

	[Fact]
	public void The_call_out_shows_the_rule_for_the_roll_with_11_first () {
		Play.Table ();
		int[] faces = Play.Roll ();
		BoardManager board = Play.Board;
		string call = Play.Text ("call");
		Assert.True (Play.Obj ("call").GetComponent<MeshRenderer> ().enabled);
		// The live call text is read before Call runs, because Call reuses the same board and
		// overwrites its result.
		Assert.Equal (Call (board, faces), call);
		Assert.Equal ("blank", Call (board, new[] { 2, 3, 6 }));
		Assert.Equal (board.resultCallTextList [3], Call (board, new[] { 2, 3, 5 }));
		Assert.Equal (board.resultCallTextList [10], Call (board, new[] { 1, 2, 3 }));
	}

	/// <summary>
	/// Runs the board's three result steps on the given faces in turn and returns the text left in
	/// resultCallText.
	/// </summary>
	static string Call (BoardManager board, int[] faces) {
		board.CountDiceResult (faces);
		board.CountPointResult (faces);
		board.CheckResultCallText ();
		return board.resultCallText;
	}

	[Fact]
	public void Board_pays_singles_per_matching_die_and_pairs_when_both_faces_show () {
		Play.Table ();
		BoardManager board = Play.Board;
		foreach (int id in new[] { 1, 2, 12, 13, 6 })
			board.AddChipsToChannel (id, 1000);
		// With faces 1, 1, 2 and 1000 on each slot, slot 1 matches twice and returns 3000. Slot 2
		// returns 2000 and pair 12 returns 3000, while 13 and 6 lose. That makes winChips 8000 and
		// profit 8000 − 5000 = 3000.
		board.CalculateResult (new[] { 1, 1, 2 });
		Assert.Equal ("+2000", Play.Text ("slot1 total"));
		Assert.Equal ("+1000", Play.Text ("slot2 total"));
		Assert.Equal ("+2000", Play.Text ("slot12 total"));
		Assert.Equal ("-1000", Play.Text ("slot13 total"));
		Assert.Equal (Color.red, board.findChannelById (6).textChips.color);
		Assert.Equal (8000, board.winChips);
		Assert.Equal (3000, board.profitChips);
		// Faces 1 and 2 appear, so only the blocks for 3 to 6 are active.
		Assert.Equal (new[] { false, false, true, true, true, true }, board.spResultBlackBlocks.Select (b => b.activeSelf));
	}

	[Fact]
	public void Board_label_shortens_from_10000 () {
		Play.Table ();
		BoardManager board = Play.Board;
		board.AddChipsToChannel (1, 9999);
		board.AddChipsToChannel (2, 25000);
		board.AddChipsToChannel (3, 1000000);
		// Stakes on one slot add up: 1000000 + 500000 shows as 1.5M, 25000 shows as 25K, and 9999
		// is below 10000 so it stays in full.
		board.AddChipsToChannel (3, 500000);
		Assert.Equal (new[] { "9999", "25K", "1.5M" }, new[] { 1, 2, 3 }.Select (id => Play.Text ("slot" + id + " total")));
	}
}
