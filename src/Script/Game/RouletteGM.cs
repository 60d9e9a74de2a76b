/*
 * Drives one roulette table: a countdown for the betting window, the wheel spin, the
 * recent-results strip, and sending and restoring the player's bets. Update calls Timer each frame
 * only while TimerControl is false, and Start leaves it true, so the countdown only begins once
 * SetCurrentTime supplies elapsed time, recent results and any pending win. Timer closes betting
 * below ten seconds, auto-submits an unconfirmed bet, and at zero starts the spin and restarts the
 * countdown. OKBetButton hands off to the BetNumberCounter coroutine, which turns every BetCoinsR
 * in the scene into a "placeBet" socket message and keeps copies for ReplaceBetClick. LoadDataGets
 * rebuilds coins on the board from StoreDataQuitTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// Scene singleton: Instance is assigned in Start, so other scripts can only reach it through
/// Instance after this object's Start has run.
/// </summary>
public class RouletteGM : MonoBehaviour
{
    /// <summary>
    /// Set in Start to the most recently started RouletteGM; other scripts in the game reach this
    /// table through it.
    /// </summary>
    public static RouletteGM Instance;
    [Header("-------------------Game Objects----------------")]
    public GameObject Ball;
    /// <summary>
    /// Next winning number, written by SetNextNumber; Timer copies it into lastNumber when a spin
    /// starts.
    /// </summary>
    public int GetNumberToStop;
    public GameObject TargerPointFunRoulette;
    /// <summary>
    /// Length and order are set in the Inspector; nothing here reads them.
    /// </summary>
    public BoxCollider2D[] NumberColliders;

    [Header("------------------Timer Control-----------------")]
    public float time;
    public Image timerImage;
    /// <summary>
    /// Seconds elapsed in the current round, advanced by Time.deltaTime in Timer and reset to 0
    /// when the countdown reaches zero.
    /// </summary>
    public float timer;
    /// <summary>
    /// Chooses the countdown display: true writes "MM : SS" into TimerText, false drives the fill
    /// of timerImage.
    /// </summary>
    public bool TextTime;
    /// <summary>
    /// Index 0 is the colour while bets are open, index 1 the colour from ten seconds left; both
    /// entries must exist.
    /// </summary>
    public Color[] timerColor;
    public Color[] TimerTextColor;
    /// <summary>
    /// When true, Update skips Timer entirely, freezing the countdown.
    /// </summary>
    public bool TimerControl;
    /// <summary>
    /// Set by AnimationSpeed once the wheel animation speed drops below 0.4; cleared again when the
    /// countdown goes under ten seconds.
    /// </summary>
    public bool RotateStart = false;
    public GameObject timerAnimation;
    [Header("--------------------Animations---------------------")]
    public Animator WheelAnimation;
    public Animator TargetPointAnimation;
    public Animator TableAnimation;

    [Header("---------------Text & Buttons ---------------------")]
    public Text TimerText;
    public Text WinNumber;
    /// <summary>
    /// Win shown on the WinNumber label; TotalWinAmount is the value credited by TakeBetButton.
    /// </summary>
    public int WinAmount = 0;
    public int TotalWinAmount = 0;
    public Text TotalBetText;
    public Text ScoreText;
    public Text CreditError;
    /// <summary>
    /// Running total of chips staked this round; OKBetButton refuses to submit while it is zero or
    /// less.
    /// </summary>
    public float TotalAountOfBet=0;
    /// <summary>
    /// Only element 0 is checked by Last15NumberAddFunction; WhiteText and RedText are searched in
    /// full.
    /// </summary>
    public int[] GreenTexts;
    public int[] WhiteText;
    public int[] RedText;
    public Button QuitButton;
    public Button CancleBet;
    public Button OkBet;
    public Button TakeButton;
    /// <summary>
    /// Each of these three flags makes Update blink the matching button's sprite every frame until
    /// it is cleared.
    /// </summary>
    public bool TakeAniStart=false;
    public bool OkBetAniStart = false;
    public bool replaceAniStart = false;
    [Header("------------Win Last 15 Number ---------------------")]
    public Text[] LastDataStore;
    /// <summary>
    /// Ring of recent results, oldest first; AfterCompleteRotation shifts left and appends on the
    /// right. Must be at least as long as LastDataStore.
    /// </summary>
    public int[] Last15Numbers;

    [Header("------------------Center Animation ------------------")]
    public GameObject CenterImage;
    private int lastNumber;
    /// <summary>
    /// True once the current bet has been submitted; blocks a second submission and blocks
    /// CancleBetButton until TakeBetButton clears it.
    /// </summary>
    public bool OKBETCLICK = false;
    public BetCoinsR[] NumberOfBetCoins;
    /// <summary>
    /// Scratch strings for BetNumberCounter: Numbe holds one coin's "[n,n,...]" list, LastString
    /// the comma-joined JSON of all coins; both are nulled after use.
    /// </summary>
    string Numbe, LastString;
    /// <summary>
    /// Stake sum sent as betPoint; accumulated from the coins in BetNumberCounter and zeroed after
    /// each send, separate from TotalAountOfBet.
    /// </summary>
    private float totalBet=0;
    private float Speed = 0.1f;
    /// <summary>
    /// Set whenever betting should be closed: during the last ten seconds, after a bet is accepted
    /// and while an uncollected win is pending.
    /// </summary>
    public bool closeBetTime;
    public JSONObject BetNumbers = new JSONObject();
    /// <summary>
    /// Reused per coin in BetNumberCounter and cleared after each, so each coin yields its own
    /// small JSON object.
    /// </summary>
    public JSONObject TotalBet = new JSONObject();
    [Header("---------------------Replace Bet Control ---------------")]
    public Button ReplaceBetButton;
    public GameObject Prefeb;
    /// <summary>
    /// Records of the last submitted coins, one per BetCoinsR, used by ReplaceBetClick to put the
    /// same bet back on the board.
    /// </summary>
    public GameObject[] ReplaceBetCoins;
    [Header("----------------------------- Wheels Position ----------------")]
    public RectTransform Wheel;
    /// <summary>
    /// Z rotation per result number, indexed by a result value in SetCurrentTime, so it needs an
    /// entry for every number the results string can hold.
    /// </summary>
    public float[] WheelPostions;
    /// <summary>
    /// Normal and selected sprite pairs swapped by the three blinking button routines.
    /// </summary>
    public Sprite NormalTake, SelectTake, NormalOkBet, SelectOkBet, Normalcancle, Selectcancle;
    private float TakeTimer = 0f;
    private float OKBUttonTimer = 0f;
    private float ReplaceTimer = 0f;
    [Header("------------------------Bet Management--------------------------")]
    public List<UserDataWheelGame> StoreDataQuitTime;
    public int TotalBetsGets;
    /// <summary>
    /// Board anchor objects that LoadDataGets parents restored coins under; the index used per bet
    /// type is fixed in that method.
    /// </summary>
    public GameObject[] Numbers, Others, Side, Down, Center, Row, SixLine, Zeros;
    public GameObject CloneCoinPrefeb;
    private GameObject PoistionObj;
    /// <summary>
    /// Filled by SetCurrentTime from the server's results string; its element 14 selects the wheel
    /// rotation.
    /// </summary>
    private int[] NumberArray = new int[15];
    /// <summary>
    /// Handle to the running AnimationSpeed coroutine so Timer can stop it once under ten seconds
    /// remain.
    /// </summary>
    private IEnumerator AnimationSpeedRoutine;
    // Start is called before the first frame update
    void Start()
    {
        // Assigned here rather than in Awake, so calls through Instance from other scripts' Awake
        // would find no table yet.
        Instance = this;
        QuitButton.onClick.AddListener(QuitClick);
        CancleBet.onClick.AddListener(CancleBetButton);
        OkBet.onClick.AddListener(OKBetButton);
        TakeButton.onClick.AddListener(TakeBetButton);
        ReplaceBetButton.onClick.AddListener(ReplaceBetClick);
        // Paints the Inspector-set Last15Numbers before the server sends real results.
        Last15NumberAddFunction();
        CenterImage.GetComponent<Animator>().speed = 0.5f;
        // The centre animation stays off until the countdown first reaches zero.
        CenterImage.GetComponent<Animator>().enabled = false;
        // Keeps the countdown frozen until SetCurrentTime starts it with server time.
        TimerControl = true;
        CreditError.text = HintManager.Instance.Minimum;
        ScoreText.text = DataManager.Instance.creditPoint.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        // Timer only advances while TimerControl is false; SetCurrentTime is what clears it.
        if (!TimerControl)
        {
            Timer();
        }
        if (TakeAniStart)
        {
            TakeButtonsAnimation();
        }
        if (OkBetAniStart)
        {
            OkButtonsAnimation();
        }
        if (replaceAniStart)
        {
            ReplaceButtonsAnimation();
        }
    }
    public void TotalUpdate()
    {
        TotalBetText.text = TotalAountOfBet.ToString();
    }
    public void WinAmountUpdate()
    {
        WinNumber.text = WinAmount.ToString();
    }
    /// <summary>
    /// Colours each recent-result label by which list its number is in. Checks run green, white,
    /// red, then the literal 37, and a later match overwrites an earlier one, so 37 always shows as
    /// green "00". A number in none of the lists leaves that label's text and colour unchanged.
    /// Indexes Last15Numbers by LastDataStore's length.
    /// </summary>
    public void Last15NumberAddFunction()
    {
        for (int b = 0; b < LastDataStore.Length; b++)
        {
            if (Last15Numbers[b] == GreenTexts[0])
            {
                LastDataStore[b].text = Last15Numbers[b].ToString();
                LastDataStore[b].color = Color.green;
            }
            for (int r = 0; r < WhiteText.Length; r++)
            {
                if (Last15Numbers[b] == WhiteText[r])
                {
                    LastDataStore[b].text = Last15Numbers[b].ToString();
                    LastDataStore[b].color = Color.white;
                }
            }
            for (int m = 0; m < RedText.Length; m++)
            {
                if (Last15Numbers[b] == RedText[m])
                {
                    LastDataStore[b].text = Last15Numbers[b].ToString();
                    LastDataStore[b].color = Color.red;
                }
            }
            if (Last15Numbers[b] == 37)
            {
                LastDataStore[b].text = "00";
                LastDataStore[b].color = Color.green;
            }
        }
    }
    /// <summary>
    /// Starts the spin: both animators at speed 1, then AnimationSpeed slows them; the credit label
    /// is refreshed because a spin follows a bet.
    /// </summary>
    public void RotetaBall()
    {
        WheelAnimation.enabled = true;
        TargetPointAnimation.enabled = true;
        WheelAnimation.speed = 1;
        TargetPointAnimation.speed = 1;
        AnimationSpeedRoutine = AnimationSpeed();
        StartCoroutine(AnimationSpeedRoutine);
        ScoreText.text = DataManager.Instance.creditPoint.ToString();
    }
    /// <summary>
    /// Every 0.9 seconds cuts the wheel speed by 0.1 and the target point by 0.08, until the wheel
    /// is no longer above 0.3. From 1.0 that takes about seven steps (around 6.3 seconds), leaving
    /// the target point near 0.44, faster than the wheel. RotateStart flips on when the wheel first
    /// falls below 0.4.
    /// </summary>
    IEnumerator AnimationSpeed()
    {
        while (WheelAnimation.speed > 0.3f)
        {
            yield return new WaitForSeconds(0.9f);
            WheelAnimation.speed -= 0.1f;
            TargetPointAnimation.speed -= 0.08f;
            if (WheelAnimation.speed < 0.4)
            {
                RotateStart = true;
            }
        }
    }
    /// <summary>
    /// Runs every frame while the countdown is live. SetTimer is the time left, for example time 60
    /// and timer 45 give 15: text "00 : 15", or a fill of 1 - 15/60 = 0.75. The 15- and 10-second
    /// actions run only on frames whose remaining time lands inside their tenth-of-a-second window;
    /// everything under ten seconds repeats every frame until the round resets.
    /// </summary>
    public void Timer()
    {
        // While a win is waiting to be taken, betting stays closed and the label shows the total
        // win instead of 0.
        if (TakeAniStart)
        {
            closeBetTime = true;
            WinNumber.text = TotalWinAmount.ToString();
        }
        else
        {
            WinNumber.text = "0";
        }
        timer += Time.deltaTime;
        float SetTimer = time - timer;
        if (TextTime)
        {
            // The remaining time is cut to whole seconds before splitting, so 75.8 seconds shows
            // as "01 : 15".
            string Mins = ((int)SetTimer / 60).ToString("00");
            string Secs = ((int)SetTimer % 60).ToString("00");
            TimerText.text = Mins + " : " + Secs;
        }
        else
        {
            // The image fills from 0 to 1 as the round runs out.
            float givenTimer = 1.0f - (SetTimer / time);
            timerImage.fillAmount = givenTimer;
            timerImage.color = timerColor[0];
        }
        if (SetTimer < 15.1 && SetTimer > 15)
        {
            timerAnimation.SetActive(true);

        }
        // Ten seconds out, the replace option is withdrawn and only the OK button remains.
        if (SetTimer < 10.1 && SetTimer > 10)
        {
            ReplaceBetButton.gameObject.SetActive(false);
            OkBet.gameObject.SetActive(true);
            timerAnimation.SetActive(false);
        }
        if (SetTimer < 10)
        {
            // Stops the wheel slow-down coroutine so it cannot flip RotateStart during the closed
            // period.
            if (AnimationSpeedRoutine != null)
            {
                StopCoroutine(AnimationSpeedRoutine);
            }
            RotateStart = false;
            timerImage.color = timerColor[1];
            closeBetTime = true;
            CreditError.text = HintManager.Instance.BetTimeOver;
            TimerText.color = TimerTextColor[1];
            // An unsubmitted stake is sent automatically; OKBetButton sets OKBETCLICK, so this
            // fires only once per round.
            if (!OKBETCLICK)
            {
                if (TotalAountOfBet > 0)
                {
                    OKBetButton();
                }
            }
            // Clears result animations and the board through BetsystemR unless it reports a reset
            // animation in progress.
            if (!BetsystemR.Instance.isResetAnimation)
            {
                BetsystemR.Instance.ResultAnimationClose();
                BetsystemR.Instance.BetReset(false);

            }
        }
        // End of round: spin the wheel, move the ball onto the target point, record the result as
        // lastNumber and restart the countdown from zero. TimerControl is set true and then false
        // again within this block, so the next round counts down without a pause.
        if (SetTimer < 0)
        {
            TimerControl = true;
            RotetaBall();
            timer = 0;
            Ball.transform.parent = TargerPointFunRoulette.transform;
            Ball.GetComponent<RectTransform>().localPosition = new Vector3(273, 32, 6);
            gameObject.SetActive(true);
            // lastNumber is what AfterCompleteRotation later appends to the recent results.
            lastNumber = GetNumberToStop;
            CenterImage.GetComponent<Animator>().enabled = true;
            CreditError.text = HintManager.Instance.ForAmusement;
            TimerText.color = TimerTextColor[0];
            timer = 0;
            TimerControl = false;
            SoundManager.Instance.WheelSoundPlay();
        }
    }
    /// <summary>
    /// Shifts the results left one place and appends lastNumber. For example [3,7,...,22] becomes
    /// [7,...,22,lastNumber]; the oldest entry is dropped. Then repaints the labels.
    /// </summary>
    public void AfterCompleteRotation()
    {

        for (int b = 0; b < Last15Numbers.Length; b++)
        {
            if (b == Last15Numbers.Length - 1)
            {
                Last15Numbers[b] = lastNumber;
            }
            else
            {
                Last15Numbers[b] = Last15Numbers[b + 1];
            }
        }
        Last15NumberAddFunction();
    }
    /// <summary>
    /// Tells the server this user is leaving the roulette room, then loads the "Main" scene.
    /// </summary>
    public void QuitClick()
    {
        JSONObject LeaveRoom = new JSONObject();
        LeaveRoom.AddField("gameName", DataManager.Instance.roulette);
        LeaveRoom.AddField("userId", DataManager.Instance.id);
        TestSocketIO.Instance.SendData("leaveRoom", LeaveRoom);
        SceneManager.LoadScene("Main");
    }
    /// <summary>
    /// Submits the bet. Nothing happens with no stake. On the first call per round, it drops the
    /// previous round's replace records, sends the bet through BetNumberCounter and stops the
    /// OK/cancel blinking. Betting is then closed and OKBETCLICK set, so repeat presses only
    /// refresh the message.
    /// </summary>
    public void OKBetButton()
    {
        if (TotalAountOfBet > 0)
        {
            if (!OKBETCLICK)
            {
                if (ReplaceBetCoins.Length > 0)
                {
                    for (int R = 0; R < ReplaceBetCoins.Length; R++)
                    {
                        Destroy(ReplaceBetCoins[R]);
                    }
                    ReplaceBetCoins = new GameObject[0];

                }
                StartCoroutine(BetNumberCounter());
                OkBetAniStart = false;
                OkBet.GetComponent<Image>().sprite = NormalOkBet;
                CancleBet.GetComponent<Image>().sprite = Normalcancle;
            }
            closeBetTime = true;
            OKBETCLICK = true;
            CreditError.text = HintManager.Instance.BetAccepted;

        }
    }
    /// <summary>
    /// Builds and sends the bet message. Every BetCoinsR in the scene becomes one entry such as
    /// {"Split":[1,2],"amount":10}, and a ReplaceBetStore copy of it is kept. Entries are
    /// comma-joined inside brackets and wrapped with playerId, gameName and betPoint. Then it waits
    /// 0.3 seconds and emits "placeBet". With no coins the position list is "[]".
    /// </summary>
    IEnumerator BetNumberCounter()
    {
        // Scene-wide search, so every active BetCoinsR counts as part of this bet, wherever it
        // sits.
        NumberOfBetCoins = FindObjectsOfType<BetCoinsR>();
        ReplaceBetCoins = new GameObject[NumberOfBetCoins.Length];
        string FinalString;
        for (int B = 0; B < NumberOfBetCoins.Length; B++)
        {

            GameObject RBet = Instantiate(Prefeb, gameObject.transform.position, Quaternion.identity);
            RBet.GetComponent<ReplaceBetStore>().CurrentOBjects = NumberOfBetCoins[B].Current;
            RBet.GetComponent<ReplaceBetStore>().Prefeb = NumberOfBetCoins[B].Prefeb;
            RBet.GetComponent<ReplaceBetStore>().Amount = NumberOfBetCoins[B].AmountofCoin;
            ReplaceBetCoins[B] = RBet;
            // Numbe starts null, and C# string concatenation treats null as empty, so the first
            // coin yields "[...]" with no prefix.
            Numbe += "[";

            for (int i = 0; i < NumberOfBetCoins[B].BetOnNumber.Length; i++)
            {
                int Numb = NumberOfBetCoins[B].BetOnNumber[i];
                Numbe += Numb;
                if (i != NumberOfBetCoins[B].BetOnNumber.Length - 1)
                {
                    Numbe += ",";
                }
            }

            Numbe += "]";
            totalBet += NumberOfBetCoins[B].AmountofCoin;
            TotalBet.AddField(NumberOfBetCoins[B].BetSetName, Numbe);
            TotalBet.AddField("amount", NumberOfBetCoins[B].AmountofCoin);
            // The number list was added as a string, so it is serialised in quotes. Stripping the
            // quote next to each bracket turns {"Split":"[1,2]"} into {"Split":[1,2]}, a real JSON
            // array. This relies on no other value starting with "[" or ending with "]".
            string BetJsonString = TotalBet.ToString().Replace("\"[", "[").Replace("]\"", "]");
            LastString += BetJsonString;
            if (B != NumberOfBetCoins.Length - 1)
            {
                LastString += ",";

            }
            // TotalBet is reused, so it is cleared and Numbe reset before the next coin.
            TotalBet.Clear();
            Numbe = null;
        }

        yield return new WaitForSeconds(0.3f);
        FinalString = "[" + LastString + "]";
        if (FinalString != "null")
        {
            JSONObject DataString = new JSONObject();
            DataString.AddField("playerId", DataManager.Instance.id);
            DataString.AddField("gameName", DataManager.Instance.roulette);
            DataString.AddField("position", FinalString);
            DataString.AddField("betPoint", totalBet);
            // Same quote stripping as per coin, so "position" holds the array of bet objects
            // rather than a string of it.
            string FinalJsonString = DataString.ToString().Replace("\"[", "[").Replace("]\"", "]");
            Debug.Log(FinalJsonString);

            // The edited text is parsed back into a JSONObject because SendData takes an object,
            // not a string.
            JSONObject BetData = new JSONObject(FinalJsonString);
            TestSocketIO.Instance.SendData("placeBet", BetData);

        }
        // Clears the accumulators so the next submission starts empty.
        LastString = null;
        totalBet = 0;
    }
    /// <summary>
    /// Cancels an unsubmitted bet: BetsystemR clears the board and the stake total drops to zero.
    /// After OK has been pressed it does nothing.
    /// </summary>
    public void CancleBetButton()
    {
        if (!OKBETCLICK)
        {
            BetsystemR.Instance.BetReset(true);
            TotalAountOfBet = 0;
            TotalUpdate();
            OkBetAniStart = false;
            OkBet.GetComponent<Image>().sprite = NormalOkBet;
            CancleBet.GetComponent<Image>().sprite = Normalcancle;
        }
    }
    /// <summary>
    /// Credits a pending win to the player and reopens betting: clears the win and OKBETCLICK,
    /// stops the blinking and resets the board without the cancel flag. Does nothing when no win is
    /// pending.
    /// </summary>
    public void TakeBetButton()
    {
        if (TotalWinAmount > 0)
        {
            SoundManager.Instance.TakeRoulletSoundPlay();
            DataManager.Instance.creditPoint += TotalWinAmount;
            ScoreText.text = DataManager.Instance.creditPoint.ToString();
            TakeAniStart = false;
            closeBetTime = false;
            TakeButton.GetComponent<Image>().sprite = NormalTake;
            TotalWinAmount = 0;
            WinAmount = 0;
            WinAmountUpdate();
            OKBETCLICK = false;
            BetsystemR.Instance.BetReset(false);
        }
    }
    public void MoneyAdd()
    {

    }

    /// <summary>
    /// Stores the winning number that the next spin records as lastNumber.
    /// </summary>
    public void SetNextNumber(int Number)
    {
        GetNumberToStop = Number;
    }
    /// <summary>
    /// Syncs this table with the server. timer becomes TimeLeft minus 2, so with time 60 and
    /// TimeLeft 30 the countdown shows 60 - 28 = 32 seconds left; at 50 or more betting is closed.
    /// Numbers is a bracketed list, quoted or not, of at least 15 integers, reversed before use. A
    /// positive TakeAmount starts a pending win.
    /// </summary>
    public void SetCurrentTime(float TimeLeft, string Numbers, int TakeAmount)
    {
        if (TimeLeft < 50)
        {

            timer = TimeLeft - 2f;
            TimerControl = false;
            closeBetTime = false;

        }
     
         else
        {
            timer = TimeLeft - 2f;
            TimerControl = false;
            closeBetTime = true;
        }
        Debug.Log("Numebr -- " + Numbers);
        // Strips brackets and quotes so "[\"5\",\"12\"]" and "[5,12]" both become "5,12";
        // int.Parse throws a FormatException on any leftover non-numeric entry.
        Numbers = Numbers.Replace("[", "").Replace("]", "").Replace("\"", "");
        NumberArray = System.Array.ConvertAll(Numbers.Split(','), int.Parse);
        // After reversing, index 0 holds the last number in the server's list; the copy then needs
        // Last15Numbers to be at least as long as this array.
        System.Array.Reverse(NumberArray);
        for(int i = 0; i < NumberArray.Length; i++)
        {
            Last15Numbers[i] = NumberArray[i];
        }
        Last15NumberAddFunction();
        // A pending win keeps betting closed until TakeBetButton collects it, overriding the open
        // state set above.
        if(TakeAmount>0)
        {
            TakeAniStart = true;
            closeBetTime = true;
            WinAmount = TakeAmount;
            TotalWinAmount = TakeAmount;
            WinAmountUpdate(); 
        }
        // Element 14 of the reversed array (the first entry the server sent, when it sends 15)
        // picks the wheel's Z angle from WheelPostions.
        Wheel.transform.localRotation = Quaternion.Euler(65, 0, WheelPostions[NumberArray[14]]);
    }

    /// <summary>
    /// Restarts the countdown from zero with betting open.
    /// </summary>
    void WaitForSecFunction()
    {
        TimerControl = false;
        closeBetTime = false;
        timer = 0;
    }
    /// <summary>
    /// Puts the previous round's bet back: each stored record replays itself through
    /// ReplaceBetStore and is destroyed. The list is emptied, so a second click replaces nothing,
    /// and the OK button takes the replace button's place.
    /// </summary>
    public void ReplaceBetClick()
    {
        for (int R = 0; R < ReplaceBetCoins.Length; R++)
        {
            ReplaceBetCoins[R].GetComponent<ReplaceBetStore>().ReplaceBetClick();
            Destroy(ReplaceBetCoins[R]);
        }
        ReplaceBetCoins = new GameObject[0];
        ReplaceBetButton.gameObject.SetActive(false);
        OkBet.gameObject.SetActive(true);
        replaceAniStart = false;
        ReplaceBetButton.GetComponent<Image>().sprite = NormalOkBet;
    }
    /// <summary>
    /// Blinks the take button on a 1.4-second cycle: selected sprite for the first 0.7 seconds,
    /// normal for the rest, then the timer wraps to 0.
    /// </summary>
    public void TakeButtonsAnimation()
    {
        TakeTimer += Time.deltaTime;
        if (TakeTimer > 0.7f)
        {
            TakeButton.GetComponent<Image>().sprite = NormalTake;
        }
        else
        {
            TakeButton.GetComponent<Image>().sprite = SelectTake;
        }
        if (TakeTimer > 1.4f)
        {
            TakeTimer = 0;
        }
    }
    /// <summary>
    /// Same 1.4-second blink as the take button, applied to OK and cancel together so they flash in
    /// step.
    /// </summary>
    public void OkButtonsAnimation()
    {
        OKBUttonTimer += Time.deltaTime;
        if (OKBUttonTimer > 0.7f)
        {
            OkBet.GetComponent<Image>().sprite = NormalOkBet;
            CancleBet.GetComponent<Image>().sprite = Normalcancle;
        }
        else
        {
            OkBet.GetComponent<Image>().sprite = SelectOkBet;
            CancleBet.GetComponent<Image>().sprite = Selectcancle;
        }
        if (OKBUttonTimer > 1.4f)
        {
            OKBUttonTimer = 0;
        }
    }
    /// <summary>
    /// Same blink for the replace button, reusing the OK button sprites.
    /// </summary>
    public void ReplaceButtonsAnimation()
    {
        ReplaceTimer += Time.deltaTime;
        if (ReplaceTimer > 0.7f)
        {
            ReplaceBetButton.GetComponent<Image>().sprite = NormalOkBet;
        }
        else
        {
            ReplaceBetButton.GetComponent<Image>().sprite = SelectOkBet;

        }
        if (ReplaceTimer > 1.4f)
        {
            ReplaceTimer = 0;
        }
    }
    #region DataAPICalls
    /// <summary>
    /// Rebuilds saved bets on the board. For each of the first TotalBetsGets records a coin clone
    /// is put under the "Text" child of the board object for that bet type, centred there, scaled
    /// 1.5, labelled with the amount, and added to TotalAountOfBet. A record whose name or split
    /// pair matches no branch is skipped and adds nothing to the total.
    /// </summary>
    public void LoadDataGets()
    {
        for (int i = 0; i < TotalBetsGets; i++)
        {
            #region SplitBetData  
            //////////////////////Split Bet Place Board///////////////////////////////////////   
            if (StoreDataQuitTime[i].CoinPostionName == "Split")
            {
                // Zero splits are checked before the general rules, so the 0 and 1 pair goes to
                // Zeros[1] rather than Side[0].
                if (StoreDataQuitTime[i].CoinPostionPlace1 == 37 && StoreDataQuitTime[i].CoinPostionPlace2 == 0) //////////////for splitBet places 00 and 0
                {
                    GameObject Clone = Instantiate(CloneCoinPrefeb, Zeros[0].transform.position, Quaternion.identity);
                    // Reparenting keeps the world position, so localPosition is zeroed next to
                    // centre the coin on the Text child.
                    Clone.transform.parent = Zeros[0].transform.Find("Text");
                    PoistionObj = Clone;
                    Clone.transform.localPosition = new Vector3(0, 0, 0);
                    Clone.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    // Child 0 of the coin clone must carry a Text component, which shows the
                    // restored amount.
                    PoistionObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = StoreDataQuitTime[i].Amount.ToString();
                    TotalAountOfBet = TotalAountOfBet + StoreDataQuitTime[i].Amount;
                    TotalUpdate();
                }
               else if (StoreDataQuitTime[i].CoinPostionPlace1 == 0 && StoreDataQuitTime[i].CoinPostionPlace2 == 1) //////////////for splitBet places 0 and 1
                {
                    GameObject Clone = Instantiate(CloneCoinPrefeb, Zeros[1].transform.position, Quaternion.identity);
                    Clone.transform.parent = Zeros[1].transform.Find("Text");
                    PoistionObj = Clone;
                    Clone.transform.localPosition = new Vector3(0, 0, 0);
                    Clone.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    PoistionObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = StoreDataQuitTime[i].Amount.ToString();
                    TotalAountOfBet = TotalAountOfBet + StoreDataQuitTime[i].Amount;
                    TotalUpdate();

                }
                else if (StoreDataQuitTime[i].CoinPostionPlace1 == 37 && StoreDataQuitTime[i].CoinPostionPlace2  == 3) //////////////for splitBet places 00 and 3
                {
                    GameObject Clone = Instantiate(CloneCoinPrefeb, Zeros[3].transform.position, Quaternion.identity);
                    Clone.transform.parent = Zeros[3].transform.Find("Text");
                    PoistionObj = Clone;
                    Clone.transform.localPosition = new Vector3(0, 0, 0);
                    Clone.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    PoistionObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = StoreDataQuitTime[i].Amount.ToString();
                    TotalAountOfBet = TotalAountOfBet + StoreDataQuitTime[i].Amount;
                    TotalUpdate();
                }
                else if (StoreDataQuitTime[i].CoinPostionPlace2 == StoreDataQuitTime[i].CoinPostionPlace1 + 1) //////////////for splitBet places 0 and 1,2 and 3 and side
                {
                    GameObject Clone = Instantiate(CloneCoinPrefeb, Side[StoreDataQuitTime[i].CoinPostionPlace1].transform.position, Quaternion.identity);
                    Clone.transform.parent = Side[StoreDataQuitTime[i].CoinPostionPlace1].transform.Find("Text");
                    PoistionObj = Clone;
                    Clone.transform.localPosition = new Vector3(0, 0, 0);
                    Clone.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    PoistionObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = StoreDataQuitTime[i].Amount.ToString();
                    TotalAountOfBet = TotalAountOfBet + StoreDataQuitTime[i].Amount;
                    TotalUpdate();
                }
                else if (StoreDataQuitTime[i].CoinPostionPlace2 == StoreDataQuitTime[i].CoinPostionPlace1 + 3) //////////////for splitBet places 0 and 1,2 and 3 and down
                {
                    GameObject Clone = Instantiate(CloneCoinPrefeb, Down[StoreDataQuitTime[i].CoinPostionPlace1].transform.position, Quaternion.identity);
                    Clone.transform.parent = Down[StoreDataQuitTime[i].CoinPostionPlace1].transform.Find("Text");
                    PoistionObj = Clone;
                    Clone.transform.localPosition = new Vector3(0, 0, 0);
                    Clone.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    PoistionObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = StoreDataQuitTime[i].Amount.ToString();
                    TotalAountOfBet = TotalAountOfBet + StoreDataQuitTime[i].Amount;
                    TotalUpdate();
                }

            }////////////////////////Tiro Bet Place board//////////////////////////////////////////          
            else if (StoreDataQuitTime[i].CoinPostionName == "Tiro")
            {
                // Tiro bets have a single fixed spot, Zeros[2], whatever their place values.
                GameObject Clone = Instantiate(CloneCoinPrefeb, Zeros[2].transform.position, Quaternion.identity);
                Clone.transform.parent = Zeros[2].transform.Find("Text");
                PoistionObj = Clone;
                Clone.transform.localPosition = new Vector3(0, 0, 0);
                Clone.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                PoistionObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = StoreDataQuitTime[i].Amount.ToString();
                TotalAountOfBet = TotalAountOfBet + StoreDataQuitTime[i].Amount;
                TotalUpdate();
            }
            else if (StoreDataQuitTime[i].CoinPostionName == "StraightUp") /////////Straight Up Number Board////////////////////
            {
                // Numbers, Center, Row and SixLine are indexed directly by CoinPostionPlace1, so
                // that value must be a valid index into the array used.
                GameObject Clone = Instantiate(CloneCoinPrefeb, Numbers[StoreDataQuitTime[i].CoinPostionPlace1].transform.position, Quaternion.identity);
                Clone.transform.parent = Numbers[StoreDataQuitTime[i].CoinPostionPlace1].transform.Find("Text");
                PoistionObj = Clone;
                Clone.transform.localPosition = new Vector3(0, 0, 0);
                Clone.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                PoistionObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = StoreDataQuitTime[i].Amount.ToString();
                TotalAountOfBet = TotalAountOfBet + StoreDataQuitTime[i].Amount;
                TotalUpdate();

            }
            else if (StoreDataQuitTime[i].CoinPostionName == "Corner") ////////Corner Number Board////////////////////
            {
                GameObject Clone = Instantiate(CloneCoinPrefeb, Center[StoreDataQuitTime[i].CoinPostionPlace1].transform.position, Quaternion.identity);
                Clone.transform.parent = Center[StoreDataQuitTime[i].CoinPostionPlace1].transform.Find("Text");
                PoistionObj = Clone;
                Clone.transform.localPosition = new Vector3(0, 0, 0);
                Clone.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                PoistionObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = StoreDataQuitTime[i].Amount.ToString();
                TotalAountOfBet = TotalAountOfBet + StoreDataQuitTime[i].Amount;
                TotalUpdate();
            }
            else if (StoreDataQuitTime[i].CoinPostionName == "Street") /////////Street Number Board////////////////////
            {
                GameObject Clone = Instantiate(CloneCoinPrefeb, Row[StoreDataQuitTime[i].CoinPostionPlace1].transform.position, Quaternion.identity);
                Clone.transform.parent = Row[StoreDataQuitTime[i].CoinPostionPlace1].transform.Find("Text");
                PoistionObj = Clone;
                Clone.transform.localPosition = new Vector3(0, 0, 0);
                Clone.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                PoistionObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = StoreDataQuitTime[i].Amount.ToString();
                TotalAountOfBet = TotalAountOfBet + StoreDataQuitTime[i].Amount;
                TotalUpdate();
            }
            else if (StoreDataQuitTime[i].CoinPostionName == "SixLine") /////////SixLine Number Bet Board
            {
                GameObject Clone = Instantiate(CloneCoinPrefeb, SixLine[StoreDataQuitTime[i].CoinPostionPlace1].transform.position, Quaternion.identity);
                Clone.transform.parent = SixLine[StoreDataQuitTime[i].CoinPostionPlace1].transform.Find("Text");
                PoistionObj = Clone;
                Clone.transform.localPosition = new Vector3(0, 0, 0);
                Clone.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                PoistionObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = StoreDataQuitTime[i].Amount.ToString();
                TotalAountOfBet = TotalAountOfBet + StoreDataQuitTime[i].Amount;
                TotalUpdate();
            }
            else if (StoreDataQuitTime[i].CoinPostionName == "Column") /////////Column Number Board
            {
                // Columns 1 to 3 map to Others[0] to Others[2]; any other column value places
                // nothing.
                if (StoreDataQuitTime[i].CoinPostionPlace1 == 1)
                {
                    GameObject Clone = Instantiate(CloneCoinPrefeb, Others[0].transform.position, Quaternion.identity);
                    Clone.transform.parent = Others[0].transform.Find("Text");
                    PoistionObj = Clone;
                    Clone.transform.localPosition = new Vector3(0, 0, 0);
                    Clone.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    PoistionObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = StoreDataQuitTime[i].Amount.ToString();
                    TotalAountOfBet = TotalAountOfBet + StoreDataQuitTime[i].Amount;
                    TotalUpdate();
                }
                else if (StoreDataQuitTime[i].CoinPostionPlace1 == 2)
                {
                    GameObject Clone = Instantiate(CloneCoinPrefeb, Others[1].transform.position, Quaternion.identity);
                    Clone.transform.parent = Others[1].transform.Find("Text");
                    PoistionObj = Clone;
                    Clone.transform.localPosition = new Vector3(0, 0, 0);
                    Clone.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    PoistionObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = StoreDataQuitTime[i].Amount.ToString();
                    TotalAountOfBet = TotalAountOfBet + StoreDataQuitTime[i].Amount;
                    TotalUpdate();
                }
                else if (StoreDataQuitTime[i].CoinPostionPlace1 == 3)
                {
                    GameObject Clone = Instantiate(CloneCoinPrefeb, Others[2].transform.position, Quaternion.identity);
                    Clone.transform.parent = Others[2].transform.Find("Text");
                    PoistionObj = Clone;
                    Clone.transform.localPosition = new Vector3(0, 0, 0);
                    Clone.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    PoistionObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = StoreDataQuitTime[i].Amount.ToString();
                    TotalAountOfBet = TotalAountOfBet + StoreDataQuitTime[i].Amount;
                    TotalUpdate();
                }
            }
            else if (StoreDataQuitTime[i].CoinPostionName == "1-12") ////////1-12 Number Board////////////////////
            {
                // Outside bets use fixed Others slots: dozens 3 to 5, Low 6, High 7, Odd 8, Even
                // 9, Red 10, Black 11.
                GameObject Clone = Instantiate(CloneCoinPrefeb, Others[3].transform.position, Quaternion.identity);
                Clone.transform.parent = Others[3].transform.Find("Text");
                PoistionObj = Clone;
                Clone.transform.localPosition = new Vector3(0, 0, 0);
                Clone.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                PoistionObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = StoreDataQuitTime[i].Amount.ToString();
                TotalAountOfBet = TotalAountOfBet + StoreDataQuitTime[i].Amount;
                TotalUpdate();

            }
            else if (StoreDataQuitTime[i].CoinPostionName == "13-24") ////////13-24 Number Board////////////////////
            {
                GameObject Clone = Instantiate(CloneCoinPrefeb, Others[4].transform.position, Quaternion.identity);
                Clone.transform.parent = Others[4].transform.Find("Text");
                PoistionObj = Clone;
                Clone.transform.localPosition = new Vector3(0, 0, 0);
                Clone.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                PoistionObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = StoreDataQuitTime[i].Amount.ToString();
                TotalAountOfBet = TotalAountOfBet + StoreDataQuitTime[i].Amount;
                TotalUpdate();

            }
            else if (StoreDataQuitTime[i].CoinPostionName == "25-36") ////////25-36 Number Board////////////////////
            {
                GameObject Clone = Instantiate(CloneCoinPrefeb, Others[5].transform.position, Quaternion.identity);
                Clone.transform.parent = Others[5].transform.Find("Text");
                PoistionObj = Clone;
                Clone.transform.localPosition = new Vector3(0, 0, 0);
                Clone.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                PoistionObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = StoreDataQuitTime[i].Amount.ToString();
                TotalAountOfBet = TotalAountOfBet + StoreDataQuitTime[i].Amount;
                TotalUpdate();

            }
            else if (StoreDataQuitTime[i].CoinPostionName == "Low") ////////1-18 Number Board////////////////////
            {
                GameObject Clone = Instantiate(CloneCoinPrefeb, Others[6].transform.position, Quaternion.identity);
                Clone.transform.parent = Others[6].transform.Find("Text");
                PoistionObj = Clone;
                Clone.transform.localPosition = new Vector3(0, 0, 0);
                Clone.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                PoistionObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = StoreDataQuitTime[i].Amount.ToString();
                TotalAountOfBet = TotalAountOfBet + StoreDataQuitTime[i].Amount;
                TotalUpdate();
            }
            else if (StoreDataQuitTime[i].CoinPostionName == "High") ////////19-36 Number Board////////////////////
            {
                GameObject Clone = Instantiate(CloneCoinPrefeb, Others[7].transform.position, Quaternion.identity);
                Clone.transform.parent = Others[7].transform.Find("Text");
                PoistionObj = Clone;
                Clone.transform.localPosition = new Vector3(0, 0, 0);
                Clone.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                PoistionObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = StoreDataQuitTime[i].Amount.ToString();
                TotalAountOfBet = TotalAountOfBet + StoreDataQuitTime[i].Amount;
                TotalUpdate();

            }
            else if (StoreDataQuitTime[i].CoinPostionName == "Odd") ////////1 3 5 .....Number Board////////////////////
            {
                GameObject Clone = Instantiate(CloneCoinPrefeb, Others[8].transform.position, Quaternion.identity);
                Clone.transform.parent = Others[8].transform.Find("Text");
                PoistionObj = Clone;
                Clone.transform.localPosition = new Vector3(0, 0, 0);
                Clone.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                PoistionObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = StoreDataQuitTime[i].Amount.ToString();
                TotalAountOfBet = TotalAountOfBet + StoreDataQuitTime[i].Amount;
                TotalUpdate();
            }
            else if (StoreDataQuitTime[i].CoinPostionName == "Even") ////////2 4 6 .....Number Board////////////////////
            {
                GameObject Clone = Instantiate(CloneCoinPrefeb, Others[9].transform.position, Quaternion.identity);
                Clone.transform.parent = Others[9].transform.Find("Text");
                PoistionObj = Clone;
                Clone.transform.localPosition = new Vector3(0, 0, 0);
                Clone.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                PoistionObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = StoreDataQuitTime[i].Amount.ToString();
                TotalAountOfBet = TotalAountOfBet + StoreDataQuitTime[i].Amount;
                TotalUpdate();
            }
            else if (StoreDataQuitTime[i].CoinPostionName == "Red") ////////Red Board////////////////////
            {
                GameObject Clone = Instantiate(CloneCoinPrefeb, Others[10].transform.position, Quaternion.identity);
                Clone.transform.parent = Others[10].transform.Find("Text");
                PoistionObj = Clone;
                Clone.transform.localPosition = new Vector3(0, 0, 0);
                Clone.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                PoistionObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = StoreDataQuitTime[i].Amount.ToString();
                TotalAountOfBet = TotalAountOfBet + StoreDataQuitTime[i].Amount;
                TotalUpdate();
            }
            else if (StoreDataQuitTime[i].CoinPostionName == "Black") ////////Black Board////////////////////
            {
                GameObject Clone = Instantiate(CloneCoinPrefeb, Others[11].transform.position, Quaternion.identity);
                Clone.transform.parent = Others[11].transform.Find("Text");
                PoistionObj = Clone;
                Clone.transform.localPosition = new Vector3(0, 0, 0);
                Clone.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                PoistionObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = StoreDataQuitTime[i].Amount.ToString();
                TotalAountOfBet = TotalAountOfBet + StoreDataQuitTime[i].Amount;
                TotalUpdate();

            }
            #endregion
        }
    }
    #endregion
}
