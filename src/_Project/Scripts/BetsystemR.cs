/*
 * Holds the table's shared betting state as a singleton. Other scripts read and write the
 * currently chosen chip prefab and amount through it. ResultAnimationStart highlights the winning
 * number, ResultAnimationClose clears every highlight, and BetReset removes all placed chips,
 * refunding them when a bet is cancelled.
 */
using System.Collections.Generic;
using UnityEngine;

public class BetsystemR : MonoBehaviour
{
    public static BetsystemR Instance;
    public GameObject[] SelectObject;
    public GameObject[] selectObjectZero;
    public GameObject[] selectButtons;
    public GameObject CurrentCoinSelect;
    public float CurrentBetAmount;

    public float TotalAmoutOnTable;
    public BetCoinsR[] NumberOfBetCoins;
    int Number;
    public bool Betconfirm;

    public List<Animator> SelectObjectAnimation;

    // Start is called before the first frame update
    void Start()
    {
        // Instance is assigned in Start, so other scripts must not use it before this object has
        // started.
        Instance = this;
    }

    internal bool isResetAnimation;
    internal void ResultAnimationClose()
    {
        foreach (Animator obje in SelectObjectAnimation)
        {
            obje.enabled = false;
        }

        foreach (GameObject obj in SelectObject)
        {
            obj.SetActive(false);
        }
        isResetAnimation = true;
    }
    internal void ResultAnimationStart(int resultNumber)
    {
        // resultNumber is used directly as the list index, so the animators must be ordered by
        // wheel number, with number 17 at index 17.
        SelectObjectAnimation[resultNumber].enabled = true;
        isResetAnimation = false;

    }


    public void BetReset(bool isBetCancle)
    {
        // Each call collects whichever chips exist at that moment and replaces the previous array.
        NumberOfBetCoins = FindObjectsOfType<BetCoinsR>();
        for (int i = 0; i < NumberOfBetCoins.Length; i++)
        {
            // A plain reset only clears the chips, while a cancel also returns their amounts to
            // the credits.
            if (isBetCancle)
            {
                DataManager.Instance.creditPoint += NumberOfBetCoins[i].AmountofCoin;
                RouletteGM.Instance.ScoreText.text = DataManager.Instance.creditPoint.ToString();
            }
            Destroy(NumberOfBetCoins[i].Coin);
        }
    }
}
