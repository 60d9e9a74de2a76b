/*
 * Fills one report row with a user's name and seven amount figures from a JSON record, with no
 * parsing or arithmetic. Each field's raw text is trimmed of the Casino_Config.Inst.trim_char_arry
 * characters before it is displayed.
 */
using UnityEngine;
using UnityEngine.UI;
public class Roullate_Mini_PFB_Report : MonoBehaviour
{
    public static Roullate_Mini_PFB_Report Inst;
    [SerializeField] Text TxtName, TxtPlay, TxtWin, TxtClaim, TxtUnClaim,TxtEnd, TxtCOMM,TxtNTP;

    private void Start()
    {
        // With several report rows, Inst ends up as whichever row ran Start last.
        Inst = this;
    }
    public void SET_DATA(JSONObject data)
    {
        TxtName.text = data.GetField("user_name").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        TxtPlay.text = data.GetField("play_amount").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        TxtWin.text = data.GetField("win_amount").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        TxtClaim.text = data.GetField("claim_amount").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        TxtUnClaim.text = data.GetField("unclaim_amount").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        TxtEnd.text = data.GetField("end_amount").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        TxtCOMM.text = data.GetField("commission_amount").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        TxtNTP.text = data.GetField("ntp_amount").ToString().Trim(Casino_Config.Inst.trim_char_arry);
    }
}
