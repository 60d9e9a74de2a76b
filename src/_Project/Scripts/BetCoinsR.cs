/*
 * A chip placed on the roulette table that the player can take back. Clicking its button, or
 * right-clicking while the pointer is over it, undoes the bet unless betting is closed. Undoing
 * refunds the chip's amount to the player's credits, lowers the round total and destroys the chip.
 * Start caches the chip's own GameObject and Button.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BetCoinsR : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
{
   
    public float AmountofCoin;
    public int[] BetOnNumber;
    public GameObject Coin;
    public bool doubleZero;
    public Button CoinButton;
    public string BetSetName;
    public bool IsNotCoin;
    bool IsSelected;

    public GameObject Current;
    public GameObject Prefeb;
    void Start()
    {
        Coin = this.gameObject;
        CoinButton = this.gameObject.GetComponent<Button>();
    }
    private void Update()
    {
        // Right-click works only while hovered, and the hover flag is set only on chips with
        // IsNotCoin.
        if (Input.GetMouseButtonDown(1) && IsSelected)
        {
            CoinButtomClick();
        }
    }
    public void CoinButtomClick()
    {

        // Once betting is closed, chips can no longer be taken back.
        if (RouletteGM.Instance.closeBetTime)
        {
            return;
        }

        RouletteGM.Instance.TotalAountOfBet -= AmountofCoin;
        DataManager.Instance.creditPoint+= (int)AmountofCoin;
        RouletteGM.Instance.ScoreText.text = DataManager.Instance.creditPoint.ToString();
        RouletteGM.Instance.TotalUpdate();
     
        // Coin is set to this GameObject in Start, so the chip destroys itself.
        Destroy(Coin);

    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (IsNotCoin)
        {
            IsSelected = true;
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (IsNotCoin)
        {
            IsSelected = false;
        }
    }
}
