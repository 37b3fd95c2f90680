/*
 * ScriptableObject asset holding one die's value, name and two sprites.
 */
using UnityEngine;

[System.Serializable]
public class MyDice : ScriptableObject 
{
	public int value;
	public string name;
	public Sprite image;
	public Sprite imgShow;
}
