/*
 * Runs one table of a three-dice betting game as a persistent singleton: each frame AutoRandomDice
 * advances a round clock and GetPlayerInput turns touches into bets or seat choices. A round goes
 * shake, lower, roll and open (RandomAndOpen, which calls RandomDice then SetupBoardValue), raise,
 * then CloseAndClear. In auto mode countTimer drives the round; in manual mode mnTimer and the
 * open and close buttons drive it. Bets flow through PayChips, which takes chips from ownPlayer,
 * places them on a board channel and logs them in pPayChipList; at each roll that log becomes
 * pPayChipListTemp for RepeatPayChips. BoardManager, KratipManager and PlayerManager hold the
 * board, dice display and seats, while DataManager statics keep coins, high score, chip tier and
 * settings.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine.Advertisements;

/// <summary>
/// Only one instance survives Awake; any other copy destroys its GameObject, and the survivor is
/// reached by other scripts through the static instance field.
/// </summary>
public class GameManager : MonoBehaviour
{

    /// <summary>
    /// Sibling components fetched in Awake; they must sit on the same GameObject as this script, or
    /// GetComponent leaves them null.
    /// </summary>
    private BoardManager boardScript;
    private KratipManager kratipScript;
    private PlayerManager playerScript;
    /// <summary>
    /// Dice entries copied from boardScript.allDice in InitGame; RandomDice picks three indexes
    /// into this array, and SetupBoardValue reads value, image and imgShow from the picked entries.
    /// </summary>
    private MyDice[] dices;

    public Text txtPlayerCoin;
    public Text txtTimer;
    public Text txtProfit;

    public Text txt20;
    public Text txt50;
    public Text txt75;
    public Text txt100;

    public GameObject btnRiseObject;

    public GameObject pnPlayObject;
    public GameObject pnChatObject;

    public GameObject historyGroup;

    private int level = 3;

    /// <summary>
    /// Indexes into dices chosen by RandomDice; the three are drawn independently, so two or three
    /// can match.
    /// </summary>
    private int numRnd1 = 3;
    private int numRnd2 = 3;
    private int numRnd3 = 3;
    /// <summary>
    /// Tracks whether historyGroup is visible; SetShowHideStatic flips it together with the object.
    /// </summary>
    private bool isShowHistory = true;
    /// <summary>
    /// Mirrors playerScript.isSit and is refreshed after each Sit or Rise call; betting, payouts
    /// and the chip panel all check it.
    /// </summary>
    private bool isSit = true;
    private float timeLeftOpen = DataManager.timeToOpenKT;
    private float timeLeftClose = DataManager.timeToCloseKT;
    
    public Player ownPlayer;
    /// <summary>
    /// Length of the auto round in whole seconds; InitGame replaces the default 10 with
    /// DataManager.GetOpenTimer(), and AutoRandomDice compares countTimer against it.
    /// </summary>
    private int maxTime = 10;
    private int noSlot = 0;
    /// <summary>
    /// Face values of the three picked dice, handed to boardScript to score the round.
    /// </summary>
    private int[] resultValues = new int[3];
    /// <summary>
    /// True from RandomAndOpen until CloseAndClear; while set, table touches, ClearBoard and
    /// RepeatPayChips do nothing, and the kratip is raised instead of shaken.
    /// </summary>
    private bool isOpenKT = false;
    // Set by CloseAndClear and unset by the roll, so the close runs once in its second.
    private bool isCleared = false;

    /// <summary>
    /// Sum of the player's stakes on the board this round; it has already left ownPlayer.chips, so
    /// ClearBoard refunds it and CloseAndClear just zeroes it.
    /// </summary>
    private int totalPayChips = 0;

    /// <summary>
    /// Count of rolls so far, incremented before each roll; SetupBoardValue uses it to pick a
    /// history slot.
    /// </summary>
    private int gameCount = 0;

    /// <summary>
    /// Seconds into the current auto round, wrapped to 0 once it reaches maxTime; PayChips also
    /// reads its whole-second part.
    /// </summary>
    private float countTimer = 0;
    
    /// <summary>
    /// Table geometry in world units: six square channels of channelSize in a 3-by-2 grid inside
    /// minX..maxX by minY..maxY, with the offsets and miniCSize sizing the gaps and the split zones
    /// between channels.
    /// </summary>
    private float channelSize = 2.0f;
    private float minX = -3.3f;
    private float maxX = 3.3f;
    private float minY = -2.7f;
    private float maxY = 1.7f;

    /// <summary>
    /// Stake placed by each tap, set by UpdateChipTypeUI to the value of the chosen chip.
    /// </summary>
    private int selectedChips = 1000;
    private float miniCSize = 0.4f;
    private float offsetCOuterSize = 0.2f;
    private float offsetCHSize = 0.2f;
    private float offsetCVSize = 0.2f;

    public string winString;
    public string loseString;
    public string drawString;

    public GameObject panelMDGameOver;

    private int highScore;
    /// <summary>
    /// Current swing direction of the shake, +1 raising the z angle and -1 lowering it; flipped at
    /// the 29.9 degree limit.
    /// </summary>
    private int shakeDirection = 1;

    /// <summary>
    /// Seconds spent shaking; KratipEffect(10) stops rocking once it passes one second, and
    /// KratipEffect(-1) resets it.
    /// </summary>
    private float timerShake = 0.0f;
    public AudioClip[] audioShakes;
    public AudioClip audioPayCoin;
    /// <summary>
    /// When true, the round waits for the open and close buttons instead of running on countTimer;
    /// loaded from DataManager in InitGame.
    /// </summary>
    private bool isManual = true;

    /// <summary>
    /// Manual mode: set by the open button and cleared at close; until it is set, AutoRandomDice
    /// forces roundNum to 99999.
    /// </summary>
    private bool isClickOpen = false;
    /// <summary>
    /// Manual round clock; reset by the open button and held still at roundNum 2 until the close
    /// button sets isClickClose.
    /// </summary>
    private float mnTimer = 0.0f;
    public Button btnMNOpen;

    public Button btnMNClose;
    private bool isClickClose = false;
    public AudioClip audioBgMusic;

    private int valMusic;
    private int valEfSound;
    /// <summary>
    /// Chip tier 1 to 3 that chooses which DataManager chip arrays fill myChips; during play it is
    /// only ever lowered, when the balance drops.
    /// </summary>
    private int levelChip = 1;

    /// <summary>
    /// Bets placed this round, one entry per accepted PayChips call; at the roll they move to
    /// pPayChipListTemp, which RepeatPayChips replays.
    /// </summary>
    private List<PlayerPayChip> pPayChipList = new List<PlayerPayChip>();
    private List<PlayerPayChip> pPayChipListTemp = new List<PlayerPayChip>();

    /// <summary>
    /// One chip button: id is what ChangeSelectedChipsByBtn takes, value is the stake it sets, and
    /// image and imageSelected are swapped to show the choice; text and value are overwritten per
    /// tier by SetSelectChipTextAndValue.
    /// </summary>
    [Serializable]
    public class MyChip
    {
        public int id;
        public Button btnChip;
        public Sprite image;
        public Sprite imageSelected;
        public int perVal;
        public int value;
        public string text;

        public MyChip(int cid, Button btn, Sprite img, Sprite imgsl, int percent, int val, string txt)
        {
            id = cid;
            btnChip = btn;
            image = img;
            imageSelected = imgsl;
            perVal = percent;
            value = val;
            text = txt;
        }
    }

    /// <summary>
    /// One accepted bet: player id, the channel or split-zone id sent by GetPlayerInput, and the
    /// stake; PayBackChip and RepeatPayChips work from these.
    /// </summary>
    [Serializable]
    public class PlayerPayChip
    {
        public int pid;
        public int cid;
        public int chips;

        public PlayerPayChip(int playerid, int channelid, int pchips)
        {
            pid = playerid;
            cid = channelid;
            chips = pchips;
        }
    }

    /// <summary>
    /// Chip buttons set in the inspector; SetSelectChipTextAndValue writes indexes 0 to 3, so it
    /// needs at least four entries.
    /// </summary>
    public MyChip[] myChips;

    public static GameManager instance = null;

    void Awake()
    {
        //Check if instance already exists
        if (instance == null)

            //if not, set instance to this
            instance = this;

        //If instance already exists and it's not this:
        else if (instance != this)

            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a GameManager.
            Destroy(gameObject);

        //Sets this to not be destroyed when reloading scene
        DontDestroyOnLoad(gameObject);

        // All three managers are read from this GameObject, so they must be attached beside this
        // script before InitGame runs.
        boardScript = GetComponent<BoardManager>();
        kratipScript = GetComponent<KratipManager>();
        playerScript = GetComponent<PlayerManager>();
        
        //Call the InitGame function to initialize the first level 
        InitGame();

        //Adv
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(DataManager.unityAdsId, false);
        }
        else
        {
            Debug.Log("Platform not supported");
        }
    }

    private static System.Action<ShowResult> af;

    //Initializes the game for each level.
    void InitGame()
    {
        // Board setup must come first, because the dice array is read from it on the next line.
        boardScript.SetupScene();
        dices = boardScript.allDice;
        kratipScript.KratipSetup();
        playerScript.PlayerSetup();

        // The saved coin total replaces whatever PlayerSetup gave the own player.
        playerScript.ownPlayer.chips = DataManager.GetPlayerCoin();

        // The player starts seated in seat 1, as a tap on that seat would sit them.
        playerScript.Sit(1, playerScript.ownPid);
        isSit = playerScript.isSit;
        txtPlayerCoin.text = playerScript.ownPlayer.chips.ToString("N0");

        // The tier is loaded before UpdatePlayUI, so StartChangeSelectChip fills the chip buttons
        // for the saved tier, lowering it if the balance no longer reaches it.
        levelChip = DataManager.GetChipLevel();

        UpdatePlayUI();
        panelMDGameOver.SetActive(false);

        highScore = DataManager.GetHighScore();
        isManual = DataManager.GetIsManual() == 1;
        maxTime = DataManager.GetOpenTimer();

        txtProfit.enabled = false;
        btnMNOpen.gameObject.SetActive(false);
        btnMNClose.gameObject.SetActive(false);

        // Manual mode starts idle: the open button appears after 1.5 s, and the shake sound plays
        // shortly after start.
        if (isManual)
        {
            Invoke("ShowBtnManual", 1.5f);
            Invoke("PlayShakeSound", 0.2f);
        }

        valMusic = DataManager.GetValBGMusic();
        valEfSound = DataManager.GetValEFSound();

        // Both loaders retry through Invoke until their singleton exists, so they work whichever
        // object starts first.
        LoadBgMusic();
        LoadAdmobInterstitial();
    }

    //Update is called every frame.
    void Update()
    {
        // The clock runs before input, so a touch in the same frame as the roll already sees
        // isOpenKT set and places no bet.
        AutoRandomDice();
        GetPlayerInput();
    }

    //RandomDice
    public void RandomDice()
    {
        int dicesLength = dices.Length;
        
        // Random.Range with int bounds excludes the upper bound, so each index falls in
        // 0..Length-1.
        numRnd1 = UnityEngine.Random.Range(0, dicesLength);
        numRnd2 = UnityEngine.Random.Range(0, dicesLength);
        numRnd3 = UnityEngine.Random.Range(0, dicesLength);
    }

    //SetupBoardValue
    public void SetupBoardValue()
    {
        // Must run after RandomDice; the board's scoring calls below leave profitChips and
        // winChips for RandomAndOpen to read.
        resultValues[0] = dices[numRnd1].value;
        resultValues[1] = dices[numRnd2].value;
        resultValues[2] = dices[numRnd3].value;

        kratipScript.goDiceShow1.GetComponent<SpriteRenderer>().sprite = dices[numRnd1].image;
        kratipScript.goDiceShow2.GetComponent<SpriteRenderer>().sprite = dices[numRnd2].image;
        kratipScript.goDiceShow3.GetComponent<SpriteRenderer>().sprite = dices[numRnd3].image;

        // The board is scored, then counted, then asked for its call text, which is read straight
        // after into txtResult.
        boardScript.CalculateResult(resultValues);
        boardScript.CountPointResult(resultValues);
        boardScript.CheckResultCallText();
        kratipScript.txtResult.text = boardScript.resultCallText;

        kratipScript.currentResult.rstDice1.GetComponent<SpriteRenderer>().sprite = dices[numRnd1].imgShow;
        kratipScript.currentResult.rstDice2.GetComponent<SpriteRenderer>().sprite = dices[numRnd2].imgShow;
        kratipScript.currentResult.rstDice3.GetComponent<SpriteRenderer>().sprite = dices[numRnd3].imgShow;

        int totalHistory = kratipScript.historyResults.Length;

        // gameCount was already incremented, so the first game writes slot 0. Until the history is
        // full, each game takes the next slot; after that every row shifts down one index and the
        // newest goes last. With 10 slots, the 11th game drops slot 0's row and writes slot 9.
        if(gameCount <= totalHistory)
        {
            int p = gameCount - 1;
            kratipScript.historyResults[p].rstDice1.GetComponent<SpriteRenderer>().sprite = dices[numRnd1].imgShow;
            kratipScript.historyResults[p].rstDice2.GetComponent<SpriteRenderer>().sprite = dices[numRnd2].imgShow;
            kratipScript.historyResults[p].rstDice3.GetComponent<SpriteRenderer>().sprite = dices[numRnd3].imgShow;
        }
        else
        {
            for (int i = 0; i < totalHistory - 1; i++)
            {
                kratipScript.historyResults[i].rstDice1.GetComponent<SpriteRenderer>().sprite = kratipScript.historyResults[i + 1].rstDice1.GetComponent<SpriteRenderer>().sprite;
                kratipScript.historyResults[i].rstDice2.GetComponent<SpriteRenderer>().sprite = kratipScript.historyResults[i + 1].rstDice2.GetComponent<SpriteRenderer>().sprite;
                kratipScript.historyResults[i].rstDice3.GetComponent<SpriteRenderer>().sprite = kratipScript.historyResults[i + 1].rstDice3.GetComponent<SpriteRenderer>().sprite;
            }
            int p = totalHistory - 1;
            kratipScript.historyResults[p].rstDice1.GetComponent<SpriteRenderer>().sprite = dices[numRnd1].imgShow;
            kratipScript.historyResults[p].rstDice2.GetComponent<SpriteRenderer>().sprite = dices[numRnd2].imgShow;
            kratipScript.historyResults[p].rstDice3.GetComponent<SpriteRenderer>().sprite = dices[numRnd3].imgShow;
        }

        kratipScript.ShowRstAndHistory(gameCount);

        // The finished round's bets become the repeat list only if any stake is still on the
        // board; a round with no bets keeps the previous repeat list.
        if (totalPayChips > 0)
        {
            pPayChipListTemp.Clear();
            for (int i = 0; i < pPayChipList.Count; i++)
            {
                pPayChipListTemp.Add(pPayChipList[i]);
            }
            pPayChipList.Clear();
        }
    }

    /// <summary>
    /// Refreshes the bet panel after sitting or rising. When seated, it re-reads ownPlayer, loads
    /// chip texts and values for the tier, and tries to select chip id 1; when not seated, it hides
    /// the panel and profit text and shows every chip unselected.
    /// </summary>
    public void UpdatePlayUI()
    {
        if (isSit)
        {
            ownPlayer = playerScript.ownPlayer;
            txtPlayerCoin.text = ownPlayer.chips.ToString("N0");
            StartChangeSelectChip();

            txtProfit.enabled = true;
            pnPlayObject.SetActive(true);

            // UpdateChipTypeUI ignores this if chip 1's value exceeds the balance, leaving the
            // earlier selection in place.
            ChangeSelectedChipsByBtn(1);
        }
        else
        {
            txtProfit.enabled = false;
            pnPlayObject.SetActive(false);

            ClearChipTypeUI();
        }
    }

    /// <summary>
    /// Rolls and reveals a round and settles the seated player: the profit text appears only when a
    /// stake was placed, and winChips is added to the balance, since the stake itself was already
    /// deducted in PayChips.
    /// </summary>
    public void RandomAndOpen()
    {
        gameCount++;
        RandomDice();
        SetupBoardValue();
        kratipScript.OpenKratip();

        // Setting isOpenKT stops new table bets and switches AutoRandomDice from shaking to
        // raising the kratip.
        isOpenKT = true;
        isCleared = false;

        if (isSit)
        {
            if (totalPayChips > 0)
            {
                if (boardScript.profitChips > 0)
                {
                    txtProfit.text = winString + boardScript.profitChips.ToString("N0");
                    txtProfit.color = Color.green;
                    txtProfit.enabled = true;
                }
                else if (boardScript.profitChips < 0)
                {
                    // A loss comes as negative profit, so it is negated to print a positive amount
                    // after loseString; -500 shows as loseString followed by 500.
                    txtProfit.text = loseString + (boardScript.profitChips * -1).ToString("N0");
                    txtProfit.color = Color.red;
                    txtProfit.enabled = true;
                }
                else
                {
                    txtProfit.text = drawString;
                    txtProfit.color = Color.white;
                    txtProfit.enabled = true;
                }
            }

            ownPlayer.chips = ownPlayer.chips + boardScript.winChips;
            txtPlayerCoin.text = ownPlayer.chips.ToString("N0");

            // The high score is the largest balance seen after any payout, saved as soon as it
            // rises.
            if (ownPlayer.chips > highScore)
            {
                highScore = ownPlayer.chips;
                DataManager.SaveHighScore(highScore);
            }

            // Below 1000 the balance is not saved here; ActivateGameOver runs two seconds later,
            // resets the balance to 10000 and saves that instead.
            if (ownPlayer.chips < 1000)
            {
                Invoke("ActivateGameOver", 2.0f);
            }
            else
            {
                DataManager.SavePlayerCoin(ownPlayer.chips);
            }
        }

        // The close button appears 4 s later, and mnTimer stops at roundNum 2 until it is pressed.
        if(isManual)
        {
            isClickClose = false;
            Invoke("ShowBtnMNClose", 4.0f);
        }
    }

    /// <summary>
    /// Takes back every stake before the roll: the whole totalPayChips returns to the balance, and
    /// the channels and log are emptied. Does nothing when not seated or while the dice are shown.
    /// </summary>
    public void ClearBoard()
    {
      if(!isSit || isOpenKT)
        {
            return;
        }

        ownPlayer.chips = ownPlayer.chips + totalPayChips;
        txtPlayerCoin.text = ownPlayer.chips.ToString("N0");
        boardScript.ClearChipsFromChannel();

        totalPayChips = 0;
        pPayChipList.Clear();
    }

    /// <summary>
    /// Plays one random clip from audioShakes if a SoundManager exists; it is called through Invoke
    /// by its string name, so renaming it breaks those calls.
    /// </summary>
    public void PlayShakeSound()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.RandomizeSfx(audioShakes);
        }
    }

    /// <summary>
    /// Ends a round: hides the dice and result, empties the board without refunding (the stake was
    /// settled at the roll), drops the chip tier if the balance fell, and reselects a chip the
    /// player can afford.
    /// </summary>
    public void CloseAndClear()
    {
        Invoke("PlayShakeSound", 0.2f);

        kratipScript.CloseKratip();
        kratipScript.HideResult();
        boardScript.ClearChipsFromChannel();
        totalPayChips = 0;

        txtProfit.text = "0";
        txtProfit.enabled = false;

        CheckAndChangeSelectChip();

        // If the chosen chip now costs more than the balance, it picks the last chip in myChips
        // whose value fits. If none fits at this tier, it lowers the tier again and retries; a
        // 1000 chip with 800 left switches to the largest chip worth at most 800.
        if (isSit && selectedChips > ownPlayer.chips)
        {
            int newSelectChip = FindChipIdByValue(ownPlayer.chips);
            if (newSelectChip != 0)
            {
                ChangeSelectedChipsByBtn(newSelectChip);
            }
            else
            {
                CheckAndChangeSelectChip();
                newSelectChip = FindChipIdByValue(ownPlayer.chips);
                ChangeSelectedChipsByBtn(newSelectChip);
            }
        }

        isOpenKT = false;
        isCleared = true;

        timeLeftClose = DataManager.timeToCloseKT;
        timeLeftOpen = DataManager.timeToOpenKT;

        // In manual mode the next round needs a new open click; the button returns after 1.5 s.
        if (isManual)
        {
            isClickOpen = false;
            Invoke("ShowBtnManual", 1.5f);
        }
    }

    //KratipEffect
    public void KratipEffect(int direction)
    {
        float speed = 14f;
        float scaleSpeed = 0.006f;
        float speedShake = 100f;
        float secondToShake = 1f;

        if (direction == -1)
        {
            // Resetting timerShake here is what lets the next shake run for its full second.
            timerShake = 0.0f;
            Vector3 current = kratipScript.kratipObj.transform.position;
            Vector3 target = new Vector3(0.0f, -0.1f, 0.0f);
            Vector3 scaleCurrent = kratipScript.kratipObj.transform.localScale;
            // Scale steps 0.006 per call rather than per second; at 60 calls a second, going from
            // 0.7 to 1.0 takes 50 calls.
            Vector3 scaleTo = new Vector3(scaleCurrent.x + scaleSpeed, scaleCurrent.y + scaleSpeed, scaleCurrent.z + scaleSpeed);
            if (current.y >= 0.0f)
            {
                // Translate moves 0.1 * 14 = 1.4 units per second downward; the y check stops it
                // once it passes 0, so it can end slightly below.
                kratipScript.kratipObj.transform.Translate(target * speed * Time.deltaTime);
            }

            if (scaleCurrent.x <= 1.0f)
            {
                kratipScript.kratipObj.transform.localScale = scaleTo;
            }
        }
        else if (direction == 1)
        {
            Vector3 current = kratipScript.kratipObj.transform.position;
            Vector3 target = new Vector3(0.0f, 0.1f, 0.0f);
            Vector3 scaleCurrent = kratipScript.kratipObj.transform.localScale;
            Vector3 scaleTo = new Vector3(scaleCurrent.x - scaleSpeed, scaleCurrent.y - scaleSpeed, scaleCurrent.z - scaleSpeed);
            if (current.y <= 2.95f)
            {
                kratipScript.kratipObj.transform.Translate(target * speed * Time.deltaTime);
            }

            if (scaleCurrent.x >= 0.7f)
            {
                kratipScript.kratipObj.transform.localScale = scaleTo;
            }
        }
        else if(direction == 10)
        {
            timerShake = timerShake + Time.deltaTime;

            if(timerShake < secondToShake)
            {
                Vector3 angles = kratipScript.kratipObj.transform.localEulerAngles;
                // localEulerAngles reports z in 0..360, so lowering past 0 wraps to about 359 and,
                // like raising past 30, falls to the last branch, which snaps z to 29.9 and flips
                // direction. At 100 degrees per second, one swing takes about 0.3 s.
                if (angles.z < 30.0f && shakeDirection == 1)
                {
                    Vector3 target = new Vector3(angles.x, angles.y, angles.z + (speedShake * Time.deltaTime));
                    kratipScript.kratipObj.transform.localEulerAngles = target;
                }
                else if (angles.z < 30.0f && shakeDirection == -1)
                {
                    Vector3 target = new Vector3(angles.x, angles.y, angles.z - (speedShake * Time.deltaTime));
                    kratipScript.kratipObj.transform.localEulerAngles = target;
                }
                else
                {
                    Vector3 target = new Vector3(angles.x, angles.y, 29.9f);
                    kratipScript.kratipObj.transform.localEulerAngles = target;
                    shakeDirection = shakeDirection * -1;
                }
            }
            else
            {
                // After one second the kratip is set upright, and this repeats each frame until
                // the shake window ends.
                kratipScript.kratipObj.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
            }
        }
        
    }


    //Boo La Darm
    public void AutoRandomDice()
    {
        countTimer += Time.deltaTime;
        // roundNum is taken before the wrap below, so the frame that reaches maxTime still sees 0
        // and can close the round.
        int roundNum = maxTime - (int)countTimer;

        if (countTimer >= maxTime)
        {
            countTimer = 0;
        }

        if(isManual)
        {
            // Manual rounds count down from 8; the clock freezes at 2 until the close button is
            // pressed, holding the open dice on screen.
            roundNum = 8 - (int)mnTimer;

            if (roundNum <= 2 && !isClickClose)
            {
                //Wait for player click
            }
            else
            {
                mnTimer += Time.deltaTime;
            }

            // With maxTime 10, the remainder of 99999 is 9, so the idle kratip shakes (and rests
            // after a second), while the roundNum < 10 test keeps the roll from firing.
            if(!isClickOpen)
            {
                roundNum = 99999;
            }
        }

        // The countdown shows only in auto mode, as roundNum - 5 seconds to the roll; roundNum 9
        // shows 4. Otherwise it reads 0.
        if (roundNum > 5 && !isManual)
        {
            txtTimer.text = (roundNum - 5).ToString();
        }
        else
        {
            txtTimer.text = "0";
        }

        if (!isOpenKT)
        {
            if (!isManual)
            {
                // With maxTime 10 this is roundNum 9 and 8 (10 mod 10 is 0 and fails); the
                // lowering band 7 and 6 uses fixed numbers, so another maxTime shifts only the
                // shake band.
                if (roundNum % maxTime < maxTime && roundNum % maxTime > maxTime - 3)
                {
                    KratipEffect(10);
                }
                else if (roundNum % maxTime < 8 && roundNum % maxTime > 5)
                {
                    KratipEffect(-1);
                }
            }
            else
            {
                // Manual mode uses a fixed 10: after the click, roundNum 8 shakes and 7 and 6
                // lower.
                if (roundNum % 10 < 10 && roundNum % 10 > 7)
                {
                    KratipEffect(10);
                }
                else if (roundNum % 10 < 8 && roundNum % 10 > 5)
                {
                    KratipEffect(-1);
                }
            }
        }
        else
        {
            // While open, roundNum 3 down to 0 raise the kratip; with maxTime 10 that covers the
            // seconds just before the close.
            if (roundNum % maxTime < 4)
            {
                KratipEffect(1);
            }
        }

        // The roll fires in the second where roundNum is 5, and the isOpenKT check limits it to
        // the first frame of that second.
        if (roundNum % maxTime == 5 && roundNum < 10)
        {
            if (!isOpenKT) RandomAndOpen();
        }
        else if (roundNum % maxTime == 1)
        {
            // In the second before the close, all three show sprites are set to the same dice
            // entry, index 3.
            kratipScript.goDiceShow1.GetComponent<SpriteRenderer>().sprite = dices[3].image;
            kratipScript.goDiceShow2.GetComponent<SpriteRenderer>().sprite = dices[3].image;
            kratipScript.goDiceShow3.GetComponent<SpriteRenderer>().sprite = dices[3].image;
        }
        else if (roundNum % maxTime == 0 && !isCleared)
        {
            CloseAndClear(); 
        }
    }

    /// <summary>
    /// Places one bet on channel or zone cid. It is refused when not seated, when countTimer's
    /// whole seconds are a multiple of 10 (with maxTime 10, the first second of each cycle), and
    /// when the stake is 0 or above the balance. isOpenKT is checked by GetPlayerInput, not here.
    /// </summary>
    public void PayChips(int cid, int chips)
    {
        if(!isSit)
        {
            return;
        }

        if((int)countTimer % 10 == 0)
        {
            return;
        }

        if (ownPlayer.chips < chips || chips == 0)
        {
            return;
        } 

        if (SoundManager.instance != null)
        {
            SoundManager.instance.PlaySingle(audioPayCoin);
        }

        // The stake leaves the balance now; winnings come back through boardScript.winChips at the
        // roll, and ClearBoard or PayBackChip refund it before then.
        ownPlayer.chips = ownPlayer.chips - chips;

        txtPlayerCoin.text = ownPlayer.chips.ToString("N0");

        boardScript.AddChipsToChannel(cid, chips);

        totalPayChips = totalPayChips + chips;
        // Each accepted call adds its own entry, so two taps on one channel give two entries.
        pPayChipList.Add(new PlayerPayChip(ownPlayer.id, cid, chips));
    }

    /// <summary>
    /// Re-places the last rolled round's bets. Current bets are refunded first, then each saved
    /// entry goes through PayChips, so entries the balance or the timer refuse are left out of the
    /// new log; pPayChipListTemp itself is unchanged.
    /// </summary>
    public void RepeatPayChips()
    {
        if(isOpenKT)
        {
            return;
        }

        ClearBoard();

        pPayChipList.Clear();

        for (int i = 0; i < pPayChipListTemp.Count; i++)
        {
            PayChips(pPayChipListTemp[i].cid, pPayChipListTemp[i].chips);
        }
    }

    /// <summary>
    /// Leaves the seat through playerScript, then copies its isSit and refreshes the panel, which
    /// hides the bet controls once the player is no longer seated.
    /// </summary>
    public void Separator()
    {
        if(!isSit)
        {
            return;
        }
        playerScript.Rise();
        isSit = playerScript.isSit;
        UpdatePlayUI();
    }
    
    /// <summary>
    /// Refunds and removes every logged bet of the own player, walking from the end so RemoveAt
    /// does not shift entries still to be visited.
    /// </summary>
    public void PayBackChip()
    {   
        if(!isSit)
        {
            return;
        }
        
        for (int i = pPayChipList.Count - 1; i >= 0; i--)
        {
            if(pPayChipList[i].pid == ownPlayer.id)
            {
                ownPlayer.chips = ownPlayer.chips + pPayChipList[i].chips;
                txtPlayerCoin.text = ownPlayer.chips.ToString("N0");

                boardScript.RemoveChipsFromChannel(pPayChipList[i].cid, pPayChipList[i].chips);
                totalPayChips = totalPayChips - pPayChipList[i].chips;

                pPayChipList.RemoveAt(i);

            }
        }
    }

    /// <summary>
    /// Same effect as PayBackChip.
    /// </summary>
    public void ResetPayChip()
    {
        PayBackChip();
    }

    /// <summary>
    /// Frames since the last accepted table tap; starting at 10 lets the first tap through.
    /// </summary>
    private int frameCount = 10;

    /// <summary>
    /// Reads only the first touch each frame. Inside the padded table box it places selectedChips
    /// on the zone under the finger; outside, it raycasts for seat tags PS1 to PS8 and seats the
    /// player if not already seated.
    /// </summary>
    public void GetPlayerInput()
    {
        frameCount = frameCount + 1;

        if (Input.touchCount > 0)
        {
            Touch t = Input.GetTouch(0);
            Debug.Log("Touch");
            Vector2 worldPosition = Camera.main.ScreenToWorldPoint(t.position);
            Debug.Log(worldPosition);

            // The box is the table grown by offsetCOuterSize on each side: x -3.5..3.5, y
            // -2.9..1.9.
            if (worldPosition.x > minX - offsetCOuterSize && worldPosition.x < maxX + offsetCOuterSize && worldPosition.y > minY - offsetCOuterSize && worldPosition.y < maxY + offsetCOuterSize)
            {
                if(isOpenKT)
                {
                    return;
                }
                // A held finger would bet every frame; this lets one bet through, then waits 10
                // frames.
                if(frameCount < 10)
                {
                    return;
                }
                // Zones are tested in order and the first match wins, so the narrow split zones
                // must stay before the six channels they overlap. The top-left split spans x
                // -1.7..-0.7, y 0.1..1.7, across the edge of channel 1 (x -3.3..-1.3) and channel
                // 2 (x -1.1..1.1), and sends 12.
                frameCount = 0;
                
                //Corner Topleft
                if (worldPosition.x > minX + channelSize - miniCSize && worldPosition.x < minX + channelSize + offsetCHSize + miniCSize && worldPosition.y > maxY - channelSize + miniCSize && worldPosition.y < maxY)
                {
                    PayChips(12, selectedChips);
                }
                //Corner Topright
                else if (worldPosition.x > maxX - channelSize - offsetCHSize - miniCSize && worldPosition.x < maxX - channelSize + miniCSize && worldPosition.y > maxY - channelSize + miniCSize && worldPosition.y < maxY)
                {
                    PayChips(23, selectedChips);
                }
                //Corner Bottomleft
                else if (worldPosition.x > minX + channelSize - miniCSize && worldPosition.x < minX + channelSize + offsetCHSize + miniCSize && worldPosition.y > minY && worldPosition.y < minY + channelSize - miniCSize)
                {
                    PayChips(45, selectedChips);
                }
                //Corner Bottomright
                else if (worldPosition.x > maxX - channelSize - offsetCHSize - miniCSize && worldPosition.x < maxX - channelSize + miniCSize && worldPosition.y > minY && worldPosition.y < minY + channelSize - miniCSize)
                {
                    PayChips(56, selectedChips);
                }
                //Corner Left
                else if (worldPosition.x > minX && worldPosition.x < minX + channelSize - miniCSize && worldPosition.y > minY + channelSize - miniCSize && worldPosition.y < maxY - channelSize + miniCSize)
                {
                    // Row splits span y -1.1..0.1, across the gap between the bottom row (top at
                    // -0.7) and the top row (bottom at -0.3); in the left column x runs -3.3..-1.7
                    // and the id is 14.
                    PayChips(14, selectedChips);
                }
                //Corner Horizontal
                else if (worldPosition.x > minX + channelSize + offsetCHSize + miniCSize && worldPosition.x < maxX - channelSize - offsetCHSize - miniCSize && worldPosition.y > minY + channelSize - miniCSize && worldPosition.y < maxY - channelSize + miniCSize)
                {
                    PayChips(25, selectedChips);
                }
                //Corner Right
                else if (worldPosition.x > maxX - channelSize + miniCSize && worldPosition.x < maxX && worldPosition.y > minY + channelSize - miniCSize && worldPosition.y < maxY - channelSize + miniCSize)
                {
                    PayChips(36, selectedChips);
                }
                //Corner <
                else if (worldPosition.x > minX - offsetCOuterSize && worldPosition.x < minX + miniCSize && worldPosition.y > maxY - channelSize + miniCSize && worldPosition.y < maxY - miniCSize)
                {
                    // The rim zones reach offsetCOuterSize past the table edge; this left one
                    // spans x -3.5..-2.9, y 0.1..1.3.
                    PayChips(13, selectedChips);
                }
                //Corner >
                else if (worldPosition.x > maxX - miniCSize && worldPosition.x < maxX + offsetCOuterSize && worldPosition.y > maxY - channelSize + miniCSize && worldPosition.y < maxY - miniCSize)
                {
                    PayChips(31, selectedChips);
                }
                //Corner [
                else if (worldPosition.x > minX - offsetCOuterSize && worldPosition.x < minX + miniCSize && worldPosition.y > minY + miniCSize && worldPosition.y < minY + channelSize - miniCSize)
                {
                    PayChips(46, selectedChips);
                }
                //Corner ]
                else if (worldPosition.x > maxX - miniCSize && worldPosition.x < maxX + offsetCOuterSize && worldPosition.y > minY + miniCSize && worldPosition.y < minY + channelSize - miniCSize)
                {
                    PayChips(64, selectedChips);
                }
                //Corner v
                else if (worldPosition.x > minX + channelSize - miniCSize && worldPosition.x < minX + channelSize && worldPosition.y > maxY - channelSize && worldPosition.y < maxY - channelSize + miniCSize)
                {
                    // The small zones that follow are 0.4-unit squares at the channels' inner
                    // corners; 15 spans x -1.7..-1.3, y -0.3..0.1, the bottom-right corner of
                    // channel 1.
                    PayChips(15, selectedChips);
                }
                //Corner vv
                else if (worldPosition.x > minX + channelSize + offsetCHSize && worldPosition.x < minX + channelSize + offsetCHSize + miniCSize && worldPosition.y > maxY - channelSize && worldPosition.y < maxY - channelSize + miniCSize)
                {
                    PayChips(24, selectedChips);
                }
                else if (worldPosition.x > maxX - channelSize - offsetCHSize - miniCSize && worldPosition.x < maxX - channelSize - offsetCHSize && worldPosition.y > maxY - channelSize && worldPosition.y < maxY - channelSize + miniCSize)
                {
                    PayChips(26, selectedChips);
                }
                else if (worldPosition.x > maxX - channelSize && worldPosition.x < maxX - channelSize + miniCSize && worldPosition.y > maxY - channelSize && worldPosition.y < maxY - channelSize + miniCSize)
                {
                    PayChips(35, selectedChips);
                }
                else if (worldPosition.x > minX + channelSize - miniCSize && worldPosition.x < minX + channelSize && worldPosition.y > minY + channelSize - miniCSize && worldPosition.y < minY + channelSize)
                {
                    PayChips(42, selectedChips);
                }
                else if (worldPosition.x > minX + channelSize + offsetCHSize && worldPosition.x < minX + channelSize + offsetCHSize + miniCSize && worldPosition.y > minY + channelSize - miniCSize && worldPosition.y < minY + channelSize)
                {
                    PayChips(51, selectedChips);
                }
                else if (worldPosition.x > maxX - channelSize - offsetCHSize - miniCSize && worldPosition.x < maxX - channelSize - offsetCHSize && worldPosition.y > minY + channelSize - miniCSize && worldPosition.y < minY + channelSize)
                {
                    PayChips(53, selectedChips);
                }
                else if (worldPosition.x > maxX - channelSize && worldPosition.x < maxX - channelSize + miniCSize && worldPosition.y > minY + channelSize - miniCSize && worldPosition.y < minY + channelSize)
                {
                    PayChips(62, selectedChips);
                }
                else if (worldPosition.x > minX - offsetCOuterSize && worldPosition.x < minX + miniCSize && worldPosition.y > maxY - miniCSize && worldPosition.y < maxY + offsetCOuterSize)
                {
                    // The last four split zones are the table's outer corners; 16 spans x
                    // -3.5..-2.9, y 1.3..1.9.
                    PayChips(16, selectedChips);
                }
                else if (worldPosition.x > maxX - miniCSize && worldPosition.x < maxX + offsetCOuterSize && worldPosition.y > maxY - miniCSize && worldPosition.y < maxY + offsetCOuterSize)
                {
                    PayChips(34, selectedChips);
                }
                else if (worldPosition.x > minX - offsetCOuterSize && worldPosition.x < minX + miniCSize && worldPosition.y > minY - offsetCOuterSize && worldPosition.y < minY + miniCSize)
                {
                    PayChips(43, selectedChips);
                }
                else if (worldPosition.x > maxX - miniCSize && worldPosition.x < maxX + offsetCOuterSize && worldPosition.y > minY - offsetCOuterSize && worldPosition.y < minY + miniCSize)
                {
                    PayChips(61, selectedChips);
                }
                //Channel Group
                else if (worldPosition.x > minX && worldPosition.x < minX + channelSize && worldPosition.y > maxY - channelSize && worldPosition.y < maxY)
                {
                    // Only a touch that misses every split zone reaches the channels: 1 to 3 on
                    // the top row (y -0.3..1.7) and 4 to 6 on the bottom row (y -2.7..-0.7), left
                    // to right. Touches in the gaps match nothing and place no bet.
                    PayChips(1, selectedChips);
                }
                else if (worldPosition.x > minX + channelSize + offsetCHSize && worldPosition.x < maxX - channelSize - offsetCHSize && worldPosition.y > maxY - channelSize && worldPosition.y < maxY)
                {
                    PayChips(2, selectedChips);
                }
                else if (worldPosition.x > maxX - channelSize && worldPosition.x < maxX && worldPosition.y > maxY - channelSize && worldPosition.y < maxY)
                {
                    PayChips(3, selectedChips);
                }
                else if (worldPosition.x > minX && worldPosition.x < minX + channelSize && worldPosition.y > minY && worldPosition.y < minY + channelSize)
                {
                    PayChips(4, selectedChips);
                }
                else if (worldPosition.x > minX + channelSize + offsetCHSize && worldPosition.x < maxX - channelSize - offsetCHSize && worldPosition.y > minY && worldPosition.y < minY + channelSize)
                {
                    PayChips(5, selectedChips);
                }
                else if (worldPosition.x > maxX - channelSize && worldPosition.x < maxX && worldPosition.y > minY && worldPosition.y < minY + channelSize)
                {
                    PayChips(6, selectedChips);
                }
            }
            else
            {
                // A zero direction tests just the touched point, returning the collider under it.
                RaycastHit2D hit = Physics2D.Raycast(worldPosition, Vector2.zero);

                if (hit)
                {
                    Debug.Log(hit.transform.gameObject.tag);
                    string touchTag = hit.transform.gameObject.tag;

                    // Seat taps pass player id 1, while the first seat in InitGame passes
                    // playerScript.ownPid.
                    if (!isSit)
                    {
                        if (touchTag.Equals("PS1"))
                        {
                            playerScript.Sit(1, 1);
                            isSit = playerScript.isSit;
                            UpdatePlayUI();

                        }
                        else if (touchTag.Equals("PS2"))
                        {
                            playerScript.Sit(2, 1);
                            isSit = playerScript.isSit;
                            UpdatePlayUI();
                        }
                        else if (touchTag.Equals("PS3"))
                        {
                            playerScript.Sit(3, 1);
                            isSit = playerScript.isSit;
                            UpdatePlayUI();
                        }
                        else if (touchTag.Equals("PS4"))
                        {
                            playerScript.Sit(4, 1);
                            isSit = playerScript.isSit;
                            UpdatePlayUI();
                        }
                        else if (touchTag.Equals("PS5"))
                        {
                            playerScript.Sit(5, 1);
                            isSit = playerScript.isSit;
                            UpdatePlayUI();
                        }
                        else if (touchTag.Equals("PS6"))
                        {
                            playerScript.Sit(6, 1);
                            isSit = playerScript.isSit;
                            UpdatePlayUI();
                        }
                        else if (touchTag.Equals("PS7"))
                        {
                            playerScript.Sit(7, 1);
                            isSit = playerScript.isSit;
                            UpdatePlayUI();
                        }
                        else if (touchTag.Equals("PS8"))
                        {
                            playerScript.Sit(8, 1);
                            isSit = playerScript.isSit;
                            UpdatePlayUI();
                        }
                    }
                    else
                    {
                        Debug.Log("You had already sit");
                    }
                }
            }

        }
    }

    /// <summary>
    /// Returns the array index of the chip with this id, or -1 when no chip has it.
    /// </summary>
    public int FindChipIndexById(int id)
    {
        return Array.FindIndex(myChips, c => c.id == id);
    }

    /// <summary>
    /// Scans every chip and keeps the last one whose value is at most val, returning its id, or 0
    /// if none fits. With values rising through the array, that is the largest affordable chip;
    /// values 100, 500, 1000 with val 700 give the 500 chip's id.
    /// </summary>
    public int FindChipIdByValue(int val)
    {
        int selected = 0;

        for (int i = 0; i < myChips.Length; i++)
        {
            if (myChips[i].value <= val)
            {
                selected = myChips[i].id;
            }
        }

        return selected;
    }

    /// <summary>
    /// Marks one chip as chosen and makes its value the stake, but only if the balance covers it;
    /// otherwise nothing changes, not even the sprites.
    /// </summary>
    private void UpdateChipTypeUI(int index)
    {
        if(myChips[index].value > ownPlayer.chips)
        {
            return;
        }

        for (int i = 0; i < myChips.Length; i++)
        {
            if(i == index)
            {
                myChips[i].btnChip.image.sprite = myChips[i].imageSelected;
                selectedChips = myChips[i].value;
            }
            else
            {
                myChips[i].btnChip.image.sprite = myChips[i].image;
            }
        }
    }

    /// <summary>
    /// Shows every chip unselected without changing selectedChips.
    /// </summary>
    private void ClearChipTypeUI()
    {
        for (int i = 0; i < myChips.Length; i++)
        {
            myChips[i].btnChip.image.sprite = myChips[i].image;
        }
    }

    /// <summary>
    /// Handler for chip buttons; the id goes through FindChipIndexById, so it must match a chip's
    /// id field.
    /// </summary>
    public void ChangeSelectedChipsByBtn(int id)
    {
        UpdateChipTypeUI(FindChipIndexById(id));
    }

    //PayMoney
    private void PayMoney(Vector2 position)
    {

    }

    /// <summary>
    /// Destroys this persistent object before loading, so it does not carry over into the lobby
    /// scene.
    /// </summary>
    public void BackToLobby()
    {
        Destroy(gameObject);
        Application.LoadLevel("lobbyScene");
    }

    /// <summary>
    /// Shows an interstitial if one is loaded and requests the next, or else a ready ad in the
    /// default zone; either way, the main scene loads a second later through Invoke.
    /// </summary>
    public void BackToMenu()
    {
        if (GoogleAdsManager.admobinstance != null && GoogleAdsManager.interstitial.IsLoaded())
        {
            GoogleAdsManager.admobinstance.ShowInterstitial();
            GoogleAdsManager.admobinstance.RequestInterstitial();
        }
        else
        {
            if (Advertisement.isReady(DataManager.unityDefaultZone))
            {
                Advertisement.Show(DataManager.unityDefaultZone, new ShowOptions() { resultCallback = result =>
                {
                    Debug.Log(result.ToString());
                }
                });
            }
        }

        Invoke("LoadMainScene", 1.0f);
    }

    /// <summary>
    /// Destroying first keeps this persistent object out of the main scene.
    /// </summary>
    private void LoadMainScene()
    {
        Destroy(gameObject);
        Application.LoadLevel("MainScene");
    }

    /// <summary>
    /// Toggles the history panel; isShowHistory starts true, so the first call hides it.
    /// </summary>
    public void SetShowHideStatic()
    {
        if(!isShowHistory)
        {
            historyGroup.SetActive(true);
            isShowHistory = true;
        }
        else
        {
            historyGroup.SetActive(false);
            isShowHistory = false;
        }
    }

    /// <summary>
    /// Retries every second until the ad manager singleton exists, then requests one interstitial.
    /// </summary>
    private void LoadAdmobInterstitial()
    {
        if (GoogleAdsManager.admobinstance != null)
        {
            GoogleAdsManager.admobinstance.RequestInterstitial();
        }
        else
        {
            Invoke("LoadAdmobInterstitial", 1.0f);
        }
    }

    /// <summary>
    /// Open button handler: mnTimer restarts, so the manual round begins at roundNum 8.
    /// </summary>
    public void ManualOpenKratip()
    {
        isClickOpen = true;
        mnTimer = 0.0f;
        btnMNOpen.gameObject.SetActive(false);
    }

    private void ShowBtnManual()
    {
        btnMNOpen.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Copies the tier's four labels and values into myChips and the button texts; an lv outside
    /// 1..3 changes nothing. selectedChips keeps its old value until a chip is reselected.
    /// </summary>
    private void SetSelectChipTextAndValue(int lv)
    {
        if (lv == 1)
        {
            myChips[0].text = DataManager.chipLv1Arr[0];
            myChips[1].text = DataManager.chipLv1Arr[1];
            myChips[2].text = DataManager.chipLv1Arr[2];
            myChips[3].text = DataManager.chipLv1Arr[3];

            myChips[0].btnChip.GetComponentInChildren<Text>().text = DataManager.chipLv1Arr[0];
            myChips[1].btnChip.GetComponentInChildren<Text>().text = DataManager.chipLv1Arr[1];
            myChips[2].btnChip.GetComponentInChildren<Text>().text = DataManager.chipLv1Arr[2];
            myChips[3].btnChip.GetComponentInChildren<Text>().text = DataManager.chipLv1Arr[3];

            myChips[0].value = DataManager.valChipLv1Arr[0];
            myChips[1].value = DataManager.valChipLv1Arr[1];
            myChips[2].value = DataManager.valChipLv1Arr[2];
            myChips[3].value = DataManager.valChipLv1Arr[3];
        }
        else if (lv == 2)
        {
            myChips[0].text = DataManager.chipLv2Arr[0];
            myChips[1].text = DataManager.chipLv2Arr[1];
            myChips[2].text = DataManager.chipLv2Arr[2];
            myChips[3].text = DataManager.chipLv2Arr[3];

            myChips[0].btnChip.GetComponentInChildren<Text>().text = DataManager.chipLv2Arr[0];
            myChips[1].btnChip.GetComponentInChildren<Text>().text = DataManager.chipLv2Arr[1];
            myChips[2].btnChip.GetComponentInChildren<Text>().text = DataManager.chipLv2Arr[2];
            myChips[3].btnChip.GetComponentInChildren<Text>().text = DataManager.chipLv2Arr[3];

            myChips[0].value = DataManager.valChipLv2Arr[0];
            myChips[1].value = DataManager.valChipLv2Arr[1];
            myChips[2].value = DataManager.valChipLv2Arr[2];
            myChips[3].value = DataManager.valChipLv2Arr[3];
        }
        else if (lv == 3)
        {
            myChips[0].text = DataManager.chipLv3Arr[0];
            myChips[1].text = DataManager.chipLv3Arr[1];
            myChips[2].text = DataManager.chipLv3Arr[2];
            myChips[3].text = DataManager.chipLv3Arr[3];

            myChips[0].btnChip.GetComponentInChildren<Text>().text = DataManager.chipLv3Arr[0];
            myChips[1].btnChip.GetComponentInChildren<Text>().text = DataManager.chipLv3Arr[1];
            myChips[2].btnChip.GetComponentInChildren<Text>().text = DataManager.chipLv3Arr[2];
            myChips[3].btnChip.GetComponentInChildren<Text>().text = DataManager.chipLv3Arr[3];

            myChips[0].value = DataManager.valChipLv3Arr[0];
            myChips[1].value = DataManager.valChipLv3Arr[1];
            myChips[2].value = DataManager.valChipLv3Arr[2];
            myChips[3].value = DataManager.valChipLv3Arr[3];
        }
    }

    /// <summary>
    /// Only lowers the tier: at tier 3 with valChipLv2Arr[0] ≤ balance &lt; valChipLv3Arr[0] it
    /// drops to 2, and below valChipLv2Arr[0] it drops to 1. Each drop is saved.
    /// </summary>
    private void CheckAndChangeSelectChip()
    {
        if (ownPlayer.chips < DataManager.valChipLv3Arr[0] && ownPlayer.chips >= DataManager.valChipLv2Arr[0] && levelChip > 2)
        {
            levelChip = 2;
            SetSelectChipTextAndValue(levelChip);
            DataManager.SaveChipLevel(levelChip);
        }
        else if (ownPlayer.chips < DataManager.valChipLv2Arr[0] && levelChip > 1)
        {
            levelChip = 1;
            SetSelectChipTextAndValue(levelChip);
            DataManager.SaveChipLevel(levelChip);
        }
    }

    /// <summary>
    /// Same lowering as CheckAndChangeSelectChip, but when no drop applies it still loads the
    /// current tier, so the buttons are filled when play starts.
    /// </summary>
    private void StartChangeSelectChip()
    {
        if (ownPlayer.chips < DataManager.valChipLv3Arr[0] && ownPlayer.chips >= DataManager.valChipLv2Arr[0] && levelChip > 2)
        {
            levelChip = 2;
            SetSelectChipTextAndValue(levelChip);
            DataManager.SaveChipLevel(levelChip);
        }
        else if (ownPlayer.chips < DataManager.valChipLv2Arr[0] && levelChip > 1)
        {
            levelChip = 1;
            SetSelectChipTextAndValue(levelChip);
            DataManager.SaveChipLevel(levelChip);
        }
        else
        {
            SetSelectChipTextAndValue(levelChip);
        }
    }

    /// <summary>
    /// Retries every two seconds until a SoundManager exists, then starts the music and applies the
    /// saved mute settings.
    /// </summary>
    private void LoadBgMusic()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.PlayBGMusic(audioBgMusic);
            SoundManager.instance.SetMuteBGMusic(valMusic);
            SoundManager.instance.SetMuteEFSound(valEfSound);
        }
        else
        {
            Invoke("LoadBgMusic", 2.0f);
        }
    }

    /// <summary>
    /// Close button handler: lets mnTimer move past roundNum 2.
    /// </summary>
    public void MNCloseKratip()
    {
        isClickClose = true;
        btnMNClose.gameObject.SetActive(false);
    }

    private void ShowBtnMNClose()
    {
        btnMNClose.gameObject.SetActive(true);
    }

    /// <summary>
    /// Runs two seconds after a payout leaves under 1000 chips: it hides the play panel, resets and
    /// saves the balance at 10000, then leaves through BackToMenu.
    /// </summary>
    private void ActivateGameOver()
    {
        pnPlayObject.SetActive(false);
        panelMDGameOver.SetActive(true);
        ownPlayer.chips = 10000;
        DataManager.SavePlayerCoin(ownPlayer.chips);
        Invoke("BackToMenu", 2.0f);
    }
}
