/*
 * Builds the FunTarget scene as an object tree and fills the fields that its FunTargetGM and
 * BetSystemFT components read. Build creates a root sized to the screen. Under it, through the Ui
 * helpers, it hangs the labels, the wheel with its slot colliders, the buttons, the number board
 * and the coin row, and assigns each object to its matching field. Each button's normal-state
 * sprite is read back from that button's own Image, while the alternate-state sprites are made
 * new. The board and the coins share one BetSystemFT instance, and each number button and each
 * coin holds a reference to it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    static class FunTargetScene
    {
        /// <summary>
        /// Ui.Button names a button's sprite after the button, so this returns the sprite that
        /// button was created with, used as its normal-state sprite.
        /// </summary>
        static Sprite SpriteOf(Button button) => button.GetComponent<Image>().sprite;

        public static void Build()
        {
            GameObject root = Ui.Node("FunTarget");
            ((RectTransform)root.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
            FunTargetGM game = root.AddComponent<FunTargetGM>();
            // The round length comes from the ROUND_SECONDS environment variable and is 60 when
            // that variable is unset.
            game.time = Program.RoundSeconds;
            game.TimerText = Ui.Label("Timer", root.transform);
            game.TimerTextColor = new[] { Color.white, Color.red };
            game.olor = Color.yellow;
            // Passing false creates the timer animation object inactive, so it starts hidden.
            game.timerAnimation = Ui.Node("TimerAnimation", root.transform, false);
            game.PriceText = Ui.Label("Credit", root.transform);
            game.CreditError = Ui.Label("Message", root.transform);
            game.TotalBetText = Ui.Label("TotalBet", root.transform, "0");
            game.WinAmount = Ui.Label("WinAmount", root.transform, "0");

            Transform last = Ui.Node("LastNumbers", root.transform).transform;
            // Fifteen history labels, Last1 to Last15, the same count as the fifteen slots of
            // Last15Numbers on the next line.
            game.LastDataStore = Enumerable.Range(1, 15).Select(i => Ui.Label("Last" + i, last)).ToArray();
            game.Last15Numbers = new int[15];

            game.WheelAnimation = Ui.Animator("Wheel", root.transform);
            Transform wheel = game.WheelAnimation.transform;
            game.Wheel = (RectTransform)wheel;
            // Ten positions at 36-degree steps cover a full turn: index i maps to i*36, so slot 3
            // sits at 108 and slot 9 at 324.
            game.WheelPostions = Enumerable.Range(0, 10).Select(i => i * 36f).ToArray();
            // One BoxCollider2D per slot, Slot0 to Slot9, parented to the wheel transform so they
            // inherit its rotation.
            game.ColliderGameObject = Enumerable.Range(0, 10).Select(i => Ui.Add<BoxCollider2D>("Slot" + i, wheel).gameObject).ToArray();
            game.Center = Ui.Picture("Center", wheel, "x1");
            // Three center sprites x1 to x3; the Center image starts on x1.
            game.CenterImages = Enumerable.Range(1, 3).Select(i => new Sprite("x" + i)).ToArray();
            // The pointer sits under the root, not the wheel, so it does not inherit the wheel's
            // transform; it gets a BoxCollider2D beside its StopPointFunTarget component.
            Ui.Add<StopPointFunTarget>("Pointer", root.transform).gameObject.AddComponent<BoxCollider2D>();

            game.QuitButton = Ui.Button("Quit", root.transform);
            game.CancleBet = Ui.Button("Cancel", root.transform);
            game.OkBet = Ui.Button("OkBet", root.transform);
            game.TakeButton = Ui.Button("Take", root.transform);
            game.ResetButton = Ui.Button("RepeatBet", root.transform);
            // The repeat-bet button starts hidden.
            game.ResetButton.gameObject.SetActive(false);
            // Each pair below is a normal sprite taken from the button plus a newly made alternate
            // sprite.
            game.OkBetSprite = SpriteOf(game.OkBet);
            game.EmptyBetSprite = new Sprite("OkBetEmpty");
            game.CancleBetSprite = SpriteOf(game.CancleBet);
            game.CancleEmptySprite = new Sprite("CancelEmpty");
            game.TakeNormal = SpriteOf(game.TakeButton);
            game.TakeSelect = new Sprite("TakeSelect");
            game.PreBetSprite = SpriteOf(game.ResetButton);
            game.PreSprite = new Sprite("RepeatBetEmpty");
            // Ten entries each, the same count as the wheel slots and the number buttons.
            game.StoreDataAmount = new float[10];
            game.StoreDataQuitTime = Enumerable.Range(0, 10).Select(i => new UserDataWhenQuit()).ToList();

            GameObject board = Ui.Node("Board", root.transform);
            BetSystemFT bets = board.AddComponent<BetSystemFT>();
            bets.Win = Ui.Label("Win", board.transform);
            // The clear-bet button is the same Cancel Button the game component holds, so both
            // components act on one object.
            bets.ClearBetButton = game.CancleBet;
            // Each BetButtonFT has an Index equal to its position in numberButtons, points back to
            // the shared bets, and gets an Amount label as a child.
            bets.numberButtons = Enumerable.Range(0, 10).Select(i =>
            {
                Button button = Ui.Button("Number" + i, board.transform);
                BetButtonFT number = button.gameObject.AddComponent<BetButtonFT>();
                number.Index = i;
                number.CurrentButton = button;
                number.buttonImage = button.GetComponent<Image>();
                number.betSystemFT = bets;
                number.AmountText = Ui.Label("Amount", button.transform);
                number.EmptySprite = SpriteOf(button);
                number.SelectSprite = new Sprite("Number" + i + "Selected");
                return number;
            }).ToArray();
            // The same ten BetButtonFT components also serve as the selection animation list.
            bets.SelectObjectAnimation = bets.numberButtons.ToList();

            Transform coins = Ui.Node("Coins", root.transform).transform;
            // A value's position here becomes its CoinIndex, so Coin10 is index 0 and Coin1000 is
            // index 4.
            int[] amounts = { 10, 50, 100, 500, 1000 };
            bets.SelectObject = amounts.Select((amount, i) =>
            {
                CoinManager coin = Ui.Button("Coin" + amount, coins).gameObject.AddComponent<CoinManager>();
                coin.AmountOfCoins = amount;
                coin.CoinIndex = i;
                coin.CoinSelect = coin.GetComponent<Button>();
                coin.betSystemFT = bets;
                // Only the first coin, worth 10, is flagged as the default selection.
                coin.defaultSelect = i == 0;
                // SelectObject gets each coin's Selected marker image, not the coin itself, in the
                // same order as amounts.
                return Ui.Picture("Selected", coin.transform, "Selected").gameObject;
            }).ToArray();
        }
    }
}
