/*
 * Runs a dice-shaker display and its result panels. CloseKratip shows the closed cover and hides
 * the three dice; OpenKratip swaps to the open cover and scatters the three dice at random spots
 * around the shaker's height. The current-result text and dice, plus a row of history slots, are
 * hidden together by InitRstAndHistory and revealed by ShowRstAndHistory for a round count.
 * KratipSetup runs Init, which closes the shaker before clearing the results and history.
 */
using UnityEngine;

public class KratipManager : MonoBehaviour {

	public GameObject goClose, goOpen;
	public GameObject goDiceShow1, goDiceShow2, goDiceShow3;
	public GameObject kratipObj;
	public TextMesh txtResult;
	public ResultDice currentResult;
	public ResultDice[] historyResults;

	private int gameCount;

	[System.Serializable]
	public class ResultDice{
		public GameObject rstDice1, rstDice2, rstDice3;
		public ResultDice(GameObject d1,GameObject d2, GameObject d3){
			rstDice1 = d1;
			rstDice2 = d2;
			rstDice3 = d3;
		}
	}

	void Init(){
		CloseKratip ();
		InitRstAndHistory ();

	}

	public void InitRstAndHistory(){
		txtResult.GetComponent<MeshRenderer> ().enabled = false;
		currentResult.rstDice1.SetActive(false);
		currentResult.rstDice2.SetActive(false);
		currentResult.rstDice3.SetActive(false);

		for (int i = 0; i < historyResults.Length; i++) {
			historyResults [i].rstDice1.SetActive (false);
			historyResults [i].rstDice2.SetActive (false);
			historyResults [i].rstDice3.SetActive (false);
		}
	}

	public void HideResult(){
		txtResult.GetComponent<MeshRenderer> ().enabled = false;
		currentResult.rstDice1.SetActive(false);
		currentResult.rstDice2.SetActive(false);
		currentResult.rstDice3.SetActive(false);
	}

	public void ShowRstAndHistory(int count){

		txtResult.GetComponent<MeshRenderer> ().enabled = true;
		currentResult.rstDice1.SetActive(true);
		currentResult.rstDice2.SetActive(true);
		currentResult.rstDice3.SetActive(true);

		// Count is 1-based: count 1 lights historyResults[0]. Once count exceeds the slot count,
		// only the current result is shown and no history slot changes.
		if (count > historyResults.Length) {
			return;
		}

		int index = count - 1;
		historyResults [index].rstDice1.SetActive (true);
		historyResults [index].rstDice2.SetActive (true);
		historyResults [index].rstDice3.SetActive (true);
	}

	public void KratipSetup(){
		Init ();
	}

	public void CloseKratip(){
		goClose.SetActive (true);
		goOpen.SetActive (false);
		goDiceShow1.SetActive (false);
		goDiceShow2.SetActive (false);
		goDiceShow3.SetActive (false);
	}

	public void OpenKratip(){
		goClose.SetActive (false);
		goOpen.SetActive (true);


		// Only y is taken relative to the shaker; each x range is absolute. Assigning a Vector2
		// back to transform.position sets z to 0.
		Vector2 kratipObjPos = kratipObj.transform.position;

		// Die 1 sits low-left, die 2 high-centre, die 3 low-right. With the shaker at y = 1, die 2
		// gets a y between 1.26 and 1.46.
		Vector2 pos1 = new Vector2 (
			Random.Range (-0.3f, -0.5f), 
			kratipObjPos.y + Random.Range (-0.24f, -0.04f));

		Vector2 pos2 = new Vector2 (
			Random.Range (-0.2f, 0.2f), 
			kratipObjPos.y + Random.Range (0.26f, 0.46f));

		Vector2 pos3 = new Vector2 (
			Random.Range (0.3f, 0.5f), 
			kratipObjPos.y + Random.Range (-0.24f, -0.04f));

		goDiceShow1.SetActive (true);
		goDiceShow1.transform.position = pos1;

		goDiceShow2.SetActive (true);
		goDiceShow2.transform.position = pos2;

		goDiceShow3.SetActive (true);
		goDiceShow3.transform.position = pos3;
		
	}




}
