/*
 * Holds the shared bet state: the selected chip value, every bet spot, and the payout and reset
 * logic. After a result, ResultAnimationAnimation sets an index and a flag. Update then blinks
 * that spot in SelectObjectAnimation until StopAnimation clears the flag. WinSystemCall pays only
 * after Betconfirm is set, and then clears it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class BetSystemFT : MonoBehaviour
{
    public static BetSystemFT Instance;
    public GameObject[] SelectObject;
    public float CurrentBetAmount;
    public float TotalAmoutOnTable;
    public float TotalAmountWin;
        
    public Button ClearBetButton;    
    int Number;
    public Text Win;
    public bool Betconfirm;
    public BetButtonFT[] numberButtons;
    public List<BetButtonFT> SelectObjectAnimation;
    float Timer;
    /// <summary>
    /// Checked by BetButtonFT before any bet change, so a new bet stops the blinking first.
    /// </summary>
    internal bool ResultAnimationStart;
    int index;
    void Start()
    {
        Instance = this;
    }
    private void Update()
    {
        if (ResultAnimationStart)
        {
            AnimationStart();
        }
    }
    public void ResultAnimationAnimation(int Numberindex)
    {
        // This index points into SelectObjectAnimation, not into numberButtons.
        index = Numberindex;
        ResultAnimationStart = true;
       
    }
    public void AnimationStart()
    {
        Timer += Time.deltaTime;
        // The blink cycle lasts 1.4 s. For example, Timer 0.5 shows SelectSprite, 0.9 shows
        // EmptySprite, and past 1.4 Timer resets to 0.
        if(Timer > .7f)
        {
            SelectObjectAnimation[index].buttonImage.sprite = SelectObjectAnimation[index].EmptySprite;
        }
        else
        {
            SelectObjectAnimation[index].buttonImage.sprite = SelectObjectAnimation[index].SelectSprite;
        }
        if (Timer > 1.4f)
        {
            Timer = 0;
        }
    }
    public void StopAnimation()
    {
        // Timer is left as it is, so the next animation starts partway through a cycle.
        SelectObjectAnimation[index].buttonImage.sprite = SelectObjectAnimation[index].EmptySprite;
        ResultAnimationStart = false;
    }




    /////////Win & Loss Amount
    public void WinSystemCall()
    {
        if (Betconfirm == true)
        {
            TotalAmountWin = 0;
            Number = FunTargetGM.Instance.GetNumberToStop;
            for (int i = 0; i < numberButtons.Length; i++)
            {
                // The win comes from the spot whose Index equals the stop number. It pays four
                // times its amount, so 10 gives 40. If several spots match, the last one is the
                // one kept.
                if (numberButtons[i].Index == Number)
                {
                    Debug.Log("Player Win i : - " + i);
                    TotalAmountWin = (numberButtons[i].Amount * 4);
                    Win.text = "Win";
                    Debug.Log("Player Win Ammout : - " + TotalAmountWin);
                }
            }
        }
       
        Betconfirm = false;
    }
    public void BetReset(bool isBetCancle)
    {
        for (int j = 0; j < numberButtons.Length; j++)
        {
            // With true, each spot's amount goes back to credit. With false, the bets are
            // discarded.
            if(isBetCancle == true)
            {
                DataManager.Instance.creditPoint = DataManager.Instance.creditPoint + (int)numberButtons[j].Amount;
                FunTargetGM.Instance.PriceText.text = DataManager.Instance.creditPoint.ToString();
            }
            
            numberButtons[j].Amount = 0;
            numberButtons[j].AmountText.text = null;
            numberButtons[j].buttonImage.sprite = numberButtons[j].EmptySprite;
        }
        Win.text = null;
    }
}
