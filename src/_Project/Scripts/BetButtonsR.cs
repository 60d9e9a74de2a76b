/*
 * Turns a click on a betting-board button into a placed chip. It first checks that betting is open
 * and that the player has enough credit. It then puts a copy of the selected coin prefab on the
 * button and stamps the coin with the bet's amount, numbers and set name. Finally it deducts the
 * amount from credit and refreshes RouletteGM's score and total.
 */
using UnityEngine;
using UnityEngine.UI;

public class BetButtonsR : MonoBehaviour
{
    public int[] BetOnNumber;
    public string BetSetName;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(BetAddclick);
    }
    public void BetAddclick()
    {
        if (RouletteGM.Instance.closeBetTime)
        {
            return;
        }
        if (!BetsystemR.Instance.isResetAnimation)
        {
            BetsystemR.Instance.ResultAnimationClose();
        }
        // The check uses >, so a bet equal to the whole credit passes: with credit 50 and a bet of
        // 50, credit drops to 0.
        if (BetsystemR.Instance.CurrentBetAmount > DataManager.Instance.creditPoint)
        {
            RouletteGM.Instance.CreditError.text = "Not Enough Credit Points !!";
            return;
        }
        // A zero amount places no coin and deducts nothing, but the result animation above has
        // still been closed.
        if (BetsystemR.Instance.CurrentBetAmount > 0)
        {
            GameObject Coin = Instantiate(BetsystemR.Instance.CurrentCoinSelect, transform.position, Quaternion.identity);
            Coin.transform.parent = transform;
            BetCoinsR betCoins = Coin.GetComponent<BetCoinsR>();
            betCoins.AmountofCoin = BetsystemR.Instance.CurrentBetAmount;
            betCoins.BetOnNumber = BetOnNumber;
            betCoins.BetSetName = BetSetName;
            betCoins.Current = gameObject;
            betCoins.Prefeb = BetsystemR.Instance.CurrentCoinSelect;
            DataManager.Instance.creditPoint = DataManager.Instance.creditPoint - (int)BetsystemR.Instance.CurrentBetAmount;
            RouletteGM.Instance.ScoreText.text = DataManager.Instance.creditPoint.ToString();
            SoundManager.Instance.CoinSoundPlay();
            RouletteGM.Instance.OkBetAniStart = true;
            RouletteGM.Instance.TotalAountOfBet += BetsystemR.Instance.CurrentBetAmount;
            RouletteGM.Instance.TotalUpdate();
        }
    }
}
