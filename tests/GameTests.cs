/*
 * Drives whole scenes through Host and Play and checks what the player sees and what DataManager
 * saves along the way. Each test restarts from a scene with Host.Start or Play.Table and reads
 * Application.record, one running log of scenes, ads, banners, sounds and URLs, so assertions
 * either filter it by prefix or look at its last entry. Tests share one static world and run one
 * at a time, so a test that changes shared values such as ApplicationModel.PanelShow or
 * Advertisement.result puts them back in a finally block.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class GameTests {

	[Fact]
	public void Login_leads_through_loading_and_lobby_to_the_table () {
		Host.Start (Scenes.First);
		Host.Press ("login");
		Host.Press ("play");
		// Skip(1) leaves out the first scene entry, so the scenes reached by the two presses must
		// follow it in exactly this order.
		Assert.Equal (new[] { "scene loadingScene", "scene lobbyScene", "scene 11Hilo" }, Application.record.Where (r => r.StartsWith ("scene ")).Skip (1));
		Assert.True (GameManager.instance != null);
	}

	[Fact]
	public void Leaving_reaches_the_lobby_at_once_or_the_menu_after_an_ad_and_the_table_again () {
		Play.Table ();
		Host.Press ("lobby");
		Assert.Equal ("lobbyScene", Application.loadedLevelName);
		// The table's manager does not outlive its scene: it is gone as soon as the lobby loads.
		Assert.True (GameManager.instance == null);
		Host.Press ("play");
		Host.Press ("menu");
		Assert.Contains ("interstitial shown", Application.record);
		// An interstitial comes first, and the table stays loaded for 0.9 s. MainScene is there by
		// 1.0 s, so the switch falls in the last tenth of a second.
		Host.Wait (0.9f);
		Assert.Equal ("11Hilo", Application.loadedLevelName);
		Host.Wait (0.1f);
		Assert.Equal ("MainScene", Application.loadedLevelName);
		Host.Press ("quickplay");
		Assert.True (GameManager.instance != null);

		// No ads manager, so no interstitial: a Unity video instead.
		Host.Start ("11Hilo");
		Host.Press ("menu");
		Assert.Contains ("video ad defaultZone", Application.record);
	}

	[Fact]
	public void Menu_switches_panels_starts_on_the_chosen_one_loads_scenes_and_quits () {
		Host.Start ("MainScene");
		// On a fresh start only the main panel shows, the high score is 0 and the coins read
		// 10,000 with a thousands separator.
		Assert.True (Play.Shows ("mainPanel") && !Play.Shows ("settingsPanel") && !Play.Shows ("exitPanel"));
		Assert.Equal ("0", Play.Text ("highScore"));
		Assert.Equal ("10,000", Play.Text ("coins"));
		Host.Press ("settings");
		Assert.True (Play.Shows ("settingsPanel") && !Play.Shows ("mainPanel"));
		Host.Press ("back");
		Host.Press ("play");
		Assert.Equal ("lobbyScene", Application.loadedLevelName);
		// After the first banner entry, leaving the menu must hide the banner and then destroy it,
		// in that order.
		Assert.Equal (new[] { "banner hidden", "banner destroyed" }, Application.record.Where (r => r.StartsWith ("banner")).Skip (1));

		// PanelShow picks the panel MainScene opens on, and 3 opens settings. It is reset in
		// finally so that a failing start cannot make later tests open on settings.
		ApplicationModel.PanelShow = 3;
		try {
			Host.Start ("MainScene");
		} finally {
			ApplicationModel.PanelShow = 0;
		}
		Assert.True (Play.Shows ("settingsPanel") && !Play.Shows ("mainPanel"));
		Assert.True (Play.Obj ("music").GetComponent<UnityEngine.UI.Toggle> ().isOn);
		Host.Press ("back");
		Host.Press ("exit");
		Assert.True (Play.Shows ("exitPanel"));
		Host.Press ("quit");
		Assert.True (Application.isQuit);
	}

	[Fact]
	public void Settings_are_saved_held_in_range_and_used_by_the_table () {
		Host.Start ("MainScene");
		Host.Press ("settings");
		// The label shows the saved value less 5, so the default of 15 reads 10.
		Assert.Equal ("10", Play.Text ("openTimer"));
		Assert.True (Play.Obj ("automatic").GetComponent<UnityEngine.UI.Toggle> ().isOn);
		Host.Press ("manual");
		Assert.Equal (1, DataManager.GetIsManual ());
		// In manual mode timerDown has no effect: the saved value is still 15.
		Host.Press ("timerDown");
		Assert.Equal (15, DataManager.GetOpenTimer ());
		Host.Press ("automatic");
		Assert.Equal (0, DataManager.GetIsManual ());
		// Seven steps down from 15 would reach 8, but the value stops at 10, which shows as 5.
		for (int i = 0; i < 7; i++)
			Host.Press ("timerDown");
		Assert.Equal ("5", Play.Text ("openTimer"));
		Assert.Equal (10, DataManager.GetOpenTimer ());
		// Seven steps up from 10 stop at 15, so the saved range is 10 to 15.
		for (int i = 0; i < 7; i++)
			Host.Press ("timerUp");
		Assert.Equal (15, DataManager.GetOpenTimer ());
		// One step down leaves 14, shown as 9, which is the value the table is checked against
		// below.
		Host.Press ("timerDown");
		Assert.Equal ("9", Play.Text ("openTimer"));
		Host.Press ("chipLevel2");
		Assert.Equal (2, DataManager.GetChipLevel ());
		Host.Press ("music");
		Host.Press ("sound");
		Assert.Equal (0, DataManager.GetValBGMusic ());
		Assert.True (SoundManager.instance.musicSource.mute && SoundManager.instance.efxSource.mute);

		Host.Press ("back");
		Host.Press ("quickplay");
		// A saved 14 starts the table count at 9, so it reads 8 after 1.1 s. Chip level 2 makes
		// the first chip 10K, and both mutes carry over into the table.
		Host.Wait (1.1f);
		Assert.Equal ("8", Play.Text ("timer"));
		Assert.Equal ("10K", Play.Text ("chip1 label"));
		Assert.True (SoundManager.instance.musicSource.mute && SoundManager.instance.efxSource.mute);
	}

	[Fact]
	public void Rate_us_opens_the_store_hides_the_button_and_pays_20000_later () {
		Host.Start ("MainScene");
		Host.Press ("rate");
		// Rating opens a market URL, saves IsRate as 1 and hides the button, with no reward yet.
		Assert.Contains (Application.record, r => r.StartsWith ("url market://"));
		Assert.Equal (1, DataManager.GetIsRate ());
		Assert.False (Play.Shows ("rate"));
		Assert.Equal ("10,000", Play.Text ("coins"));
		// Three seconds later 20000 is added: 10,000 becomes 30,000, and the high score and both
		// saved values follow.
		Host.Wait (3);
		Assert.Equal ("30,000", Play.Text ("coins"));
		Assert.Equal ("30,000", Play.Text ("highScore"));
		Assert.Equal (30000, DataManager.GetPlayerCoin ());
		Assert.Equal (30000, DataManager.GetHighScore ());
	}

	[Fact]
	public void Reward_video_shows_when_ready_and_pays_only_when_finished () {
		Host.Start ("MainScene");
		// The video button stays hidden until 0.6 s into the scene.
		Assert.False (Play.Shows ("video"));
		Host.Wait (0.6f);
		Assert.True (Play.Shows ("video"));
		Assert.Contains ("banner shown", Application.record);
		// A finished video pays 20000, taking the default 10000 to 30000.
		Host.Press ("video");
		Assert.Equal (30000, DataManager.GetPlayerCoin ());
		// A skipped video pays nothing, so the coins stay at 30,000. Result is put back to
		// Finished for the other tests.
		try {
			Advertisement.result = ShowResult.Skipped;
			Host.Press ("video");
		} finally {
			Advertisement.result = ShowResult.Finished;
		}
		Assert.Equal ("30,000", Play.Text ("coins"));
	}

	[Fact]
	public void Sound_loops_the_music_shakes_at_random_rings_each_bet_and_follows_the_mutes () {
		Play.Table ();
		Host.Wait (1);
		Assert.True (SoundManager.instance.musicSource.loop && SoundManager.instance.musicSource.isPlaying);
		for (int i = 0; i < 20; i++)
			GameManager.instance.PlayShakeSound ();
		// Twenty calls must produce more than one distinct shake sound, which shows the shake
		// sound is picked at random.
		Assert.True (Application.record.Where (r => r.StartsWith ("sound shake")).Distinct ().Count () > 1);
		Play.Bet (1);
		Assert.Equal ("sound coin", Application.record.Last ());
		Assert.False (SoundManager.instance.musicSource.mute);

		// The mutes are saved before the table starts, so SoundManager picks them up when it
		// starts.
		Play.Table (() => { DataManager.SaveValBGMusic (0); DataManager.SaveValEFSound (0); });
		Host.Wait (1);
		Assert.True (SoundManager.instance.musicSource.mute && SoundManager.instance.efxSource.mute);
	}

	[Fact]
	public void Saved_data_has_its_defaults_and_reads_back_what_was_saved () {
		Host.Start (Scenes.First);
		// Defaults in this order: coins 10000, open timer 15, chip level 1, music on, effects on,
		// automatic, not rated, high score 0.
		Assert.Equal (new[] { 10000, 15, 1, 1, 1, 0, 0, 0 }, new[] { DataManager.GetPlayerCoin (), DataManager.GetOpenTimer (),
			DataManager.GetChipLevel (), DataManager.GetValBGMusic (), DataManager.GetValEFSound (), DataManager.GetIsManual (),
			DataManager.GetIsRate (), DataManager.GetHighScore () });
		DataManager.SavePlayerCoin (0);
		DataManager.SaveValBGMusic (0);
		DataManager.SaveOpenTimer (12);
		Assert.Equal (new[] { 0, 0, 12 }, new[] { DataManager.GetPlayerCoin (), DataManager.GetValBGMusic (), DataManager.GetOpenTimer () });
	}
}
