using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using Example;
using SocketIO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class BetRulesTests : IDisposable
    {
        readonly Player player = new Player();

        public BetRulesTests()
        {
            Environment.SetEnvironmentVariable("PLAYER_PREFS_DIR", Directory.CreateTempSubdirectory().FullName);
            PlayerLoop.Reset();
            Program.Start("http://localhost:1", player);
            SceneManager.LoadScene("Roulette");
            player.Frame();
            player.Frame();
            DataManager.Instance.creditPoint = 1000;
        }

        public void Dispose() => PlayerLoop.Reset();

        void Do(params string[] lines)
        {
            foreach (string line in lines)
            {
                Assert.Equal("", player.Execute(line));
            }
        }

        static string Sent()
        {
            SocketIOComponent socket = UnityEngine.Object.FindObjectsOfType<SocketIOComponent>()[0];
            IList pending = (IList)typeof(SocketIOComponent).GetField("pending", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(socket);
            KeyValuePair<string, JsonElement> last = (KeyValuePair<string, JsonElement>)pending[pending.Count - 1];
            Assert.Equal("placeBet", last.Key);
            return last.Value.GetRawText();
        }

        [Fact]
        public void LoadDataGetsPutsEachKindOfPositionOnItsSpot()
        {
            (string name, int first, int second, string spot)[] positions =
            {
                ("Split", 37, 0, "Split00_0"), ("Split", 0, 1, "Split0_1"), ("Split", 37, 3, "Split00_3"), ("Split", 8, 9, "Split8_9"), ("Split", 8, 11, "Split8_11"),
                ("Tiro", 0, 0, "Tiro"), ("StraightUp", 17, 0, "Straight17"), ("StraightUp", 37, 0, "Straight00"), ("Corner", 5, 0, "Corner5"), ("Street", 4, 0, "Street4"),
                ("SixLine", 7, 0, "SixLine7"), ("Column", 1, 0, "Column1"), ("Column", 2, 0, "Column2"), ("Column", 3, 0, "Column3"), ("1-12", 1, 0, "1-12"),
                ("13-24", 13, 0, "13-24"), ("25-36", 25, 0, "25-36"), ("Low", 1, 0, "Low"), ("High", 19, 0, "High"), ("Odd", 1, 0, "Odd"), ("Even", 2, 0, "Even"),
                ("Red", 1, 0, "Red"), ("Black", 2, 0, "Black")
            };
            RouletteGM game = RouletteGM.Instance;
            for (int i = 0; i < positions.Length; i++)
            {
                game.StoreDataQuitTime[i] = new UserDataWheelGame { CoinPostionName = positions[i].name, Amount = 10 + i, CoinPostionPlace1 = positions[i].first, CoinPostionPlace2 = positions[i].second };
            }
            game.TotalBetsGets = positions.Length;
            game.LoadDataGets();
            string screen = Player.Show();
            for (int i = 0; i < positions.Length; i++)
            {
                Assert.Contains("Roulette/Table/" + positions[i].spot + "/Text/Coin(Clone)/Text: " + (10 + i) + "\n", screen);
            }
            Assert.Contains("Roulette/TotalBet: " + Enumerable.Range(10, positions.Length).Sum() + "\n", screen);
        }

        [Fact]
        public void RouletteBetMessageListsEveryCoinWithItsNumbers()
        {
            Do("click Coin50", "click Split1_2", "click Coin10", "click Straight17", "click Column1", "click OkBet", "wait 0.5");
            Assert.Equal("{\"playerId\":\"\",\"gameName\":\"roulette\",\"position\":[{\"StraightUp\":[17],\"amount\":10},{\"Split\":[1,2],\"amount\":50},"
                + "{\"Column\":[1,4,7,10,13,16,19,22,25,28,31,34],\"amount\":10}],\"betPoint\":70}", Sent());
        }

        [Fact]
        public void FunTargetBetMessageMapsEachNumberToItsAmount()
        {
            SceneManager.LoadScene("FunTarget");
            player.Frame();
            player.Frame();
            Do("click Coin50", "click Number7", "click Coin10", "click Number3", "click Number3", "click OkBet", "wait 0.5");
            Assert.Equal("{\"playerId\":\"\",\"gameName\":\"funTarget\",\"position\":{\"3\":20,\"7\":50},\"betPoint\":70}", Sent());
        }
    }
}
