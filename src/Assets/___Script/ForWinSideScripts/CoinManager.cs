/*
 * Lets a coin button set the current bet amount on whichever bet system it is linked to:
 * BetsystemR, BetSystemFT or both. It also lights only that coin's highlight object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinManager : MonoBehaviour
{
    public BetSystemFT betSystemFT;
    public BetsystemR betsystemR;
    public int AmountOfCoins;
    public Button CoinSelect;
    public GameObject CoinPrefer;
   
    public int CoinIndex;

    public bool defaultSelect;

    void Start()
    {
        // A click selects the coin with a sound, while a defaultSelect coin selects itself
        // silently at start.
        CoinSelect.onClick.AddListener(() => { IsCoinSelect(true); });
        if (defaultSelect)
        {
            IsCoinSelect(false);
        }
    }
    public void IsCoinSelect(bool isSelectSound)
    {
       
         if(isSelectSound)
        SoundManager.Instance.CoinSelectSoundPlay();

        if (betsystemR != null)
        {
            // BetsystemR also receives the coin prefab, which BetSystemFT does not.
            betsystemR.CurrentBetAmount = AmountOfCoins;
            betsystemR.CurrentCoinSelect = CoinPrefer;
            // Only the entry whose index equals CoinIndex is shown. If CoinIndex is outside the
            // array, every highlight is hidden.
            for (int i = 0; i < betsystemR.selectButtons.Length; i++)
            {
                if (CoinIndex == i)
                {
                    betsystemR.selectButtons[i].SetActive(true);
                }
                else
                {
                    betsystemR.selectButtons[i].SetActive(false);
                }
            }
        }

        if(betSystemFT!=null)
        {
            betSystemFT.CurrentBetAmount = AmountOfCoins;
            for(int i=0; i<betSystemFT.SelectObject.Length; i++)
            {
                if (CoinIndex == i)
                {
                    betSystemFT.SelectObject[i].SetActive(true);
                }
                else
                {
                    betSystemFT.SelectObject[i].SetActive(false);
                }
            }

        }

    }
}
