using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/// <summary>
/// One saved bet. Number is parsed as an index into numberButtons in LoadDataGets.
/// </summary>
[Serializable]
public class UserDataWhenQuit
{
    public string Number;
    public int Amount;    
}

public class FunTargetGM : MonoBehaviour
{
    public static FunTargetGM Instance;
    [Header("-----------------Game Objects-----------------")]
    public int GetNumberToStop;
    public int GetX;
    public GameObject[] ColliderGameObject;


    [Header("---------------Text--------------------------")]
    public Text WinAmount;
    public int WinAmounts;
    public int TotalWinAmount;
    public Text TimerText;
    public Text PriceText;
    public Text CreditError;


    [Header("---------------------Animations----------------")]
    public Animator WheelAnimation;
    [Header("---------------Timer Controls------------")]
    public float time, timer;
    public bool TimerControl, RotateStart,BetTimeClose;
    public Color[] TimerTextColor;
    public GameObject timerAnimation;

    [Header("-----------------Buttons-----------------")]
    public Button QuitButton;
    public Button CancleBet;
    public Button OkBet;
    public Button TakeButton;
    public Sprite OkBetSprite, EmptyBetSprite, CancleBetSprite, CancleEmptySprite;
    public Sprite TakeNormal, TakeSelect;
    public Sprite PreBetSprite, PreSprite;
    public bool TakeAniStart;

    [Header("---------------Last 10 Number Text-----------")]
    public Text[] LastDataStore;
    public int[] Last15Numbers;

    [Header("--------------------Replace Bet----------------")]
    public Button ResetButton;
    public float[] StoreDataAmount;
    internal bool RestoreButtonAnimation;
    public int TotalPlaceBets;

    [Header("---------------Center Image-------------")]
    public Image Center;
    public Sprite[] CenterImages;

    [HideInInspector]
    public bool BetAddInTable;
    [HideInInspector]
    public float TotalBetAmount;
    public Text TotalBetText;
    public bool OKBETCLICK;
    int LastNumber;
    public Color olor;
    float Bettimer;

    [Space(5)]
    [Header("----------------------------- Wheels Position ----------------")]
    public RectTransform Wheel;
    public float[] WheelPostions;
    float TakeTimer;
    public int TotalBetsGets;
    public List<UserDataWhenQuit> StoreDataQuitTime;

    /// <summary>
    /// Collects number-to-coins pairs for one submission and is cleared at the end of
    /// BetNumberCounter.
    /// </summary>
    public JSONObject BetNumbers = new JSONObject();
    private int[] NumberArray = new int[15];
    void Start()
    {
        Instance = this;
        QuitButton.onClick.AddListener(QuitClick);
        CancleBet.onClick.AddListener(() => CancleBetButton(true));
        OkBet.onClick.AddListener(OKBetButton);
        TakeButton.onClick.AddListener(TakeBetButton);
        ResetButton.onClick.AddListener(RestoreDataFunction);
        PriceText.text = DataManager.Instance.creditPoint.ToString();
        TimerControl = true;
        Center.gameObject.SetActive(true);
        CreditError.text = HintManager.Instance.Minimum;
    }
    /// <summary>
    /// The countdown runs only while TimerControl is false. Start sets it true, so nothing counts
    /// until SetCurrentTime.
    /// </summary>
    void Update()
    {
        if (!TimerControl)
        {
            Timer();
        }
        if (BetAddInTable)
        {
            ButtonsAnimation();
        }
        if (RestoreButtonAnimation)
        {
            RestoreButtonsAnimation();
        }
        if (TakeAniStart)
        {
            TakeButtonsAnimation();
        }
    }
    public void Last15NumberAddFunction()
    {
        for (int i = 0; i < LastDataStore.Length; i++)
        {
            LastDataStore[i].text = Last15Numbers[i].ToString();
        }
    }
    public void TextUpdate()
    {
        TotalBetText.text = TotalBetAmount.ToString();
    }
    public void WinAmountTextUpdate()
    {       
        WinAmount.text = WinAmounts.ToString();
    }  
    public void WheelAnimationPlay()
    {
        WheelAnimation.enabled = true;
        // A stop value of 10 plays the animator state named "0". States are looked up by the
        // number's text.
        if (GetNumberToStop == 10)
        {
            GetNumberToStop = 0;
        }
        WheelAnimation.Play(GetNumberToStop.ToString());     
        // The center image appears at 4.7 s and history and payout follow at 6 s, so
        // CenterAnimation always runs before WinTime.
        Invoke("WinTime", 6);
        LastNumber = GetNumberToStop;
        Invoke("CenterAnimation", 4.7f);
    }
    public void CenterAnimation()
    {
        // GetX is 1-based: GetX 1 shows CenterImages[0], and 0 would index out of range.
        Center.sprite = CenterImages[GetX - 1];
        Center.gameObject.SetActive(true);
        SoundManager.Instance.Wheel2SoundStop();
        BetSystemFT.Instance.ResultAnimationAnimation(GetNumberToStop);
        if (WinAmounts > 0)
        {
            SoundManager.Instance.FunTargetWinSound();
        }
        else
        {
            SoundManager.Instance.FunTargetLossSound();
        }
    }

        public void Timer()
    {
        if (TakeAniStart)
        {
            BetTimeClose = true;
            WinAmount.text = TotalWinAmount.ToString();
        }
        else
        {
            WinAmount.text = "0";
        }
        timer += Time.deltaTime;
        // The thresholds below compare against timeLeft = time - timer, measured in seconds.
        float timeLeft = time - timer;

        RotateStart = false;

        // With timeLeft 75.4 the text is "01 : 15".
        string minutes = ((int)timeLeft / 60).ToString("00");
        string seconds = ((int)timeLeft % 60).ToString("00");
        TimerText.text = minutes + " : " + seconds;

        if (timeLeft < 15)
        {
            OkBet.gameObject.SetActive(true);
            ResetButton.gameObject.SetActive(false);
        }

        // This is only true within a 0.1 s window, so it runs only on frames that land inside it.
        // The same holds at 10 s below.
        if (timeLeft < 15.1 && timeLeft > 15)
        {
            timerAnimation.SetActive(true);
        }
        if (timeLeft < 10.1 && timeLeft > 10)
        {
            timerAnimation.SetActive(false);
        }
        else if (timeLeft < 10)
        {

            if(OKBETCLICK == false && TotalBetAmount > 0)
            {
                OKBetButton();
            }
            if (BetSystemFT.Instance.ResultAnimationStart)
            {
                BetSystemFT.Instance.StopAnimation();
                OKBETCLICK = false;
                CancleBetButton(false);
            }
            BetTimeClose = true;            
            CreditError.text = HintManager.Instance.BetTimeOver;
            TimerText.color = olor;
            TimerText.color = TimerTextColor[1];
        }
        // Returns the wheel animator to its idle state just before the spin starts.
        if (timeLeft < .3)
        {            
            WheelAnimation.Play("New State");
        }
        // At zero the wheel spins and timer restarts from 0. TimerControl is set true and then
        // false in the same frame, so the countdown keeps running.
        if (timeLeft < 0)
        {            
            CreditError.text = HintManager.Instance.ForAmusement;
            WheelAnimationPlay();            
            TimerControl = true;            
            TimerText.color = TimerTextColor[0];
            Center.gameObject.SetActive(false);
            timer = 0;
            SoundManager.Instance.Wheel2SoundPlay();
            TimerControl = false;
            
        }
    }
    /// <summary>
    /// Shifts the history left and puts the newest result last. [3,7,1] with stop 5 becomes
    /// [7,1,5].
    /// </summary>
    public void WinTime()
    {
        for (int i = 0; i < Last15Numbers.Length; i++)
        {
            if (i == Last15Numbers.Length - 1)
            {
                Last15Numbers[i] = GetNumberToStop;
            }
            else
            {
                Last15Numbers[i] = Last15Numbers[i + 1];
            }
        }
        Last15NumberAddFunction();
        CreditError.text = HintManager.Instance.Minimum;
        BetTimeClose = false;
        // If a win is waiting to be taken, betting stays closed until TakeBetButton. Otherwise the
        // table is cleared without a refund, because those stakes were already deducted.
        if (!TakeAniStart)
        {
            if (WinAmounts > 0)
            {
                TakeAniStart = true;
                BetTimeClose = true;
                WinAmount.text = WinAmounts.ToString();
                Debug.Log("11111111111111111111112222222222222222222222222233333333333333333333");
            }
            else
            {
                OKBETCLICK = false;
                CancleBetButton(false);
            }
            
        }
        // The repeat offer appears only when no win is pending and bets were sent this round.
        if(!TakeAniStart)
        if (TotalPlaceBets != 0)
        {
            RestoreButtonAnimation = true;
            TotalPlaceBets = 0;
            OkBet.gameObject.SetActive(false);
            ResetButton.gameObject.SetActive(true);
        }
        OkBet.interactable = true;
        CancleBet.interactable = true;
        QuitButton.interactable = true;
    }
    public void QuitClick()
    {
        JSONObject obj = new JSONObject();
        obj.AddField("gameName", DataManager.Instance.funTarget);
        obj.AddField("userId", DataManager.Instance.id);
        TestSocketIO.Instance.SendData("leaveRoom", obj);

        SceneManager.LoadScene("Main");
    }

    public void ButtonsAnimation()
    {
        Bettimer += Time.deltaTime;
        if(Bettimer > .9f) 
        {
            OkBet.GetComponent<Image>().sprite = OkBetSprite;
            CancleBet.GetComponent<Image>().sprite = CancleBetSprite;
        }
        else
        {
            OkBet.GetComponent<Image>().sprite = EmptyBetSprite;
            CancleBet.GetComponent<Image>().sprite = CancleEmptySprite;
        }
        if (Bettimer > 1.8f)
        {
            Bettimer = 0;
        }
    }
    float totalBet;
    /// <summary>
    /// Only the first press sends bets. Later presses just keep the table locked and repeat the
    /// message.
    /// </summary>
    public void OKBetButton()
    {
        if(TotalBetAmount > 0)
        {
            if (OKBETCLICK == false)
            {
                StartCoroutine(BetNumberCounter());
            }
            
            BetTimeClose = true;
            OKBETCLICK = true;
            CreditError.text = HintManager.Instance.BetAccepted;
        }        
    }

    /// <summary>
    /// StoreDataAmount uses the same indices as numberButtons and keeps this round's stakes for the
    /// repeat-bet button.
    /// </summary>
    IEnumerator BetNumberCounter()
    {
        for (int i = 0; i < BetSystemFT.Instance.numberButtons.Length; i++)
        {
            if (BetSystemFT.Instance.numberButtons[i].Amount != 0)
            {
                float GetCoins = BetSystemFT.Instance.numberButtons[i].Amount;
                float GetNumber = BetSystemFT.Instance.numberButtons[i].Index;
                BetNumbers.AddField(GetNumber.ToString(), GetCoins);
                totalBet += GetCoins;
                StoreDataAmount[i] = GetCoins;
                TotalPlaceBets++;
            }
            else
            {
                StoreDataAmount[i] = 0;
            }
        }
        yield return new WaitForSeconds(.3f);
        string data = BetNumbers.ToString();
        
        // The bet is sent only when BetNumbers did not serialize to the text null.
        if (data != "null")
        {
            JSONObject obj = new JSONObject();
            obj.AddField("playerId", DataManager.Instance.id);
            obj.AddField("gameName", DataManager.Instance.funTarget);
            obj.AddField("position", data.Trim());
            obj.AddField("betPoint", totalBet);
            // Removes the quote marks around the embedded position text before reparsing the
            // message.
            string PData = obj.ToString().Replace("\"{", "{").Replace("}\"", "}");
            Debug.Log(PData);
            JSONObject Pobj = new JSONObject(PData);
            TestSocketIO.Instance.SendData("placeBet", Pobj);
            
        }

        // BetNumbers, totalBet and the buttons are reset here, after the submission, so a second
        // run starts from an empty set.
        BetAddInTable = false;
        BetNumbers.Clear();
        OkBet.interactable = false;
        CancleBet.interactable = false;
        QuitButton.interactable = false;
        OkBet.GetComponent<Image>().sprite = OkBetSprite;
        CancleBet.GetComponent<Image>().sprite = CancleBetSprite;
        totalBet = 0;
    }

    public void CancleBetButton(bool isBetCancle)
    {
        // Once a bet is confirmed, cancel does nothing until OKBETCLICK is cleared after the
        // round.
        if (OKBETCLICK == false)
        {
            BetSystemFT.Instance.BetReset(isBetCancle);
            BetAddInTable = false;
            TotalBetAmount = 0;
            TextUpdate();
            OkBet.GetComponent<Image>().sprite = OkBetSprite;
            CancleBet.GetComponent<Image>().sprite = CancleBetSprite;
        }
        
        
    }

    /// <summary>
    /// Credits the pending win, offers the previous bet again, and clears the table without a
    /// refund.
    /// </summary>
    public void TakeBetButton()
    {
        if(TotalWinAmount > 0)
        {            
            SoundManager.Instance.TakeRoulletSoundPlay();
            TakeAniStart = false;
            BetTimeClose = false;
            TakeButton.GetComponent<Image>().sprite = TakeNormal;
            DataManager.Instance.creditPoint = DataManager.Instance.creditPoint + TotalWinAmount;
            PriceText.text = DataManager.Instance.creditPoint.ToString();
            if (TotalPlaceBets != 0)
            {
                RestoreButtonAnimation = true;
                TotalPlaceBets = 0;
                OkBet.gameObject.SetActive(false);
                ResetButton.gameObject.SetActive(true);
            }

            TotalWinAmount = 0;
            WinAmounts = 0;
            WinAmountTextUpdate();
            OKBETCLICK = false;           
            CancleBetButton(false);
        }
        
    }

    public void RestoreDataFunction()
    {
        // Only the first 10 cells are restored, so StoreDataAmount and numberButtons each need at
        // least 10 entries.
        for (int i = 0; i < 10; i++)
        {
            if (StoreDataAmount[i] != 0)
            {
                BetSystemFT.Instance.numberButtons[i].BetRestoreClick(StoreDataAmount[i]);
            }
        }
        ResetPreviesBet();
    }

    internal void ResetPreviesBet()
    {
        ResetButton.GetComponent<Image>().sprite = PreBetSprite;
        OkBet.gameObject.SetActive(true);
        ResetButton.gameObject.SetActive(false);
        RestoreButtonAnimation = false;
    }

    float RestoreTimer;
    public void RestoreButtonsAnimation()
    {
        RestoreTimer += Time.deltaTime;
        if (RestoreTimer > .9f)
        {
            ResetButton.GetComponent<Image>().sprite = PreBetSprite;
        }
        else
        {
            ResetButton.GetComponent<Image>().sprite = PreSprite;
        }
        if (RestoreTimer > 1.8f)
        {
            RestoreTimer = 0;
        }
    }
    public void SetNextNumber(int Number,int x)
    {
        GetNumberToStop = Number;
        GetX = x;
    }
    /// <summary>
    /// TimeLeft is stored as elapsed time less 2 s, so timeLeft becomes time - (TimeLeft - 2). A
    /// value above 50 opens the round with betting locked.
    /// </summary>
    public void SetCurrentTime(float TimeLeft, string Numbers, int TakeAmount)
    {

        if (TimeLeft > 50)
        {
            timer = TimeLeft - 2;
            TimerControl = false;
            BetTimeClose = true;
            OkBet.interactable = false;
            CancleBet.interactable = false;
            QuitButton.interactable = false;
        }
        else
        {
            timer = TimeLeft - 2;
            TimerControl = false;
            BetTimeClose = false;
            OkBet.interactable = true;
            CancleBet.interactable = true;
            QuitButton.interactable = true;
        }

        Debug.Log("Numebr -- " + Numbers);
        // Input such as ["3","7"] is reduced to 3,7 and parsed. An entry that is not a whole
        // number makes int.Parse throw.
        Numbers = Numbers.Replace("[", "").Replace("]", "").Replace("\"", "");
        NumberArray = Array.ConvertAll(Numbers.Split(','), int.Parse);
        // After the reversal the entries are copied in order, so Last15Numbers needs at least as
        // many slots as there are entries.
        Array.Reverse(NumberArray);

        for (int i = 0; i < NumberArray.Length; i++)
        {
            Last15Numbers[i] = NumberArray[i];


        }
        Last15NumberAddFunction();
        if (TakeAmount > 0)
        {
            TakeAniStart = true;
            BetTimeClose = true;
            WinAmounts = TakeAmount;
            TotalWinAmount = TakeAmount;
            WinAmountTextUpdate();
        }
        Debug.Log("NumberArray :: "+ NumberArray[0]);
        // There must be at least 15 entries. Entry 14 after the reversal picks the starting wheel
        // angle from WheelPostions.
        int last = NumberArray[14];
        Wheel.transform.localRotation = Quaternion.Euler(0, 0, WheelPostions[last]);       
    }
    void WaitForSecFunction()
    {
        TimerControl = false;
        BetTimeClose = false;
        timer = 0;
    }

    public void TakeButtonsAnimation()
    {
        TakeTimer += Time.deltaTime;
        if (TakeTimer > .7f)
        {
            TakeButton.GetComponent<Image>().sprite = TakeNormal;
        }
        else
        {
            TakeButton.GetComponent<Image>().sprite = TakeSelect;
        }
        if (TakeTimer > 1.4f)
        {
            TakeTimer = 0;
        }
    }
    /// <summary>
    /// TotalBetsGets must not exceed StoreDataQuitTime.Count, and each Number must parse to a valid
    /// numberButtons index.
    /// </summary>
    public void LoadDataGets()
    {
        for (int i = 0; i < TotalBetsGets; i++)
        {
            BetSystemFT.Instance.numberButtons[int.Parse(StoreDataQuitTime[i].Number)].BetAddClicks(StoreDataQuitTime[i].Amount);
        }
    }
    
}
