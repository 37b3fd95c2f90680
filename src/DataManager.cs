/*
 * Holds game-wide settings as statics, among them timing, the low and high point thresholds used
 * by BoardManager, display text and chip denominations per level. It also wraps PlayerPrefs with a
 * getter and setter for each stored value. Every getter reads an int and substitutes a default
 * when nothing useful was stored.
 */
using UnityEngine;

public class DataManager : MonoBehaviour {

	//5. time to open kt
	public static float timeToOpenKT = 5f;
	//10, time to close kt
	public static float timeToCloseKT = 10f;
	//10
	public static int maxLowPoints = 10;
	//12
	public static int minHighPoints = 12;
	//4
	public static int cutTos3Out2 = 4;

	public static string textHigh = "สูง";
	public static string textLow = "ต่ำ";
	public static string textHilo = "11 ไฮโล";

	/// <summary>
	/// PlayerPrefs key names; changing one leaves values saved under the old name unread.
	/// </summary>
	public static string keyPrefHighScore = "HighScore";
	public static string keyPrefPlayerCoin = "PlayerCoin";
	public static string keyPrefGameCount = "GameCount";
	public static string unityAdsId = "YOUR_UNITY_ADS_GAME_ID";
	public static string unityDefaultZone = "defaultZone";
	public static string unityRewardVideoZone = "rewardedVideoZone";

	public static string keyPrefIsManual = "IsManual";
	public static string keyPrefOpenTimer = "OpenTimer";
	public static string keyPrefIsRate = "IsRate";
	public static string keyPrefBGMusic = "BGMusic";
	public static string keyPrefEFSound = "EFSound";
	public static string keyPrefChipLevel = "ChipLevel";
	/// <summary>
	/// Label arrays run parallel to the value arrays at the same level and index, e.g.
	/// chipLv2Arr[2] "50K" goes with valChipLv2Arr[2] 50000.
	/// </summary>
	public static string[] chipLv1Arr = new string[] { "1K", "2K", "5K", "10K" };
	public static string[] chipLv2Arr = new string[] { "10K", "20K", "50K", "100K" };
	public static string[] chipLv3Arr = new string[] { "100K", "200K", "500K", "1M" };
	public static int[] valChipLv1Arr = new int[] { 1000, 2000, 5000, 10000 };
	public static int[] valChipLv2Arr = new int[] { 10000, 20000, 50000, 100000 };
	public static int[] valChipLv3Arr = new int[] { 100000, 200000, 500000, 1000000 };

	public static string granttype = "facebook";
	public static string clientId = "YOUR_CLIENT_ID"; 
	public static string clientSecret = "YOUR_CLIENT_SECRET";
	public static string auser = "YOUR_API_USER";
	public static string apass = "YOUR_API_PASSWORD";

	//high score getter / setter
	public static int GetHighScore()
	{
		// PlayerPrefs.GetInt returns 0 for a key that was never saved.
		return PlayerPrefs.GetInt( keyPrefHighScore );
	}
	public static void SaveHighScore( int score )
	{
		PlayerPrefs.SetInt( keyPrefHighScore, score );
	}

	//player coin getter / setter
	public static int GetPlayerCoin()
	{
		int val = PlayerPrefs.GetInt( keyPrefPlayerCoin );
		// HasKey separates a player who never saved (starts with 10000) from one whose saved
		// balance really is 0, which is returned as 0.
		if( val == 0 && !PlayerPrefs.HasKey( keyPrefPlayerCoin ) )
		{
			val = 10000;
		}
		return val;
	}
	public static void SavePlayerCoin( int coin )
	{
		PlayerPrefs.SetInt( keyPrefPlayerCoin, coin );
	}

	//game count
	public static int GetGameCount()
	{
		return PlayerPrefs.GetInt( keyPrefGameCount );
	}
	public static void SaveGameCount( int num )
	{
		PlayerPrefs.SetInt( keyPrefGameCount, num );
	}

	//is manual
	public static int GetIsManual()
	{
		return PlayerPrefs.GetInt( keyPrefIsManual );
	}
	public static void SaveIsManual( int val )
	{
		PlayerPrefs.SetInt( keyPrefIsManual, val );
	}

	//set open timer: 5,10,15,30,60
	public static int GetOpenTimer()
	{
		int val = PlayerPrefs.GetInt( keyPrefOpenTimer );
		// Only the value is checked, so a saved 0 also reads back as 15.
		if( val == 0 )
		{
			val = 15;
		}
		return val;
	}
	public static void SaveOpenTimer( int val )
	{
		PlayerPrefs.SetInt( keyPrefOpenTimer, val );
	}

	//is rate
	public static int GetIsRate()
	{
		return PlayerPrefs.GetInt( keyPrefIsRate );
	}
	public static void SaveIsRate( int val )
	{
		PlayerPrefs.SetInt( keyPrefIsRate, val );
	}

	//chip level
	public static int GetChipLevel()
	{
		int val = PlayerPrefs.GetInt( keyPrefChipLevel );
		// A missing or saved 0 level reads back as level 1.
		if( val == 0 )
		{
			val = 1;
		}
		return val;
	}
	public static void SaveChipLevel( int val )
	{
		PlayerPrefs.SetInt( keyPrefChipLevel, val );
	}

	//bgmusic
	public static int GetValBGMusic()
	{
		int val = PlayerPrefs.GetInt( keyPrefBGMusic );
		// Defaults to 1 only when the key was never saved; a saved 0 is returned as 0.
		if( val == 0 && !PlayerPrefs.HasKey( keyPrefBGMusic ) )
		{
			val = 1;
		}
		return val;
	}
	public static void SaveValBGMusic( int val )
	{
		PlayerPrefs.SetInt( keyPrefBGMusic, val );
	}

	//efsound
	public static int GetValEFSound()
	{
		int val = PlayerPrefs.GetInt( keyPrefEFSound );
		// Same rule as the music setting: 1 when unset, a saved 0 kept.
		if( val == 0 && !PlayerPrefs.HasKey( keyPrefEFSound ) )
		{
			val = 1;
		}
		return val;
	}
	public static void SaveValEFSound( int val )
	{
		PlayerPrefs.SetInt( keyPrefEFSound, val );
	}
}
