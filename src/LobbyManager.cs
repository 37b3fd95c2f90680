using UnityEngine;

public class LobbyManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Both entry points open the same table scene.
	/// </summary>
	public void PlaySelect(){
		Application.LoadLevel ("11Hilo");
	}
	public void QuickPlay(){
		Application.LoadLevel ("11Hilo");
	}
}
