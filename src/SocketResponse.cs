/*
 * Routes socket events by their "en" name to the join, placeBet, winner and result handlers.
 * ResponseData stores the event's payload in the shared data field that every handler reads. Each
 * handler picks RouletteGM or FunTargetGM by matching gameName against DataManager.roulette or
 * DataManager.funTarget. Join restores saved bets, credit and the timer; winner adds to the win
 * totals; result passes the winning number.
 */
using UnityEngine;
using System;
public class SocketResponse : MonoBehaviour
{
	string Numbers;
	int[] NumberArray;
    public void ResponseData(SocketIO.SocketIOEvent e)
    {
        // ToString on a JSON string keeps its quotes, so they are trimmed before the name is
        // matched.
        string eventName = e.data.GetField("en").ToString().Trim('"');
        print(eventName + " <== RESPONSE RECIEVED DATA ==> " + e.data);
        if (e.data.HasField("data"))
        {
            // The payload arrives as a JSON string and is parsed again. An event without "data"
            // leaves the previous event's payload in place.
            data = new JSONObject(e.data.GetField("data").ToString().Trim('"'));
        }
        print(eventName + " <== RESPONSE RECIEVED DATA ==> " + data);
        switch (eventName)
        {
            case "join":
                JoinFunction();
                break;
            case "placeBet":
                PlaceBetFunction();
                break;
            case "winner":
                WinnerFunction();
                break;
            case "result":
                ResultFunction();
                break;
        }
    }
	float RemaningTime;
	string numbers;
	string hot;
	string cold;
	string winnerNumbers;
	int ResultNumber;
	/// <summary>
	/// Payload of the event being handled, shared by all the handlers.
	/// </summary>
	JSONObject data;
    void JoinFunction()
    {
        Debug.Log("Game Name " + data.GetField("gameName").ToString());
        if (data.GetField("gameName").ToString().Replace("\"", "") == DataManager.Instance.roulette)
        {
            // "[]" means no saved bets, so betting is marked as not yet done.
            if (data.GetField("gameData").ToString() == "[]")
            {
                RouletteGM.Instance.OKBETCLICK = false;
            }
            else
            {
                RouletteGM.Instance.TotalBetsGets = 0;
                // StoreDataQuitTime must have at least as many slots as there are positions. Each
                // position's first key names the bet type, and that key holds the numbers next to
                // an amount. For example, {"Split":["3","6"],"amount":10} gives the name "Split",
                // Amount 10 and the text 3,6, so Place1 is 3 and Place2 is 6.
                for (int j = 0; j < data.GetField("gameData")[0].GetField("position").Count; j++)
                {
                    RouletteGM.Instance.StoreDataQuitTime[j].CoinPostionName = data.GetField("gameData")[0].GetField("position")[j].keys[0];
                    string Amount = data.GetField("gameData")[0].GetField("position")[j].GetField("amount").ToString();
                    Numbers = data.GetField("gameData")[0].GetField("position")[j].GetField(data.GetField("gameData")[0].GetField("position")[j].keys[0]).ToString();
                    RouletteGM.Instance.StoreDataQuitTime[j].Amount = int.Parse(Amount);
                    RouletteGM.Instance.TotalBetsGets += 1;
                    Numbers = Numbers.Replace("[", "").Replace("]", "").Replace("\"", "");
                    NumberArray = Array.ConvertAll(Numbers.Split(','), int.Parse);
                    RouletteGM.Instance.StoreDataQuitTime[j].CoinPostionPlace1 = NumberArray[0];
                    // Only a Split bet uses a second number.
                    if (data.GetField("gameData")[0].GetField("position")[j].keys[0] == "Split")
                    {
                        RouletteGM.Instance.StoreDataQuitTime[j].CoinPostionPlace2 = NumberArray[1];
                    }
                }
                // Runs after every slot and TotalBetsGets are filled, so the saved bets load as a
                // complete set.
                RouletteGM.Instance.LoadDataGets();
                RouletteGM.Instance.OKBETCLICK = true;
                RouletteGM.Instance.closeBetTime = true;

            }
            // InvariantCulture makes "12.5" parse the same whatever the device's locale.
            float RemaningTime = float.Parse(data.GetField("time").ToString(), System.Globalization.CultureInfo.InvariantCulture);
            string numbers = data.GetField("numbers").ToString();
            float PointsGet = float.Parse(data.GetField("creditPoint").ToString(), System.Globalization.CultureInfo.InvariantCulture);
            DataManager.Instance.creditPoint = PointsGet;
            // F2 shows two decimals; for example, 150 becomes "150.00".
            RouletteGM.Instance.ScoreText.text = DataManager.Instance.creditPoint.ToString("F2");
            int takeAmount = 0;
            RouletteGM.Instance.SetCurrentTime(RemaningTime, numbers, takeAmount);
        }
        if (data.GetField("gameName").ToString().Replace("\"", "") == DataManager.Instance.funTarget)
        {
            Debug.Log("1111111111111");
            if (data.GetField("gameData").ToString() == "[]")
            {
                Debug.Log("222222222222222");
                FunTargetGM.Instance.OKBETCLICK = false;
            }
            else
            {
                Debug.Log("33333333333333");
                FunTargetGM.Instance.TotalBetsGets = 0;
                for (int j = 0; j < data.GetField("gameData")[0].GetField("position").Count; j++)
                {
                    // Fun target positions map a number key to an amount, so keys[j] and [j] read
                    // the same entry. For example, {"5":20} gives Number "5" and Amount 20.
                    FunTargetGM.Instance.StoreDataQuitTime[j].Number = data.GetField("gameData")[0].GetField("position").keys[j];
                    string Amount = data.GetField("gameData")[0].GetField("position")[j].ToString();
                    FunTargetGM.Instance.StoreDataQuitTime[j].Amount = int.Parse(Amount);
                    FunTargetGM.Instance.TotalBetsGets += 1;
                }
                FunTargetGM.Instance.LoadDataGets();
                FunTargetGM.Instance.OKBETCLICK = true;
                FunTargetGM.Instance.BetTimeClose = true;
            }
            float RemaningTime = float.Parse(data.GetField("time").ToString(), System.Globalization.CultureInfo.InvariantCulture);
            string numbers = data.GetField("numbers").ToString();
            int takeAmount = 0;
            float PointsGet = float.Parse(data.GetField("creditPoint").ToString(), System.Globalization.CultureInfo.InvariantCulture);
            DataManager.Instance.creditPoint = PointsGet;
            FunTargetGM.Instance.PriceText.text = DataManager.Instance.creditPoint.ToString("F2");
            FunTargetGM.Instance.SetCurrentTime(RemaningTime, numbers, takeAmount);

        }

    }
    void PlaceBetFunction()
    {
        string gameName = data.GetField("gameName").ToString().Replace("\"", "");
        if (gameName == "playToWin")
        {
        }
    }
    void WinnerFunction()
    {
        // The quotes are added to the expected name here, where JoinFunction strips them from the
        // received one.
        if (data.GetField("gameName").ToString() == "\"" + DataManager.Instance.roulette + "\"")
        {
            string WinAmount = data.GetField("data").GetField("winAmount").ToString();
            Debug.Log("Win Amount 2==== " + WinAmount);
            int WinPoints = 0;
            // TryParse leaves 0 on failure, so an amount such as "20.5" adds nothing to either
            // total.
            int.TryParse(WinAmount, out WinPoints);
            RouletteGM.Instance.WinAmount += WinPoints;
            RouletteGM.Instance.TotalWinAmount += WinPoints;
        }
        if (data.GetField("gameName").ToString() == "\"" + DataManager.Instance.funTarget + "\"")
        {
            string WinAmount = data.GetField("data").GetField("winAmount").ToString();
            Debug.Log("Win Amount 2==== " + WinAmount);
            int WinPoints = 0;
            int.TryParse(WinAmount, out WinPoints);
            FunTargetGM.Instance.WinAmounts += WinPoints;
            FunTargetGM.Instance.TotalWinAmount += WinPoints;

        }
    }
    void ResultFunction()
    {
        if (data.GetField("gameName").ToString() == "\"" + DataManager.Instance.roulette + "\"")
        {
            // The payload itself is the winning number. It is unquoted and parsed, and non-numeric
            // text becomes 0.
            string winnerNumber = data.GetField("data").ToString();
            int WinResult = 0;
            int.TryParse(winnerNumber.Replace("\"", ""), out WinResult);
            RouletteGM.Instance.SetNextNumber(WinResult);
        }
        if (data.GetField("gameName").ToString() == "\"" + DataManager.Instance.funTarget + "\"")
        {
            string winnerNumber = data.GetField("data").ToString();
            // Fun target results also carry an "x" field, which is parsed the same way and passed
            // as the second argument.
            string winnerX = data.GetField("x").ToString();
            int WinResult = 0;
            int.TryParse(winnerNumber.Replace("\"", ""), out WinResult);
            int XResult = 0;
            int.TryParse(winnerX.Replace("\"", ""), out XResult);
            FunTargetGM.Instance.SetNextNumber(WinResult, XResult);
        }

    }
}
