/*
 * Loads the lobby scene as soon as this scene starts.
 */
using UnityEngine;

public class LoadingManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		LoadUserDataFinish ();
	}

	public void LoadUserDataFinish(){
		Application.LoadLevel ("lobbyScene");
	}

}
