/*
 * Static events for history-row and bet selection; each raise method passes its string to the
 * event and does nothing when the event has no subscribers.
 */
using System;

public static class Roullate_Mini_EventSystem
{
    public static event Action<string> Game_History_Row_Selected;
    public static event Action<string> BetSelect_Roullate0;

    public static void SELECTED_HISTORY_ROW(string TickID)
    {
        Game_History_Row_Selected?.Invoke(TickID);
    }
    public static void SelectedBET_Roullate0(string BetName)
    {
        BetSelect_Roullate0?.Invoke(BetName);
    }
}
