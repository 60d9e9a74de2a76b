/*
 * Sends a mini-roulette bet: BET_SEND flags a bet as placed and emits "placeBet" through
 * TestSocketIO's shared instance, carrying the player id, game name and Selected_Bet_Amount.
 * DISABLE_BUTTON_AFTER_10SEC switches the chip buttons on or off.
 */
using UnityEngine;
using UnityEngine.UI;

public class Roullate_Mini_Manager : MonoBehaviour
{
    public static Roullate_Mini_Manager Inst;
    public int Selected_Bet_Amount;
    public string Win_wheel_Number;
    public bool BetPlaced;
    void Start()
    {
        Inst = this;
    }
    public void BET_SEND()
    {
        BetPlaced = true;
        JSONObject obj = new JSONObject();
        obj.AddField("playerId", DataManager.Instance.id);
        obj.AddField("gameName", DataManager.Instance.roulette);
        obj.AddField("betPoint", Selected_Bet_Amount);
        TestSocketIO.Instance.SendData("placeBet", obj);
    }
    public void DISABLE_BUTTON_AFTER_10SEC(bool isEnable)
    {
        // FindObjectsOfType skips chips on inactive objects, so those chips keep their old button
        // state.
        foreach (Roullate_Mini_bet_Selection chip in FindObjectsOfType<Roullate_Mini_bet_Selection>())
        {
            chip.GetComponent<Button>().interactable = isEnable;
        }
    }
}
