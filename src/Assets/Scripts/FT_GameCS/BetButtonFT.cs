/*
 * Handles one bet spot on the table. A left click adds the chip value from
 * BetSystemFT.CurrentBetAmount to this spot and takes it from DataManager's credit points. A right
 * click while the pointer is over the spot refunds the spot's whole amount. BetRestoreClick and
 * BetAddClicks add a given amount from outside. All paths keep this spot's Amount,
 * FunTargetGM.TotalBetAmount and the displayed texts moving together.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BetButtonFT : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [Header("---------------Button Click-----------------------")]
    public Button CurrentButton;
    public BetSystemFT betSystemFT;
    public float Amount;
    public int Index;
    public Text AmountText;
    /// <summary>
    /// Set by OnPointerEnter and OnPointerExit, so the right-click removal in Update acts only on
    /// the spot under the pointer.
    /// </summary>
    bool IsSelected;
    public Sprite SelectSprite, EmptySprite;
    public Image buttonImage;
    void Start()
    {
        CurrentButton.onClick.AddListener(BetAddclick);
    }
    private void Update()
    {
        // Every spot runs this check each frame, but only the hovered one has IsSelected set.
        if (Input.GetMouseButtonDown(1) && IsSelected)
        {
            BetRemoveclick();
        }
    }
    //**********************************Button bet add************************
    public void BetAddclick()
    {
        // While betting is closed, neither credit nor the table changes.
        if (FunTargetGM.Instance.BetTimeClose)
        {
            return;
        }
        if (BetSystemFT.Instance.ResultAnimationStart)
        {
            BetSystemFT.Instance.StopAnimation();
        }
        if (FunTargetGM.Instance.RestoreButtonAnimation)
        {
            FunTargetGM.Instance.ResetPreviesBet();
        }
        // The chip is refused when it costs more than the player holds. For example, with 50
        // credit points and a 100 chip, the error text is shown and nothing is deducted.
        if (betSystemFT.CurrentBetAmount > DataManager.Instance.creditPoint)
        {
            FunTargetGM.Instance.CreditError.text = "Not Enough Credit Points !!";
            FunTargetGM.Instance.CreditError.gameObject.SetActive(true);
            return;
        }
        // This runs before the positive check below, so a zero chip subtracts nothing and changes
        // nothing else.
        DataManager.Instance.creditPoint = DataManager.Instance.creditPoint - (int)betSystemFT.CurrentBetAmount;
        FunTargetGM.Instance.PriceText.text = DataManager.Instance.creditPoint.ToString();
        if (betSystemFT.CurrentBetAmount > 0)
        {
            SoundManager.Instance.CoinSoundPlay();
            FunTargetGM.Instance.BetAddInTable = true;               
            FunTargetGM.Instance.TotalBetAmount += betSystemFT.CurrentBetAmount;
            FunTargetGM.Instance.TextUpdate();            
            // Amount builds up over repeated clicks. For example, clicks with chips of 10 and then
            // 50 leave 60 on this spot.
            Amount += betSystemFT.CurrentBetAmount;
            AmountText.text = Amount.ToString();
            buttonImage.sprite = SelectSprite;
        }        
    }




    //*************************************************Remove 

    public void BetRemoveclick()
    {
        if (FunTargetGM.Instance.BetTimeClose)
        {
            return;
        }
        // The refund is the spot's whole accumulated Amount, not one chip.
        DataManager.Instance.creditPoint = DataManager.Instance.creditPoint + (int)Amount;
        FunTargetGM.Instance.PriceText.text = DataManager.Instance.creditPoint.ToString();
        buttonImage.sprite = EmptySprite;
        FunTargetGM.Instance.TotalBetAmount -= Amount;
        Amount = 0;
        FunTargetGM.Instance.TextUpdate();
        AmountText.text = "";
        // Once the last bet is removed from the table, the OK and Cancel buttons go back to their
        // default sprites.
        if (FunTargetGM.Instance.TotalBetAmount == 0)
        {
            FunTargetGM.Instance.BetAddInTable = false;
            FunTargetGM.Instance.OkBet.GetComponent<Image>().sprite = FunTargetGM.Instance.OkBetSprite;
            FunTargetGM.Instance.CancleBet.GetComponent<Image>().sprite = FunTargetGM.Instance.CancleBetSprite;
        }

    }    

    /// <summary>
    /// Works like a chip click, with the amount passed in, but with no credit check and no bet-time
    /// check.
    /// </summary>
    public void BetRestoreClick(float BetAddCoins)
    {
        if (BetSystemFT.Instance.ResultAnimationStart)
        {
            BetSystemFT.Instance.StopAnimation();
        }
        DataManager.Instance.creditPoint = DataManager.Instance.creditPoint - (int)BetAddCoins;
        FunTargetGM.Instance.PriceText.text = DataManager.Instance.creditPoint.ToString();
        FunTargetGM.Instance.BetAddInTable = true;
        FunTargetGM.Instance.TotalBetAmount += BetAddCoins;
        FunTargetGM.Instance.TextUpdate();
        Amount += BetAddCoins;
        AmountText.text = Amount.ToString();
        buttonImage.sprite = SelectSprite;
    }
    /// <summary>
    /// Adds to the spot and to the table total but does not touch credit points.
    /// </summary>
    public void BetAddClicks(float BetAddCoins)
    {
        if (BetSystemFT.Instance.ResultAnimationStart)
        {
            BetSystemFT.Instance.StopAnimation();
        }
        FunTargetGM.Instance.TotalBetAmount += BetAddCoins;
        FunTargetGM.Instance.TextUpdate();
        Amount += BetAddCoins;
        AmountText.text = Amount.ToString();
        buttonImage.sprite = SelectSprite;
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        IsSelected = true;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        IsSelected = false;
    }
}
