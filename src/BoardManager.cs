/*
 * Keeps the betting board: each ChannelBoard holds the chips placed on one betting spot plus the
 * scene objects that show them, and the public methods add, remove and clear those chips and then
 * score them against a dice roll. CalculateResult counts how many dice show each face into the
 * countD fields, blacks out the result blocks of faces that did not appear, and pays every channel
 * holding chips, writing round totals into allPayChips, winChips, wrongChips and profitChips.
 * CheckResultCallText reads the same face counts plus the sum from CountPointResult, so both must
 * run on the current roll before it. ClearChipsFromChannel resets chips, colours and blocks
 * between rounds.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoardManager : MonoBehaviour
{
	/// <summary>
	/// One betting spot. A one-digit id from 1 to 6 wins when that face shows on any die, and a
	/// two-digit id wins when both faces named by its digits show, so id 12 needs at least one 1
	/// and at least one 2. pChips is the current stake, xMultiply the payout multiple used by
	/// CalculateResult, and isCorrect is set true there on a win.
	/// </summary>
	[System.Serializable]
	public class ChannelBoard
	{
		public int id;
		public GameObject channelObj;
		public GameObject imageChips;
		public TextMesh textChips;
		public int pChips;
		public int xMultiply;
		public bool isCorrect;

		/// <summary>
		/// A new channel starts with no stake and not marked as a win.
		/// </summary>
		public ChannelBoard( int num, GameObject obj, GameObject img, TextMesh txt, int multiply )
		{
			id = num;
			channelObj = obj;
			imageChips = img;
			textChips = txt;
			pChips = 0;
			xMultiply = multiply;
			isCorrect = false;
		}
	}

	/// <summary>
	/// Channels are looked up by id rather than by position, so ids must be unique: Find and
	/// FindIndex return only the first match.
	/// </summary>
	public ChannelBoard[] channelBoard;
	public MyDice[] allDice;
	public string resultText;
	public string[] resultCallTextList;
	public string resultCallText;
	//result black blocks ทึบ
	public GameObject[] spResultBlackBlocks;

	/// <summary>
	/// Per-face dice counts from the last CountDiceResult, read by CalculateResult,
	/// CheckResultSprite and CheckResultCallText.
	/// </summary>
	private int countD1;
	private int countD2;
	private int countD3;
	private int countD4;
	private int countD5;
	private int countD6;

	/// <summary>
	/// These are copied from DataManager's statics when the component is created, so later changes
	/// to those statics do not reach an existing instance.
	/// </summary>
	private int maxLowPoint = DataManager.maxLowPoints;
	private int minHighPoint = DataManager.minHighPoints;
	/// <summary>
	/// A roll whose sum equals this makes CheckResultCallText report "blank" before any face
	/// checks.
	/// </summary>
	private int hiloPoint = 11;//for hilo
	private int cutTos3Out2 = DataManager.cutTos3Out2;
	/// <summary>
	/// Label written into every channel's text by ClearChipsFromChannel.
	/// </summary>
	public string defChannelChip = "BChips";
	/// <summary>
	/// Set only by CountPointResult.
	/// </summary>
	private int sumPoints;

	/// <summary>
	/// Round totals, reset at the start of CalculateResult: allPayChips is every chip staked,
	/// winChips is stake plus payback of winning channels, wrongChips is the stake of losing
	/// channels, and profitChips is winChips minus allPayChips.
	/// </summary>
	public int allPayChips;
	public int winChips;
	public int profitChips;
	public int correctChips;
	public int wrongChips;

	/// <summary>
	/// Only hides the channel objects; stakes, labels and colours are left as they are.
	/// </summary>
	private void Initialise()
	{
		for( int i = 0, count = channelBoard.Length; i < count; i++ )
		{
			channelBoard[i].channelObj.SetActive( false );
		}
	}

	//find id in array
	public int findChannelIndexById( int id )
	{
		// Returns -1 when no channel has this id; callers index channelBoard with the result
		// directly, so an unknown id throws IndexOutOfRangeException.
		return System.Array.FindIndex( channelBoard, c => c.id == id );
	}

	public ChannelBoard findChannelById( int id )
	{
		// Returns null when no channel has this id.
		return System.Array.Find( channelBoard, c => c.id == id );
	}

	private void BoardSetup()
	{
	}

	public void SetupScene()
	{
		BoardSetup();
		Initialise();
	}

	//add chips to board
	public void AddChipsToChannel( int cId, int amount )
	{
		// cId must belong to a channel in channelBoard.
		int index = findChannelIndexById( cId );
		int pc = channelBoard[index].pChips;

		// A channel holding zero or fewer chips is hidden, so the first addition also shows it;
		// both branches add the amount and refresh the label, e.g. 0 + 500 shows "500".
		if(pc <= 0)
		{
			pc = channelBoard[index].pChips += amount;
			channelBoard[index].channelObj.SetActive(true);
			channelBoard[index].textChips.text = GetBoardStringFormat( pc );
		}
		else
		{
			pc = channelBoard[index].pChips += amount;
			channelBoard[index].textChips.text = GetBoardStringFormat( pc );
		}
	}

	/// <summary>
	/// Undoes what CalculateResult and CheckResultSprite leave behind: green or red text goes back
	/// to black, isCorrect goes false, and every black block is hidden, since CheckResultSprite
	/// only ever turns blocks on.
	/// </summary>
	public void ClearChipsFromChannel()
	{
		for( int i = 0, count = channelBoard.Length; i < count; i++ )
		{
			channelBoard[i].channelObj.SetActive( false );
			channelBoard[i].pChips = 0;
			channelBoard[i].textChips.text = defChannelChip;
			channelBoard[i].isCorrect = false;
			channelBoard[i].textChips.color = Color.black;
		}
		for( int j = 0, countj = spResultBlackBlocks.Length; j < countj; j++ )
		{
			spResultBlackBlocks[j].SetActive(false);
		}
	}

	//remove chips from board
	public void RemoveChipsFromChannel( int cid, int chips )
	{
		// cid must belong to a channel in channelBoard.
		int index = findChannelIndexById( cid );
		int rc = channelBoard[index].pChips;

		// The subtraction is not clamped: removing 300 from a stake of 200 leaves pChips at -100,
		// labels it "-100" and hides the channel. A channel already at zero or less is only
		// hidden, with nothing subtracted.
		if(rc > 0)
		{
			rc = channelBoard[index].pChips -= chips;
			channelBoard[index].textChips.text = GetBoardStringFormat( rc );
			//deactivate channel when < 0
			if(rc <= 0)
			{
				channelBoard[index].channelObj.SetActive(false);
			}
		}
		else
		{
			channelBoard[index].channelObj.SetActive(false);
		}
	}

	/// <summary>
	/// Shortens large amounts for the board label: from 1,000,000 up it divides by a million and
	/// adds "M", from 10,000 up it divides by a thousand and adds "K", otherwise it prints the
	/// plain number. Examples: 1500000 gives "1.5M", 25000 gives "25K", 9999 gives "9999". The
	/// division is in float, so 12345 gives "12.345K", and the decimal separator follows the
	/// current culture.
	/// </summary>
	private string GetBoardStringFormat( int val )
	{
		string newVal = string.Empty;
		float toVal = val;

		if( val >= 1000000 )
		{
			newVal = ( toVal / 1000000 ).ToString() + "M";
		}
		else if( val >= 10000 )
		{
			newVal = ( toVal / 1000 ).ToString() + "K";
		}
		else
		{
			newVal = val.ToString();
		}
		return newVal;
	}

	public void CountDiceResult( int[] vals )
	{
		// Counts are reset first so they reflect only this roll; values outside 1 to 6 are counted
		// nowhere. For {1,1,4}: countD1 is 2, countD4 is 1, the rest 0.
		countD1 = 0;
		countD2 = 0;
		countD3 = 0;
		countD4 = 0;
		countD5 = 0;
		countD6 = 0;
		for( int i = 0, count = vals.Length; i < count; i++ )
		{
			if( vals[i] == 1 )
			{
				countD1 ++;
			}
			else if( vals[i] == 2 )
			{
				countD2 ++;
			}
			else if( vals[i] == 3 )
			{
				countD3 ++;
			}
			else if( vals[i] == 4 )
			{
				countD4 ++;
			}
			else if( vals[i] == 5 )
			{
				countD5 ++;
			}
			else if( vals[i] == 6 )
			{
				countD6 ++;
			}
		}
	}

	//for hilo
	public void CountPointResult( int[] vals )
	{
		// Sums every die, e.g. {1,1,4} gives 6. CalculateResult does not call this, so it has to
		// be run separately before CheckResultCallText.
		sumPoints = 0;
		for( int i = 0, count = vals.Length; i < count; i++ )
		{
			sumPoints += vals[i];
		}
	}

	public void CalculateResult( int[] vals )
	{
		// The face counts must be filled before CheckResultSprite and the payout checks below read
		// them.
		CountDiceResult( vals );
		CheckResultSprite();
		allPayChips = 0;
		profitChips = 0;
		winChips = 0;
		correctChips = 0;
		wrongChips = 0;

		for( int i = 0, count = channelBoard.Length; i < count; i++ )
		{
			// Channels with no stake are skipped: their label stays as it is and they add nothing
			// to any total.
			if( channelBoard[i].pChips > 0 )
			{
				// Every staked chip counts toward allPayChips, win or lose; each branch below
				// tests a different id, so at most one applies to a channel.
				allPayChips += channelBoard[i].pChips;
				//AB BC etc...
				//ABX2
				if( channelBoard[i].id == 12 && countD1 >= 1 && countD2 >= 1 )
				{
					// A pair pays stake times xMultiply once, however many dice show either face:
					// stake 50 with xMultiply 2 gives payback 100, adds 150 to winChips and shows
					// "+100" in green.
					channelBoard[i].isCorrect = true;
					int payback = channelBoard[i].pChips * channelBoard[i].xMultiply;
					winChips += ( channelBoard[i].pChips + payback );	//get all
					channelBoard[i].textChips.text = "+" + GetBoardStringFormat( payback );
					channelBoard[i].textChips.color = Color.green;
				}
				//BCX2
				else if( channelBoard[i].id == 23 && countD2 >= 1 && countD3 >= 1 )
				{
					channelBoard[i].isCorrect = true;
					int payback = channelBoard[i].pChips * channelBoard[i].xMultiply;
					winChips += ( channelBoard[i].pChips + payback );	//get all
					channelBoard[i].textChips.text = "+" + GetBoardStringFormat( payback );
					channelBoard[i].textChips.color = Color.green;
				}
				//DEX2
				else if( channelBoard[i].id == 45 && countD4 >= 1 && countD5 >= 1 )
				{
					channelBoard[i].isCorrect = true;
					int payback = channelBoard[i].pChips * channelBoard[i].xMultiply;
					winChips += ( channelBoard[i].pChips + payback );	//get all
					channelBoard[i].textChips.text = "+" + GetBoardStringFormat( payback );
					channelBoard[i].textChips.color = Color.green;
				}
				//EFX2
				else if( channelBoard[i].id == 56 && countD5 >= 1 && countD6 >= 1 )
				{
					channelBoard[i].isCorrect = true;
					int payback = channelBoard[i].pChips * channelBoard[i].xMultiply;
					winChips += ( channelBoard[i].pChips + payback );	//get all
					channelBoard[i].textChips.text = "+" + GetBoardStringFormat( payback );
					channelBoard[i].textChips.color = Color.green;
				}
				//ADX2
				else if( channelBoard[i].id == 14 && countD1 >= 1 && countD4 >= 1 )
				{
					channelBoard[i].isCorrect = true;
					int payback = channelBoard[i].pChips * channelBoard[i].xMultiply;
					winChips += ( channelBoard[i].pChips + payback );	//get all
					channelBoard[i].textChips.text = "+" + GetBoardStringFormat( payback );
					channelBoard[i].textChips.color = Color.green;
				}
				//BEX2
				else if( channelBoard[i].id == 25 && countD2 >= 1 && countD5 >= 1 )
				{
					channelBoard[i].isCorrect = true;
					int payback = channelBoard[i].pChips * channelBoard[i].xMultiply;
					winChips += ( channelBoard[i].pChips + payback );	//get all
					channelBoard[i].textChips.text = "+" + GetBoardStringFormat( payback );
					channelBoard[i].textChips.color = Color.green;
				}
				//CFX2
				else if( channelBoard[i].id == 36 && countD3 >= 1 && countD6 >= 1 )
				{
					channelBoard[i].isCorrect = true;
					int payback = channelBoard[i].pChips * channelBoard[i].xMultiply;
					winChips += ( channelBoard[i].pChips + payback );	//get all
					channelBoard[i].textChips.text = "+" + GetBoardStringFormat( payback );
					channelBoard[i].textChips.color = Color.green;
				}
				//ACX2
				else if( channelBoard[i].id == 13 && countD1 >= 1 && countD3 >= 1 )
				{
					channelBoard[i].isCorrect = true;
					int payback = channelBoard[i].pChips * channelBoard[i].xMultiply;
					winChips += ( channelBoard[i].pChips + payback );	//get all
					channelBoard[i].textChips.text = "+" + GetBoardStringFormat( payback );
					channelBoard[i].textChips.color = Color.green;
				}
				//CAX2
				else if( channelBoard[i].id == 31 && countD3 >= 1 && countD1 >= 1 )
				{
					channelBoard[i].isCorrect = true;
					int payback = channelBoard[i].pChips * channelBoard[i].xMultiply;
					winChips += ( channelBoard[i].pChips + payback );	//get all
					channelBoard[i].textChips.text = "+" + GetBoardStringFormat( payback );
					channelBoard[i].textChips.color = Color.green;
				}
				//DFX2
				else if( channelBoard[i].id == 46 && countD4 >= 1 && countD6 >= 1 )
				{
					channelBoard[i].isCorrect = true;
					int payback = channelBoard[i].pChips * channelBoard[i].xMultiply;
					winChips += ( channelBoard[i].pChips + payback );	//get all
					channelBoard[i].textChips.text = "+" + GetBoardStringFormat( payback );
					channelBoard[i].textChips.color = Color.green;
				}
				//FDX2
				else if( channelBoard[i].id == 64 && countD6 >= 1 && countD4 >= 1 )
				{
					channelBoard[i].isCorrect = true;
					int payback = channelBoard[i].pChips * channelBoard[i].xMultiply;
					winChips += ( channelBoard[i].pChips + payback );	//get all
					channelBoard[i].textChips.text = "+" + GetBoardStringFormat( payback );
					channelBoard[i].textChips.color = Color.green;
				}
				//AEX2
				else if( channelBoard[i].id == 15 && countD1 >= 1 && countD5 >= 1 )
				{
					channelBoard[i].isCorrect = true;
					int payback = channelBoard[i].pChips * channelBoard[i].xMultiply;
					winChips += ( channelBoard[i].pChips + payback );	//get all
					channelBoard[i].textChips.text = "+" + GetBoardStringFormat( payback );
					channelBoard[i].textChips.color = Color.green;
				}
				//BDX2
				else if( channelBoard[i].id == 24 && countD2 >= 1 && countD4 >= 1 )
				{
					channelBoard[i].isCorrect = true;
					int payback = channelBoard[i].pChips * channelBoard[i].xMultiply;
					winChips += ( channelBoard[i].pChips + payback );	//get all
					channelBoard[i].textChips.text = "+" + GetBoardStringFormat( payback );
					channelBoard[i].textChips.color = Color.green;
				}
				//BFX2
				else if( channelBoard[i].id == 26 && countD2 >= 1 && countD6 >= 1 )
				{
					channelBoard[i].isCorrect = true;
					int payback = channelBoard[i].pChips * channelBoard[i].xMultiply;
					winChips += ( channelBoard[i].pChips + payback );	//get all
					channelBoard[i].textChips.text = "+" + GetBoardStringFormat( payback );
					channelBoard[i].textChips.color = Color.green;
				}
				//CEX2
				else if( channelBoard[i].id == 35 && countD3 >= 1 && countD5 >= 1 )
				{
					channelBoard[i].isCorrect = true;
					int payback = channelBoard[i].pChips * channelBoard[i].xMultiply;
					winChips += ( channelBoard[i].pChips + payback );	//get all
					channelBoard[i].textChips.text = "+" + GetBoardStringFormat( payback );
					channelBoard[i].textChips.color = Color.green;
				}
				//DBX2
				else if( channelBoard[i].id == 42 && countD4 >= 1 && countD2 >= 1 )
				{
					channelBoard[i].isCorrect = true;
					int payback = channelBoard[i].pChips * channelBoard[i].xMultiply;
					winChips += ( channelBoard[i].pChips + payback );	//get all
					channelBoard[i].textChips.text = "+" + GetBoardStringFormat( payback );
					channelBoard[i].textChips.color = Color.green;
				}
				//EAX2
				else if( channelBoard[i].id == 51 && countD5 >= 1 && countD1 >= 1 )
				{
					channelBoard[i].isCorrect = true;
					int payback = channelBoard[i].pChips * channelBoard[i].xMultiply;
					winChips += ( channelBoard[i].pChips + payback );	//get all
					channelBoard[i].textChips.text = "+" + GetBoardStringFormat( payback );
					channelBoard[i].textChips.color = Color.green;
				}
				//ECX2
				else if( channelBoard[i].id == 53 && countD5 >= 1 && countD3 >= 1 )
				{
					channelBoard[i].isCorrect = true;
					int payback = channelBoard[i].pChips * channelBoard[i].xMultiply;
					winChips += ( channelBoard[i].pChips + payback );	//get all
					channelBoard[i].textChips.text = "+" + GetBoardStringFormat( payback );
					channelBoard[i].textChips.color = Color.green;
				}
				//FBX2
				else if( channelBoard[i].id == 62 && countD6 >= 1 && countD2 >= 1 )
				{
					channelBoard[i].isCorrect = true;
					int payback = channelBoard[i].pChips * channelBoard[i].xMultiply;
					winChips += ( channelBoard[i].pChips + payback );	//get all
					channelBoard[i].textChips.text = "+" + GetBoardStringFormat( payback );
					channelBoard[i].textChips.color = Color.green;
				}
				//AFX2
				else if( channelBoard[i].id == 16 && countD1 >= 1 && countD6 >= 1 )
				{
					channelBoard[i].isCorrect = true;
					int payback = channelBoard[i].pChips * channelBoard[i].xMultiply;
					winChips += ( channelBoard[i].pChips + payback );	//get all
					channelBoard[i].textChips.text = "+" + GetBoardStringFormat( payback );
					channelBoard[i].textChips.color = Color.green;
				}
				//CDX2
				else if( channelBoard[i].id == 34 && countD3 >= 1 && countD4 >= 1 )
				{
					channelBoard[i].isCorrect = true;
					int payback = channelBoard[i].pChips * channelBoard[i].xMultiply;
					winChips += ( channelBoard[i].pChips + payback );	//get all
					channelBoard[i].textChips.text = "+" + GetBoardStringFormat( payback );
					channelBoard[i].textChips.color = Color.green;
				}
				//DCX2
				else if( channelBoard[i].id == 43 && countD4 >= 1 && countD3 >= 1 )
				{
					channelBoard[i].isCorrect = true;
					int payback = channelBoard[i].pChips * channelBoard[i].xMultiply;
					winChips += ( channelBoard[i].pChips + payback );	//get all
					channelBoard[i].textChips.text = "+" + GetBoardStringFormat( payback );
					channelBoard[i].textChips.color = Color.green;
				}
				//FAX2
				else if( channelBoard[i].id == 61 && countD6 >= 1 && countD1 >= 1 )
				{
					channelBoard[i].isCorrect = true;
					int payback = channelBoard[i].pChips * channelBoard[i].xMultiply;
					winChips += ( channelBoard[i].pChips + payback );	//get all
					channelBoard[i].textChips.text = "+" + GetBoardStringFormat( payback );
					channelBoard[i].textChips.color = Color.green;
				}
				//A
				else if( channelBoard[i].id == 1 && countD1 >= 1 )
				{
					// A single face pays once per die showing it: stake 100 with xMultiply 1 on
					// roll {1,1,4} has countD1 2, so payback is 200, winChips gains 300 and the
					// label shows "+200".
					channelBoard[i].isCorrect = true;
					int payback = channelBoard[i].pChips * channelBoard[i].xMultiply * countD1;
					winChips += ( channelBoard[i].pChips + payback );	//get all
					channelBoard[i].textChips.text = "+" + GetBoardStringFormat( payback );
					channelBoard[i].textChips.color = Color.green;
				}
				//b
				else if( channelBoard[i].id == 2 && countD2 >= 1 )
				{
					channelBoard[i].isCorrect = true;
					int payback = channelBoard[i].pChips * channelBoard[i].xMultiply * countD2;
					winChips += ( channelBoard[i].pChips + payback );	//get all
					channelBoard[i].textChips.text = "+" + GetBoardStringFormat( payback );
					channelBoard[i].textChips.color = Color.green;
				}
				//C
				else if( channelBoard[i].id == 3 && countD3 >= 1 )
				{
					channelBoard[i].isCorrect = true;
					int payback = channelBoard[i].pChips * channelBoard[i].xMultiply * countD3;
					winChips += ( channelBoard[i].pChips + payback );	//get all
					channelBoard[i].textChips.text = "+" + GetBoardStringFormat( payback );
					channelBoard[i].textChips.color = Color.green;
				}
				//D
				else if( channelBoard[i].id == 4 && countD4 >= 1 )
				{
					channelBoard[i].isCorrect = true;
					int payback = channelBoard[i].pChips * channelBoard[i].xMultiply * countD4;
					winChips += ( channelBoard[i].pChips + payback );	//get all
					channelBoard[i].textChips.text = "+" + GetBoardStringFormat( payback );
					channelBoard[i].textChips.color = Color.green;
				}
				//E
				else if( channelBoard[i].id == 5 && countD5 >= 1 )
				{
					channelBoard[i].isCorrect = true;
					int payback = channelBoard[i].pChips * channelBoard[i].xMultiply * countD5;
					winChips += ( channelBoard[i].pChips + payback );	//get all
					channelBoard[i].textChips.text = "+" + GetBoardStringFormat( payback );
					channelBoard[i].textChips.color = Color.green;
				}
				//F
				else if( channelBoard[i].id == 6 && countD6 >= 1 )
				{
					channelBoard[i].isCorrect = true;
					int payback = channelBoard[i].pChips * channelBoard[i].xMultiply * countD6;
					winChips += ( channelBoard[i].pChips + payback );	//get all winchips
					channelBoard[i].textChips.text = "+" + GetBoardStringFormat( payback );
					channelBoard[i].textChips.color = Color.green;
				}
				//wrong
				else
				{
					// Reached both when the channel's faces did not show and when its id matches
					// none of the branches above; the stake goes to wrongChips, the label shows
					// "-stake" in red and isCorrect stays false.
					wrongChips += channelBoard[i].pChips;
					channelBoard[i].textChips.text = "-" + GetBoardStringFormat( channelBoard[i].pChips );
					channelBoard[i].textChips.color = Color.red;
				}
			}

		}
		// With xMultiply 1, a stake of 100 on id 1 and 50 on id 6 against {1,1,4} gives
		// allPayChips 150, winChips 300, wrongChips 50 and profitChips 150.
		profitChips = winChips - allPayChips;
	}

	public void CheckResultCallText()
	{
		// The first matching condition decides the text, so the order of the branches matters;
		// resultCallTextList needs at least 11 entries because index 10 is used. A roll that
		// matches nothing keeps "blank", e.g. {2,2,6} with sum 10.
		resultCallText = "blank";
		if( sumPoints == hiloPoint)
		{
			resultCallText = "blank";
		}
		else if( countD1 >= 1 && countD2 >= 1 && countD3 >= 1 )
		{
			// For example {1,2,3} lands here.
			resultCallText = resultCallTextList[10];    //ABC
		}
		else if( countD3 >= 1 && countD4 >= 1 && countD5 >= 1 )
		{
			resultCallText = resultCallTextList[0];    //CDE
		}
		else if( countD4 >= 1 && countD5 >= 1 && countD6 >= 1 )
		{
			resultCallText = resultCallTextList[1];    //DEF
		}
		else if( countD6 >= 1 && countD5 >= 1 && countD3 >= 1 )
		{
			resultCallText = resultCallTextList[6];    //FEC   For hilo only
		}
		else if( countD6 >= 1 && countD5 >= 1 && countD2 >= 1 )
		{
			resultCallText = resultCallTextList[7];    //FEB   For hilo only
		}
		else if( ( countD1 >= 1 && sumPoints <= maxLowPoint ) || ( countD4 >= 1 && sumPoints <= maxLowPoint ) )
		{
			// A 1 or a 4 with a sum no higher than maxLowPoint: {1,2,5} with sum 8 skips every
			// earlier branch and lands here.
			resultCallText = resultCallTextList[8];    //Low point
		}
		else if( ( countD3 >= 1 && countD1 >= 1 ) || ( countD2 >= 1 && countD3 >= 1 ) || ( countD3 >= 1 && sumPoints <= maxLowPoint ) )
		{
			// Rolls containing a 3 together with a 1 or a 2, or a 3 with a low sum.
			resultCallText = resultCallTextList[3];    //ACX2 BC CX2
		}
		else if(  ( countD4 >= 1 && countD6 >= 1 ) || ( countD5 >= 1 && countD6 >= 1 ) || ( countD6 >= 1 && sumPoints >= minHighPoint ) || ( countD4 >= 1 && sumPoints >= minHighPoint ) )
		{
            // {2,4,6} with sum 12 is too high for the low branch and has no 3, so the 4 and 6 pair
            // lands here.
            resultCallText = resultCallTextList[2];    //DFX2 , EF , FX2 , DX2 High point
        }
	}

	//spResultBlackBlocks
	public void CheckResultSprite()
	{
		// Block i stands for face i + 1 and is shown when that face appears on no die; for {1,1,4}
		// blocks 1, 2, 4 and 5 are turned on. Blocks of faces that did appear are left as they
		// were. dblock has six entries, so spResultBlackBlocks must hold at most six blocks, in
		// face order.
		int countBlock = spResultBlackBlocks.Length;
		bool[] dblock = new bool[6];

		if( countD1 >= 1 )  { dblock[0] = true; }
		else                { dblock[0] = false; }

		if( countD2 >= 1 )  { dblock[1] = true; }
		else                { dblock[1] = false; }

		if( countD3 >= 1 )  { dblock[2] = true; }
		else                { dblock[2] = false; }

		if( countD4 >= 1 )  { dblock[3] = true; }
		else                { dblock[3] = false; }

		if( countD5 >= 1 )  { dblock[4] = true; }
		else                { dblock[4] = false; }

		if( countD6 >= 1 )  { dblock[5] = true; }
		else                { dblock[5] = false; }

		for( int i = 0; i < countBlock; i++ )
		{
			if(  !dblock[i] )
			{
				spResultBlackBlocks[i].SetActive( true );
			}
		}
	}
}
