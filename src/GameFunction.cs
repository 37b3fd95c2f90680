/*
 * Runs a menu scene that shows one of three panels and keeps settings and coin values in step with
 * DataManager. Start loads every stored value into fields, then calls SwitchPanel, so UpdatePanel
 * fills the widgets from fields that are already loaded. Each UI handler updates its field and
 * toggles and saves the new value at once. Awake sets up Unity Ads, and Update shows the
 * reward-video button only while an ad is ready. A finished ad, or a rating after a delay, calls
 * GiveRewardCoin. Banner and music setup retry through Invoke until their singleton instances
 * exist.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameFunction : MonoBehaviour
{
	public enum PanelType {main, setting, exit}
	public PanelType curPanel;
	public GameObject PanelMainGO;
	public GameObject PanelSettingGO;
	public GameObject PanelExitGO;
	public int highScore;
	public int playerCoin;
	public Text textHighScore;
	public Text textPlayerCoin;
	public Button btnWatchRewardVideo;
	private int frameCount;
	private bool isManual;
	public Toggle tgAutomatic;
	public Toggle tgManual;
	/// <summary>
	/// Seconds value that SetMNTimer moves one step at a time, stopping at 10 and 15; the text
	/// shows it minus 5, so 15 displays as 10.
	/// </summary>
	private int mnTimer = 15;
	public Text txtMNTimer;
	public Button btnRateUs;
	private int valRate;
	public Toggle tgChipLevel1;
	public Toggle tgChipLevel2;
	public Toggle tgChipLevel3;
	private int chipLevel;
	public AudioClip audioBgMusic;
	public Toggle tgBGMusic;
	public Toggle tgEFSound;
	private int valMusic;
	private int valEfSound;

	void Awake ()
	{
		if (Advertisement.isSupported) {
			Advertisement.Initialize (DataManager.unityAdsId, false);
		} else {
			Debug.Log ("Platform not supported");
		}
	}
	// Use this for initialization
	void Start ()
	{
		highScore = DataManager.GetHighScore ();
		playerCoin = DataManager.GetPlayerCoin ();
		// Stored as an int, where 1 means manual and any other value means automatic.
		isManual = DataManager.GetIsManual () == 1;
		mnTimer = DataManager.GetOpenTimer ();
		chipLevel = DataManager.GetChipLevel ();
		valMusic = DataManager.GetValBGMusic ();
		valEfSound = DataManager.GetValEFSound ();
		// Id 0 or any id other than 1, 3 or 4 leaves curPanel as it is, but UpdatePanel still
		// refreshes that panel.
		SwitchPanel (ApplicationModel.PanelShow);
		// Stays hidden until Update first finds an ad ready.
		btnWatchRewardVideo.gameObject.SetActive (false);
		valRate = DataManager.GetIsRate ();
		if (valRate == 1) {
			btnRateUs.gameObject.SetActive (false);
		} else {
			btnRateUs.gameObject.SetActive (true);
		}
		LoadBgMusic ();
		LoadAdmobBanner ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		frameCount++;
		// Asks about ad readiness once per 30 frames instead of every frame.
		if (frameCount >= 30) {
			if (Advertisement.IsReady (DataManager.unityRewardVideoZone)) {
				btnWatchRewardVideo.gameObject.SetActive (true);
			} else {
				btnWatchRewardVideo.gameObject.SetActive (false);
			}
			frameCount = 0;
		}
	}

	private void UpdatePanel ()
	{
		switch (curPanel) {
		case PanelType.main:
			PanelMainGO.SetActive (true);
			PanelSettingGO.SetActive (false);
			PanelExitGO.SetActive (false);
			// Reread on each switch, so the main panel shows a high score saved after Start.
			highScore = DataManager.GetHighScore ();
			textHighScore.text = highScore.ToString ("N0");
			textPlayerCoin.text = playerCoin.ToString ("N0");
			break;
		case PanelType.setting:
			PanelMainGO.SetActive (false);
			PanelSettingGO.SetActive (true);
			PanelExitGO.SetActive (false);
			// Shows the offset value, for example 12 displays as 7.
			txtMNTimer.text = (mnTimer - 5).ToString ();
			if (!isManual) {
				tgAutomatic.isOn = true;
				tgManual.isOn = false;
			} else {
				tgAutomatic.isOn = false;
				tgManual.isOn = true;
			}
			// A stored level outside 1 to 3 leaves all three toggles as they were.
			if (chipLevel == 1) {
				tgChipLevel1.isOn = true;
				tgChipLevel2.isOn = false;
				tgChipLevel3.isOn = false;
			} else if (chipLevel == 2) {
				tgChipLevel1.isOn = false;
				tgChipLevel2.isOn = true;
				tgChipLevel3.isOn = false;
			} else if (chipLevel == 3) {
				tgChipLevel1.isOn = false;
				tgChipLevel2.isOn = false;
				tgChipLevel3.isOn = true;
			}
			if (valMusic == 1) {
				tgBGMusic.isOn = true;
			} else {
				tgBGMusic.isOn = false;
			}
			if (valEfSound == 1) {
				tgEFSound.isOn = true;
			} else {
				tgEFSound.isOn = false;
			}
			break;
		case PanelType.exit:
			PanelMainGO.SetActive (false);
			PanelSettingGO.SetActive (false);
			PanelExitGO.SetActive (true);
			break;
		default:
			break;
		}
	}

	public void SwitchPanel (int panelId)
	{
		// Maps 1, 3 and 4 to panels; 2 or any other id keeps the current panel.
		switch (panelId) {
		case 1:
			curPanel = PanelType.main;
			break;
		case 3:
			curPanel = PanelType.setting;
			break;
		case 4:
			curPanel = PanelType.exit;
			break;
		default:
			break;
		}
		UpdatePanel ();
	}

	public void LoadScene (string sceneName)
	{
		// Removes the banner before the scene changes so it does not stay on screen over the next
		// scene.
		if (GoogleAdsManager.admobinstance != null) {
			GoogleAdsManager.admobinstance.HideBannerAds ();
			GoogleAdsManager.admobinstance.DestroyBannerAds ();
		}
		Application.LoadLevel (sceneName);
	}

	public void ExitGame ()
	{
		Application.Quit ();
	}

	private void LoadAdmobBanner ()
	{
		if (GoogleAdsManager.admobinstance != null) {
			GoogleAdsManager.admobinstance.RequestBanner ();
		} else {
			// Tries again every second, with no limit, until GoogleAdsManager has an instance.
			Invoke ("LoadAdmobBanner", 1f);
		}
	}

	public void PlayUnityRewardVideoAd ()
	{
		string zone = DataManager.unityRewardVideoZone;
		if (Advertisement.isReady (zone)) {
			ShowOptions options = new ShowOptions {
					pause = true,
					resultCallback = result => {
						// Only a finished view pays out; a skipped or failed ad changes nothing.
						switch (result) {
						case ShowResult.Finished:
							GiveRewardCoin ();
							break;
						case ShowResult.Skipped:
							break;
						case ShowResult.Failed:
							break;
						}
					}
				};
			Advertisement.Show (zone, options);
		}
	}

	private void GiveRewardCoin ()
	{
		// For example, 5,000 coins becomes 25,000. If that beats highScore, the high score rises
		// and is saved as well.
		playerCoin += 20000;
		textPlayerCoin.text = playerCoin.ToString ("N0");
		DataManager.SavePlayerCoin (playerCoin);
		if (playerCoin > highScore) {
			highScore = playerCoin;
			textHighScore.text = highScore.ToString ("N0");
			DataManager.SaveHighScore (highScore);
		}
	}

	public void SetOpenManual ()
	{
		isManual = true;
		tgManual.isOn = true;
		tgAutomatic.isOn = false;
		DataManager.SaveIsManual (1);
	}

	public void SetOpenAutomatic ()
	{
		isManual = false;
		tgManual.isOn = false;
		tgAutomatic.isOn = true;
		DataManager.SaveIsManual (0);
	}

	public void SetMNTimer (int val)
	{
		// The timer is locked in manual mode.
		if (isManual) {
			return;
		}
		// Ignores steps that would pass a bound, for example +1 at 15. A stored value already
		// outside 10 to 15 is not pulled back.
		if ((mnTimer == 10 && val == -1) || (mnTimer == 15 && val == 1)) {
			return;
		}
		mnTimer += val;
		DataManager.SaveOpenTimer (mnTimer);
		txtMNTimer.text = (mnTimer - 5).ToString ();
	}

	public void RateUs ()
	{
		Application.OpenURL ("market://details?id=com.exampledev.BauCuaTomCa");
		DataManager.SaveIsRate (1);
		btnRateUs.gameObject.SetActive (false);
		// Saving the flag keeps the button hidden on later Starts. The reward arrives 3 seconds
		// after the store opens.
		Invoke ("GiveRewardCoin", 3f);
	}

	public void SetChipLv1 ()
	{
		// Each chip setter turns on only its own toggle, so exactly one stays on.
		tgChipLevel1.isOn = true;
		tgChipLevel2.isOn = false;
		tgChipLevel3.isOn = false;
		chipLevel = 1;
		DataManager.SaveChipLevel (chipLevel);
	}

	public void SetChipLv2 ()
	{
		tgChipLevel1.isOn = false;
		tgChipLevel2.isOn = true;
		tgChipLevel3.isOn = false;
		chipLevel = 2;
		DataManager.SaveChipLevel (chipLevel);
	}

	public void SetChipLv3 ()
	{
		tgChipLevel1.isOn = false;
		tgChipLevel2.isOn = false;
		tgChipLevel3.isOn = true;
		chipLevel = 3;
		DataManager.SaveChipLevel (chipLevel);
	}
	
	public void SetBGMusic ()
	{
		// Reads the toggle after it has changed and stores 1 for on, 0 for off.
		if (tgBGMusic.isOn == true) {
			valMusic = 1;
		} else {
			valMusic = 0;
		}
		DataManager.SaveValBGMusic (valMusic);
		SetMuteSoundManager ();
	}

	public void SetEFSound ()
	{
		if (tgEFSound.isOn == true) {
			valEfSound = 1;
		} else {
			valEfSound = 0;
		}
		DataManager.SaveValEFSound (valEfSound);
		SetMuteSoundManager ();
	}

	private void LoadBgMusic ()
	{
		if (SoundManager.instance != null) {
			SoundManager.instance.PlayBGMusic (audioBgMusic);
			SetMuteSoundManager ();
		} else {
			// Tries again every 2 seconds until SoundManager has an instance, then plays the music
			// and applies the mute flags.
			Invoke ("LoadBgMusic", 2f);
		}
	}

	private void SetMuteSoundManager ()
	{
		// Does nothing without an instance; LoadBgMusic applies the flags once the instance
		// appears.
		if (SoundManager.instance != null) {
			SoundManager.instance.SetMuteBGMusic (valMusic);
			SoundManager.instance.SetMuteEFSound (valEfSound);
		}
	}
}
