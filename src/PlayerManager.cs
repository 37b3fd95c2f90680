/*
 * Manages table seats, each shown as name text, an avatar sprite and chip text. Init puts every
 * seat back to placeholder text, hidden text, the default sprite and available. Sit finds a seat
 * by its slot id, fills it from ownPlayer and keeps it as ownPlayerSlot. Rise finds the seat by
 * ownPid and resets it the same way Init does. Sit and Rise match seats on different fields, so
 * Rise finds the seat only when the playerId given to Sit equals ownPid.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PlayerManager : MonoBehaviour {

	[System.Serializable]
	public class PlayerSlot{
		public int id, pid;
		public TextMesh txtPName;
		public GameObject imgPlayer;
		public TextMesh txtPChips;
		public Player spData;
		public bool isAvaliable = true;
		public PlayerSlot(int psid, int playerid, TextMesh name, GameObject img, TextMesh chips, Player pData){
			id = psid;
			pid = playerid;
			txtPName = name;
			imgPlayer = img;
			txtPChips = chips;
			isAvaliable = false;
			spData = pData;
		}
	}

	public PlayerManager.PlayerSlot[] players;

	public PlayerManager.PlayerSlot ownPlayerSlot;
	//___ID CUR VALUE____
	public int ownPid = 1;

	public Player ownPlayer;
	public bool isSit = false;
	public Sprite defImage;
	public Sprite sampleImage;


	public void Init(){
		int length = players.Length;
		for (int i = 0; i < length; i++) {
			// A pid of 0 marks an empty seat.
			players[i].pid = 0;
			players[i].txtPName.text = "PName" ;
			players[i].txtPName.GetComponent<MeshRenderer> ().enabled = false;
			players[i].imgPlayer.GetComponent<SpriteRenderer>().sprite = defImage ;
			players[i].txtPChips.text = "PChip" ;
			players[i].txtPChips.GetComponent<MeshRenderer> ().enabled = false;

			players[i].isAvaliable = true;
		}
	}

	public void PlayerSetup(){
		Init ();
	}

	public int FindPlayerSlotIndexById(int id){
		
		// Returns the index of the first seat whose id matches, or -1 if no seat matches.
		return Array.FindIndex (players, c => c.id == id);
	}

	public int FindPlayerSlotIndexByPId(int id){
		
		return Array.FindIndex (players, c => c.pid == id);
	}

	public void Sit(int slotId, int playerId){
		int index = FindPlayerSlotIndexById (slotId);
		// PlayerSlot is a class, so ownPlayerSlot is the same object as players[index], and the
		// writes below change the seat in the array.
		ownPlayerSlot = players [index];
		ownPlayerSlot.pid = playerId;
		ownPlayerSlot.txtPName.text = ownPlayer.name;
		ownPlayerSlot.txtPName.GetComponent<MeshRenderer> ().enabled = true;
		ownPlayerSlot.imgPlayer.GetComponent<SpriteRenderer>().sprite = sampleImage ;
		ownPlayerSlot.txtPChips.text = ownPlayer.chips.ToString();
		ownPlayerSlot.txtPChips.GetComponent<MeshRenderer> ().enabled = true;

		ownPlayerSlot.isAvaliable = false;

		ownPlayerSlot.spData = ownPlayer;
		isSit = true;
	}
		

	public void Rise(){
		
		int index = FindPlayerSlotIndexByPId (ownPid);
		players [index].pid = 0;
		players [index].txtPName.text = "PName" ;
		players [index].txtPName.GetComponent<MeshRenderer> ().enabled = false;
		players [index].imgPlayer.GetComponent<SpriteRenderer>().sprite = defImage ;
		players [index].txtPChips.text = "PChip" ;
		players [index].txtPChips.GetComponent<MeshRenderer> ().enabled = false;

		players[index].isAvaliable = true;

		// Clearing spData drops the link to ownPlayer while keeping the Player asset itself.
		players [index].spData = null;
		isSit = false;
	}
}
