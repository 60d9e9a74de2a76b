/*
 * SET_DetailsPAGE fills five detail labels with the ticket, game, played, won and result strings;
 * the instance is published as Inst in Start, so calls through Inst need Start to have run.
 */
using UnityEngine;
using UnityEngine.UI;

public class Roullate_Mini_GameInfo_Manager : MonoBehaviour
{
    public static Roullate_Mini_GameInfo_Manager Inst;
    public string SelectedRow_DATA_ID;
    public Text TxtTick_ID, TxtGame_ID, Txt_Played, Txt_Won, Txt_Results;
    void Start()
    {
        Inst = this;
    }
    public void SET_DetailsPAGE(string TickID, string GameID, string Played, string Won, string Results, JSONObject data)
    {
        TxtTick_ID.text = TickID;
        TxtGame_ID.text = GameID;
        Txt_Played.text = Played;
        Txt_Won.text = Won;
        Txt_Results.text = Results;
    }
}
