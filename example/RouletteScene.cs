/*
 * Builds the roulette scene: RouletteGM and BetsystemR share one object, which carries the timer
 * and score labels, a wheel with one collider per pocket, the ball track, the chip templates, the
 * betting table and the coin row. Numbers run 0 to 36, and 37 stands for the double zero, giving
 * 38 pockets. The local Range helper yields an inclusive stepped sequence. Spot makes one
 * clickable table area holding the numbers it covers, and Spots puts those areas into a
 * fixed-length array indexed by each bet's first number. Wheel angles come from
 * RouletteWheel.Order, so pocket positions follow that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    static class RouletteScene
    {
        public static void Build()
        {
            int[] red = { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 };
            // Black is every number from 1 to 36 that is not red, which is 18 numbers.
            int[] black = Enumerable.Range(1, 36).Except(red).ToArray();
            // Inclusive stepped range: Range(1, 34, 3) gives (34 - 1) / 3 + 1 = 12 values, 1, 4,
            // and so on up to 34.
            IEnumerable<int> Range(int from, int to, int step = 1) => Enumerable.Range(0, (to - from) / step + 1).Select(i => from + i * step);
            // 37 is shown as 00; every other number is shown as itself.
            string Number(int n) => n == 37 ? "00" : n.ToString();

            RouletteGM game = Ui.Add<RouletteGM>("Roulette");
            Transform root = game.transform;
            BetsystemR bets = game.gameObject.AddComponent<BetsystemR>();
            game.time = Program.RoundSeconds;
            game.timerImage = Ui.Picture("Timer", root, "Timer");
            game.timerColor = new[] { Color.white, Color.red };
            game.TimerTextColor = new[] { Color.white, Color.red };
            game.timerAnimation = Ui.Picture("TimerAnimation", root, "Clock").gameObject;
            game.timerAnimation.SetActive(false);
            game.TimerText = Ui.Label("TimerText", root);
            game.TextTime = true;
            game.WinNumber = Ui.Label("Win", root, "0");
            game.TotalBetText = Ui.Label("TotalBet", root, "0");
            game.ScoreText = Ui.Label("Credit", root);
            game.CreditError = Ui.Label("Message", root);
            // Zero goes to GreenTexts, the black numbers to WhiteText and the red numbers to
            // RedText.
            game.GreenTexts = new[] { 0 };
            game.WhiteText = black;
            game.RedText = red;
            Transform last = Ui.Node("LastNumbers", root).transform;
            // Fifteen history labels, matching the fifteen slots of Last15Numbers.
            game.LastDataStore = Range(1, 15).Select(i => Ui.Label("Last" + i, last)).ToArray();
            game.Last15Numbers = new int[15];

            game.NormalTake = new Sprite("Take");
            game.SelectTake = new Sprite("TakeSelected");
            game.NormalOkBet = new Sprite("OkBet");
            game.SelectOkBet = new Sprite("OkBetSelected");
            game.Normalcancle = new Sprite("Cancel");
            game.Selectcancle = new Sprite("CancelSelected");
            game.QuitButton = Ui.Button("Quit", root);
            game.CancleBet = Ui.Button("Cancel", root);
            game.OkBet = Ui.Button("OkBet", root);
            game.TakeButton = Ui.Button("Take", root);
            game.ReplaceBetButton = Ui.Button("RepeatBet", root);
            // The repeat-bet button shows the NormalOkBet sprite and starts hidden.
            game.ReplaceBetButton.GetComponent<Image>().sprite = game.NormalOkBet;
            game.ReplaceBetButton.gameObject.SetActive(false);
            game.CenterImage = Ui.Picture("CenterImage", root, "Center").gameObject;
            game.CenterImage.AddComponent<Animator>();

            Image wheel = Ui.Picture("Wheel", root, "Wheel");
            game.Wheel = (RectTransform)wheel.transform;
            game.WheelAnimation = wheel.gameObject.AddComponent<Animator>();
            // The Animator starts disabled; RouletteWheel, added next, advances pockets only while
            // this Animator is enabled with a positive speed.
            game.WheelAnimation.enabled = false;
            wheel.gameObject.AddComponent<RouletteWheel>();
            // Number n's angle is its index in RouletteWheel.Order times 360/38: 0 is at index 0,
            // so 0 degrees; 28 at index 1 gives about 9.47; 37 at index 19 gives 180.
            game.WheelPostions = Range(0, 37).Select(n => Array.IndexOf(RouletteWheel.Order, n) * 360f / 38).ToArray();
            // The colliders are indexed by number, which is how RouletteWheel looks them up
            // through Order.
            game.NumberColliders = Range(0, 37).Select(n => Ui.Add<BoxCollider2D>("Pocket" + n, wheel.transform)).ToArray();
            game.TargetPointAnimation = Ui.Animator("BallTrack", root);
            game.TargerPointFunRoulette = game.TargetPointAnimation.gameObject;
            game.Ball = Ui.Picture("Ball", game.TargerPointFunRoulette.transform, "Ball").gameObject;
            game.Ball.AddComponent<BallRoulette>();

            // Makes a root-level image with a BetCoinsR whose IsNotCoin is set from removable,
            // then registers it with PlayerLoop.Prefab.
            GameObject Chip(string name, string sprite, bool removable)
            {
                GameObject chip = Ui.Picture(name, null, sprite).gameObject;
                chip.AddComponent<BetCoinsR>().IsNotCoin = removable;
                PlayerLoop.Prefab(chip);
                return chip;
            }
            // The shared coin template has IsNotCoin false and a Text child; the per-amount chips
            // made below use true.
            game.CloneCoinPrefeb = Chip("Coin", "Chip", false);
            Ui.Label("Text", game.CloneCoinPrefeb.transform);
            game.Prefeb = Ui.Add<ReplaceBetStore>("ReplaceBet").gameObject;
            PlayerLoop.Prefab(game.Prefeb);
            game.ReplaceBetCoins = new GameObject[0];
            // Two hundred empty entries.
            game.StoreDataQuitTime = Range(1, 200).Select(i => new UserDataWheelGame()).ToList();

            game.TableAnimation = Ui.Animator("Table", root);
            Transform table = game.TableAnimation.transform;
            // Spot: a node with a Button and a BetButtonsR holding its numbers and set name, plus
            // a child named Text, which is a plain node with no Text component.
            GameObject Spot(string name, string set, params int[] numbers)
            {
                GameObject spot = Ui.Node(name, table);
                spot.AddComponent<Button>();
                BetButtonsR bet = spot.AddComponent<BetButtonsR>();
                bet.BetOnNumber = numbers;
                bet.BetSetName = set;
                Ui.Node("Text", spot.transform);
                return spot;
            }
            // Each area is stored at the index of its first number, and every other slot stays
            // null; Side has length 36 but Side[3] is null, because 3 ends a row.
            GameObject[] Spots(int length, IEnumerable<int> firsts, Func<int, GameObject> spot)
            {
                GameObject[] spots = new GameObject[length];
                foreach (int n in firsts)
                {
                    spots[n] = spot(n);
                }
                return spots;
            }
            // Straight-up bets at indexes 0 to 37, with 37 named Straight00.
            game.Numbers = Spots(38, Range(0, 37), n => Spot("Straight" + Number(n), "StraightUp", n));
            // Side splits pair n with n + 1, skipping multiples of 3 so no split wraps past a row
            // end (2_3 exists, 3_4 does not); Down pairs n with n + 3 up to 33_36.
            game.Side = Spots(36, Range(1, 35).Where(n => n % 3 != 0), n => Spot($"Split{n}_{n + 1}", "Split", n, n + 1));
            game.Down = Spots(34, Range(1, 33), n => Spot($"Split{n}_{n + 3}", "Split", n, n + 3));
            // A corner n covers n, n + 1, n + 3 and n + 4, so Corner32 covers 32, 33, 35 and 36.
            game.Center = Spots(33, Range(1, 32).Where(n => n % 3 != 0), n => Spot("Corner" + n, "Corner", n, n + 1, n + 3, n + 4));
            // Streets start at 1, 4, up to 34 with three numbers each; six-lines start at 1 up to
            // 31 and span six numbers, so SixLine31 covers 31 to 36.
            game.Row = Spots(35, Range(1, 34, 3), n => Spot("Street" + n, "Street", n, n + 1, n + 2));
            game.SixLine = Spots(32, Range(1, 31, 3), n => Spot("SixLine" + n, "SixLine", Range(n, n + 5).ToArray()));
            // Four fixed spots combining 0 and 37 with their neighbours; Tiro covers 0, 37 and 2.
            game.Zeros = new[] { Spot("Split00_0", "Split", 37, 0), Spot("Split0_1", "Split", 0, 1), Spot("Tiro", "Tiro", 0, 37, 2), Spot("Split00_3", "Split", 37, 3) };
            (string, IEnumerable<int>)[] outside = { ("1-12", Range(1, 12)), ("13-24", Range(13, 24)), ("25-36", Range(25, 36)), ("Low", Range(1, 18)), ("High", Range(19, 36)), ("Odd", Range(1, 35, 2)), ("Even", Range(2, 36, 2)), ("Red", red), ("Black", black) };
            // Three columns come first, each c, c + 3, up to c + 33, which is 12 numbers; then the
            // nine outside bets, whose name also serves as the set name.
            game.Others = Range(1, 3).Select(c => Spot("Column" + c, "Column", Range(c, c + 33, 3).ToArray())).Concat(outside.Select(o => Spot(o.Item1, o.Item1, o.Item2.ToArray()))).ToArray();

            Transform highlights = Ui.Node("Highlights", table).transform;
            // Thirty-eight highlight animators, one per number including 00, all disabled by
            // Ui.Animator's default.
            bets.SelectObjectAnimation = Range(0, 37).Select(n => Ui.Animator("Highlight" + Number(n), highlights)).ToList();
            bets.SelectObject = new GameObject[0];
            bets.selectObjectZero = new GameObject[0];
            Transform coins = Ui.Node("Coins", root).transform;
            int[] amounts = { 10, 50, 100, 500, 1000 };
            // Each coin keeps its position as CoinIndex, gets its own removable chip template
            // named after its amount, and has a Selected marker that starts hidden.
            bets.selectButtons = new GameObject[amounts.Length];
            for (int i = 0; i < amounts.Length; i++)
            {
                CoinManager coin = Ui.Button("Coin" + amounts[i], coins).gameObject.AddComponent<CoinManager>();
                coin.AmountOfCoins = amounts[i];
                coin.CoinIndex = i;
                coin.CoinSelect = coin.GetComponent<Button>();
                coin.betsystemR = bets;
                // Only the first coin, worth 10, is the default.
                coin.defaultSelect = i == 0;
                coin.CoinPrefer = Chip("Chip" + amounts[i], "Chip" + amounts[i], true);
                bets.selectButtons[i] = Ui.Picture("Selected", coin.transform, "Selected").gameObject;
                bets.selectButtons[i].SetActive(false);
            }
        }
    }
}
