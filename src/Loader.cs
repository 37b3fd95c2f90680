/*
 * Creates the GameManager and SoundManager prefabs on Awake, but only when their static instance
 * is still null.
 */
using UnityEngine;

public class Loader : MonoBehaviour {

	public GameObject gameManager;
	public GameObject soundManager;

	// Use this for initialization
	void Awake () {
		if (GameManager.instance == null)
			Instantiate (gameManager);

		if (SoundManager.instance == null)
			Instantiate (soundManager);
	}
	

}
