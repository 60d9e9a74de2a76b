/*
 * Drives the FunTarget game end to end through a Session. Each test logs in, joins the game, and
 * sends clicks, waits and pauses to the player. It then checks lines of the rendered screen text
 * or fields of FunTargetGM.Instance. Credit assertions start from the 5000.00 that Join expects
 * for player1, or 100.00 for player2, minus bets plus any win.
 */
using System.Text.RegularExpressions;
using Example;
using Xunit;

namespace Tests
{
    public class FunTargetTests : Session
    {
        /// <summary>
        /// Thirty-second rounds bound the waits in the round and win tests; the game name is what
        /// Join clicks and the prefix of the credit line it waits for.
        /// </summary>
        public FunTargetTests() : base(30, "FunTarget")
        {
        }

        [Fact]
        public void JoinShowsTheTimerTheLastNumbersAndTheCredit()
        {
            Join();
            Do("wait 1.2");
            string screen = Player.Show();
            // After 1.2 seconds of a 30-second round, the countdown must read between 20 and 39.
            Assert.Matches(@"FunTarget/Timer: 00 : (2\d|3\d)\n", screen);
            Assert.Equal(15, Regex.Matches(screen, @"FunTarget/LastNumbers/Last\d+: \d\n").Count);
        }

        [Fact]
        public void ChoosingACoinMarksIt()
        {
            Join();
            Do("click Coin500");
            Assert.True(Shows("FunTarget/Coins/Coin500/Selected: image Selected, white"));
            Assert.False(Shows("FunTarget/Coins/Coin10/Selected: image Selected, white"));
        }

        [Fact]
        public void PlacingBetsPutsAmountsOnTheNumbersAndTakesTheCredit()
        {
            Join();
            // Coin50 goes on Number3 twice and on Number7 once: 100 + 50 = 150 bet, so the credit
            // is 5000 − 150 = 4850.
            Do("click Coin50", "click Number3", "click Number7", "click Number3");
            Assert.True(Shows("FunTarget/Board/Number3/Amount: 100"));
            Assert.True(Shows("FunTarget/Board/Number7/Amount: 50"));
            Assert.True(Shows("FunTarget/TotalBet: 150"));
            Assert.True(Shows("FunTarget/Credit: 4850"));
        }

        [Fact]
        public void ABetAboveTheCreditIsRefused()
        {
            Join("player2", "pass2");
            Do("click Coin500", "click Number2");
            Assert.True(Shows("FunTarget/Message: Not Enough Credit Points !!"));
            Assert.True(Shows("FunTarget/Credit: 100.00"));
        }

        [Fact]
        public void TheRightButtonRemovesTheAmountOfANumber()
        {
            Join();
            // Removing Number3's 100 refunds it, giving 4850 + 100 = 4950 and leaving only
            // Number7's 50.
            Do("click Coin50", "click Number3", "click Number7", "rightclick Number3");
            Assert.True(Shows("FunTarget/Board/Number3/Amount: "));
            Assert.True(Shows("FunTarget/Credit: 4950"));
            Assert.True(Shows("FunTarget/TotalBet: 50"));
        }

        [Fact]
        public void CancelGivesTheCreditBack()
        {
            Join();
            Do("click Coin100", "click Number3", "click Number7", "click Cancel");
            Assert.True(Shows("FunTarget/Board/Number7/Amount: "));
            Assert.True(Shows("FunTarget/Credit: 5000"));
            Assert.True(Shows("FunTarget/TotalBet: 0"));
        }

        [Fact]
        public void OkBetSendsTheBetAndJoiningAgainRestoresIt()
        {
            Join();
            Do("click Coin50", "click Number3", "click Number7", "click OkBet");
            Assert.True(Shows("FunTarget/Message: Bet Accepted"));
            // Pausing leaves the game for the lobby; on rejoining, the accepted 100 must stay
            // deducted and the amounts must be back on the board.
            Do("wait 0.5", "pause");
            Until("Canvas/MainMenu/UserName: player1");
            Do("click FunTarget");
            Until("FunTarget/Credit: 4900.00");
            Assert.True(Shows("FunTarget/Board/Number3/Amount: 50"));
            Assert.True(Shows("FunTarget/Board/Number7/Amount: 50"));
        }

        [Fact]
        public void TheRoundClosesBetsSpinsAndAddsTheResult()
        {
            Join();
            // Waits past the 30-second round; the click after betting closes must not add a bet.
            Until("FunTarget/Message: Bet Time Over", 40);
            Do("click Number3");
            Assert.True(Shows("FunTarget/TotalBet: 0"));
            FunTargetGM game = FunTargetGM.Instance;
            // Empty and New State are excluded, so the wait ends only on a state that can be
            // compared with the stop number.
            Until(() => game.WheelAnimation.enabled && game.WheelAnimation.state != "New State" && game.WheelAnimation.state != "", 30, "the wheel did not turn");
            Assert.Equal(game.GetNumberToStop.ToString(), game.WheelAnimation.state);
            Until("FunTarget/Wheel/Center: image x" + game.GetX + ", white", 6);
            Until("FunTarget/Message: Minimum Bet 10", 3);
            Assert.True(Shows("FunTarget/LastNumbers/Last15: " + game.GetNumberToStop));
        }

        [Fact]
        public void AWinIsTakenAndTheLastBetRepeated()
        {
            Join();
            // Places one bet on each of Number0 to Number9, the digits the last-number lines
            // accept, using the default coin, which the repeat check shows is 10: 100 in all,
            // leaving 4900.
            for (int number = 0; number < 10; number++)
            {
                Do("click Number" + number);
            }
            Do("click OkBet");
            Until(() => FunTargetGM.Instance.TakeAniStart, 50, "no win");
            int win = FunTargetGM.Instance.TotalWinAmount;
            Assert.Equal(90 * FunTargetGM.Instance.GetX, win);
            Assert.True(Shows("FunTarget/WinAmount: " + win));
            Do("click Take");
            Assert.True(Shows("FunTarget/Credit: " + (4900 + win)));
            // Repeating takes another 100, hence 4800 + win.
            Do("click RepeatBet");
            Assert.True(Shows("FunTarget/Board/Number9/Amount: 10"));
            Assert.True(Shows("FunTarget/Credit: " + (4800 + win)));
        }

        [Fact]
        public void QuitReturnsToTheLobby()
        {
            Join();
            Do("click Quit");
            Until("Canvas/MainMenu/Balance: 5000");
        }
    }
}
