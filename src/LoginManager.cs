/*
 * Login switches to the loading scene, which then loads the lobby.
 */
using UnityEngine;

public class LoginManager : MonoBehaviour {


	public void Login(){
		Application.LoadLevel ("loadingScene");
	}
}
