/*
 * Runs the Roulette game end to end in the same way as the FunTarget tests, with 30-second rounds.
 * Placed chips appear as Chip clones under table spots, and restored bets appear as Coin clones
 * with amount text. The result is read from the pocket that holds the ball. Number 37 is written
 * as 00, both in the last-number lines and when compared with the stop number.
 */
using System.Text.RegularExpressions;
using Example;
using Xunit;

namespace Tests
{
    public class RouletteTests : Session
    {
        public RouletteTests() : base(30, "Roulette")
        {
        }

        [Fact]
        public void JoinShowsTheTimerTheLastNumbersAndTheCredit()
        {
            Join();
            Do("wait 1.2");
            string screen = Player.Show();
            Assert.Matches(@"Roulette/TimerText: 00 : (2\d|3\d)\n", screen);
            // Each of the 15 last-number lines must hold 0 to 36 or 00.
            Assert.Equal(15, Regex.Matches(screen, @"Roulette/LastNumbers/Last\d+: (\d|[12]\d|3[0-6]|00)\n").Count);
            // The newest stored number, with 37 written as 00, must equal the text of the last
            // display slot.
            Assert.Equal(RouletteGM.Instance.Last15Numbers[14] == 37 ? "00" : RouletteGM.Instance.Last15Numbers[14].ToString(), RouletteGM.Instance.LastDataStore[14].text);
        }

        [Fact]
        public void ChoosingACoinMarksIt()
        {
            Join();
            // Coin10 is selected on joining.
            Assert.True(Shows("Roulette/Coins/Coin10/Selected: image Selected, white"));
            Do("click Coin500");
            Assert.True(Shows("Roulette/Coins/Coin500/Selected: image Selected, white"));
            Assert.False(Shows("Roulette/Coins/Coin10/Selected: image Selected, white"));
        }

        [Fact]
        public void PlacingBetsPutsCoinsOnTheSpotsAndTakesTheCredit()
        {
            Join();
            // Coin50 goes on Straight17 and on Split1_2: 100 bet, 4900 left.
            Do("click Coin50", "click Straight17", "click Split1_2");
            Assert.True(Shows("Roulette/Table/Straight17/Chip50(Clone): image Chip50, white"));
            Assert.True(Shows("Roulette/Table/Split1_2/Chip50(Clone): image Chip50, white"));
            Assert.True(Shows("Roulette/TotalBet: 100"));
            Assert.True(Shows("Roulette/Credit: 4900"));
        }

        [Fact]
        public void ABetAboveTheCreditIsRefused()
        {
            Join("player2", "pass2");
            Do("click Coin500", "click Straight17");
            Assert.True(Shows("Roulette/Message: Not Enough Credit Points !!"));
            Assert.True(Shows("Roulette/TotalBet: 0"));
        }

        [Fact]
        public void TheRightButtonRemovesACoin()
        {
            Join();
            // Two 50 bets, then removing the Straight17 chip refunds 50: 5000 − 100 + 50 = 4950,
            // with Red's 50 still bet.
            Do("click Coin50", "click Straight17", "click Red", "rightclick Straight17/Chip50(Clone)");
            Assert.Null(Player.Find("Straight17/Chip50(Clone)"));
            Assert.True(Shows("Roulette/Credit: 4950"));
            Assert.True(Shows("Roulette/TotalBet: 50"));
        }

        [Fact]
        public void CancelGivesTheCreditBack()
        {
            Join();
            Do("click Coin100", "click Straight17", "click Split1_2", "click Cancel");
            Assert.Null(Player.Find("Straight17/Chip100(Clone)"));
            Assert.True(Shows("Roulette/Credit: 5000"));
            Assert.True(Shows("Roulette/TotalBet: 0"));
        }

        [Fact]
        public void OkBetSendsTheBetAndJoiningAgainRestoresIt()
        {
            Join();
            Do("click Coin50", "click Straight17", "click Split1_2", "click OkBet");
            Assert.True(Shows("Roulette/Message: Bet Accepted"));
            // Here the game is left with Quit; a rejoined credit of 4900.00 shows the accepted 100
            // stayed bet.
            Do("wait 0.5", "click Quit");
            Until("Canvas/MainMenu/UserName: player1");
            Do("click Roulette");
            Until("Roulette/Credit: 4900.00");
            // Restored bets are drawn as Coin clones with their amount in text, not as Chip
            // images.
            Assert.True(Shows("Roulette/Table/Straight17/Text/Coin(Clone)/Text: 50"));
            Assert.True(Shows("Roulette/Table/Split1_2/Text/Coin(Clone)/Text: 50"));
            Assert.True(Shows("Roulette/TotalBet: 100"));
        }

        [Fact]
        public void TheRoundClosesBetsSpinsAndAddsTheResult()
        {
            Join();
            Until("Roulette/Message: Bet Time Over", 40);
            Do("click Straight17");
            Assert.True(Shows("Roulette/TotalBet: 0"));
            // The ball stops by being parented to a Pocket object named after the number to stop.
            Until(() => Player.Find("Ball").transform.parent.name.StartsWith("Pocket"), 30, "the ball did not stop");
            int result = RouletteGM.Instance.GetNumberToStop;
            Assert.Equal("Pocket" + result, Player.Find("Ball").transform.parent.name);
            Until("Roulette/LastNumbers/Last15: " + (result == 37 ? "00" : result.ToString()), 2);
        }

        [Fact]
        public void AWinIsTakenAndTheLastBetRepeated()
        {
            Join();
            // Three bets with the default 10 chip cost 30, leaving 4970 before any win.
            Do("click Red", "click Black", "click Tiro", "click OkBet");
            Until(() => RouletteGM.Instance.TakeAniStart, 50, "no win");
            int win = RouletteGM.Instance.TotalWinAmount;
            Assert.True(win >= 20);
            Assert.True(Shows("Roulette/Win: " + win));
            Do("click Take");
            Assert.True(Shows("Roulette/Credit: " + (4970 + win)));
            // Waits up to two seconds for RepeatBet to become active before clicking it.
            Until(() => Player.Find("RepeatBet").activeInHierarchy, 2, "no repeat bet");
            Do("click RepeatBet");
            Assert.True(Shows("Roulette/Table/Tiro/Chip10(Clone): image Chip10, white"));
            // Repeating the three bets takes another 30, hence 4940 + win.
            Assert.True(Shows("Roulette/Credit: " + (4940 + win)));
        }

        [Fact]
        public void QuitReturnsToTheLobby()
        {
            Join();
            Do("click Quit");
            Until("Canvas/MainMenu/Balance: 5000");
        }

        [Fact]
        public void LeavingTheAppInAGameBringsBackTheLobby()
        {
            Join();
            // Pausing while in the game must return to the lobby.
            Do("pause");
            Until("Canvas/MainMenu/UserName: player1");
        }
    }
}
