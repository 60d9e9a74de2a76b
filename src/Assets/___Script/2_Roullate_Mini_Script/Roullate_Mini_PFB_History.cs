/*
 * Shows one row of a game-history list and lets the player pick it. SET_DATA fills the row's texts
 * from a JSON record. A click raises a shared selection event that every enabled row hears. The
 * clicked row turns green and sends its details to Roullate_Mini_GameInfo_Manager, while the other
 * rows turn white.
 */
using UnityEngine;
using UnityEngine.UI;

public class Roullate_Mini_PFB_History : MonoBehaviour
{
    public static Roullate_Mini_PFB_History Inst;
    [SerializeField] Text TxtTick_ID,TxtGame_ID,Txt_Played,Txt_Won,Txt_End,Txt_Status,Txt_Drow_TIme,Txt_Ticket_Time, Txt_Results;
    /// <summary>
    /// Database id read from the record's "_id" field. It is handed to
    /// Roullate_Mini_GameInfo_Manager on click, while highlighting matches on the ticket id
    /// instead.
    /// </summary>
    public string _id;
    JSONObject DATA;
    private void Start()
    {
        // Every row sets Inst in Start, so with several rows it points at whichever row started
        // last.
        Inst = this;
    }
    public void ON_ROW_Click()
    {
        Roullate_Mini_GameInfo_Manager.Inst.SelectedRow_DATA_ID = _id;
        // The event carries the ticket id text rather than _id, so rows are matched by what they
        // display.
        Roullate_Mini_EventSystem.SELECTED_HISTORY_ROW(TxtTick_ID.text);
    }
    private void OnEnable()
    {
        Roullate_Mini_EventSystem.Game_History_Row_Selected += IM_SELECTED;
    }
    public void OnDisable()
    {
        Roullate_Mini_EventSystem.Game_History_Row_Selected -= IM_SELECTED;
    }
    private void IM_SELECTED(string TickID)
    {
        // Rows that share a ticket id would all turn green, and each would push its own details.
        if (TickID.Equals(TxtTick_ID.text))
        {
            GetComponent<Image>().color = Color.green;
            Roullate_Mini_GameInfo_Manager.Inst.SET_DetailsPAGE(TxtTick_ID.text, TxtGame_ID.text, Txt_Played.text, Txt_Won.text, Txt_Results.text, DATA);
        }
        else { GetComponent<Image>().color = Color.white; }
    }
    private void IM_NOT_SELECTED(string TxtName_data)
    {
        GetComponent<Image>().color = Color.white;
    }

    public void SET_DATA(JSONObject data)
    {
        DATA = data;
        // Each field's raw text has the characters of Casino_Config.Inst.trim_char_arry stripped
        // from both ends before it is displayed.
        TxtTick_ID.text = data.GetField("ticket_id").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        TxtGame_ID.text = data.GetField("game_id").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        Txt_Played.text = data.GetField("total_bet_amount").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        Txt_Won.text = data.GetField("total_win_amount").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        // The net figure is played minus won, parsed with the invariant culture: played 100.5 and
        // won 30 gives 70.5. A non-numeric amount throws here, so the fields after it stay unset.
        Txt_End.text = (double.Parse(Txt_Played.text, System.Globalization.CultureInfo.InvariantCulture) - double.Parse(Txt_Won.text, System.Globalization.CultureInfo.InvariantCulture)).ToString();
        int status = int.Parse(data.GetField("status").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        Txt_Results.text = data.GetField("result_card").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        Txt_Drow_TIme.text = data.GetField("draw_time").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        Txt_Ticket_Time.text = data.GetField("createdAt").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        _id = data.GetField("_id").ToString().Trim(Casino_Config.Inst.trim_char_arry);

        // Status 0 blanks the label. A value outside 0 to 4 leaves whatever text the label already
        // had.
        switch (status)
        {
            case 0: Txt_Status.text = ""; break;
            case 1: Txt_Status.text = "Canceled"; break;
            case 2: Txt_Status.text = "Not claim"; break;
            case 3: Txt_Status.text = "Claim"; break;
            case 4: Txt_Status.text = "Loss"; break;
        }
    }
}
