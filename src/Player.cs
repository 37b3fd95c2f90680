/*
 * ScriptableObject asset holding a player's identifiers, display data, currency balances, match
 * record and level progress.
 */
using UnityEngine;

[System.Serializable]
public class Player : ScriptableObject 
{
	public int id;
	public long fbId;
	public string name;
	public string imagePath;
	public int chips;
	public int coins;
	public int playCount;
	public int win;
	public int lose;
	public int level;
	public int experience;
	public int nextLvExperience;	
}
