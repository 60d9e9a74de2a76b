/*
 * Tests the Roullate_Mini components in isolation with no game server. Each test builds bare
 * GameObjects, fills their fields by reflection, and runs frames through PlayerLoop with a fixed
 * delta time. It then checks texts, colours, flags and transforms. PlayerLoop is reset before and
 * after each test, so objects made in one test do not carry over.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using SocketIO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class RoullateMiniTests : IDisposable
    {
        public RoullateMiniTests()
        {
            PlayerLoop.Reset();
        }

        public void Dispose() => PlayerLoop.Reset();

        /// <summary>
        /// Adds a T to a new GameObject, then reads fields as alternating name and value pairs and
        /// sets each instance field by name, public or not. A name with no such field makes
        /// GetField return null, so SetValue throws.
        /// </summary>
        static T Make<T>(string name, params object[] fields) where T : Component, new()
        {
            T component = new GameObject(name).AddComponent<T>();
            for (int i = 0; i < fields.Length; i += 2)
            {
                typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
            }
            return component;
        }

        static Text Label(string name) => Make<Text>(name);

        /// <summary>
        /// Runs count frames, each advancing by deltaTime (0.1 seconds by default), so Frames(11)
        /// covers 1.1 seconds.
        /// </summary>
        static void Frames(int count, float deltaTime = 0.1f)
        {
            for (int i = 0; i < count; i++)
            {
                PlayerLoop.Frame(deltaTime);
            }
        }

        static Roullate_Mini_SoundManager Sounds()
        {
            // Creates six clips named Sfx0 to Sfx5 plus four audio sources, set on the sound
            // manager's fields by name.
            AudioClip[] clips = Enumerable.Range(0, 6).Select(i => new AudioClip("Sfx" + i)).ToArray();
            return Make<Roullate_Mini_SoundManager>("Sounds", "SFX", clips, "BGAudio", Make<AudioSource>("Bg"), "SFXAudio", Make<AudioSource>("Sfx"), "SFXAdio_spin", Make<AudioSource>("Spin"), "SFXAudio_NO", Make<AudioSource>("No"));
        }

        static Roullate_Mini_bet_Selection Chip(int value)
        {
            // The chip's value goes into MyValue; a Button is added so tests can click it through
            // onClick.
            Roullate_Mini_bet_Selection chip = Make<Roullate_Mini_bet_Selection>("Chip" + value, "MyValue", value);
            chip.gameObject.AddComponent<Button>();
            return chip;
        }

        [Fact]
        public void ChoosingAChipSelectsItsAmountAndUnselectsTheOthers()
        {
            Roullate_Mini_Manager manager = Make<Roullate_Mini_Manager>("Manager");
            Sounds();
            Roullate_Mini_bet_Selection two = Chip(2), five = Chip(5);
            // After the first frame the manager holds 2, the amount of the chip made first.
            Frames(1);
            Assert.Equal(2, manager.Selected_Bet_Amount);
            five.GetComponent<Button>().onClick.Invoke();
            Assert.Equal(5, manager.Selected_Bet_Amount);
            Assert.True(five.Selected);
            Assert.False(two.Selected);
            // The selected chip is drawn at scale 1.2 and the others at 1.
            Assert.Equal(1f, two.transform.localScale.x);
            Assert.Equal(1.2f, five.transform.localScale.x);
        }

        [Fact]
        public void HistoryRowFillsItsTextsAndSelectingItFillsTheDetailsPage()
        {
            Make<Casino_Config>("Config");
            Roullate_Mini_GameInfo_Manager info = Make<Roullate_Mini_GameInfo_Manager>("Info", "TxtTick_ID", Label("DTick"), "TxtGame_ID", Label("DGame"), "Txt_Played", Label("DPlayed"), "Txt_Won", Label("DWon"), "Txt_Results", Label("DResults"));
            Roullate_Mini_PFB_History[] rows = new Roullate_Mini_PFB_History[2];
            for (int r = 0; r < 2; r++)
            {
                // Each row gets its nine text fields, each a new label named after the field plus
                // the row index.
                object[] fields = new[] { "TxtTick_ID", "TxtGame_ID", "Txt_Played", "Txt_Won", "Txt_End", "Txt_Status", "Txt_Drow_TIme", "Txt_Ticket_Time", "Txt_Results" }.SelectMany(f => new object[] { f, Label(f + r) }).ToArray();
                rows[r] = Make<Roullate_Mini_PFB_History>("Row" + r, fields);
                rows[r].gameObject.AddComponent<Image>();
            }
            Frames(1);
            rows[0].SET_DATA(new JSONObject("{\"ticket_id\":\"T1\",\"game_id\":\"G7\",\"total_bet_amount\":50,\"total_win_amount\":20,\"status\":3,\"result_card\":\"17\",\"draw_time\":\"10:00\",\"createdAt\":\"09:59\",\"_id\":\"abc\"}"));
            rows[1].SET_DATA(new JSONObject("{\"ticket_id\":\"T2\",\"game_id\":\"G8\",\"total_bet_amount\":10,\"total_win_amount\":0,\"status\":4,\"result_card\":\"5\",\"draw_time\":\"10:01\",\"createdAt\":\"10:00\",\"_id\":\"def\"}"));
            // Txt_End is played minus won: 50 − 20 = 30; status 3 shows Claim and status 4 shows
            // Loss.
            Assert.Equal("30", Text(rows[0], "Txt_End"));
            Assert.Equal("Claim", Text(rows[0], "Txt_Status"));
            Assert.Equal("Loss", Text(rows[1], "Txt_Status"));
            // Clicking row 0 copies its _id and texts into the info manager and colours row 0
            // green, while row 1 stays white.
            rows[0].ON_ROW_Click();
            Assert.Equal("abc", info.SelectedRow_DATA_ID);
            Assert.Equal(new[] { "T1", "G7", "50", "20", "17" }, new[] { info.TxtTick_ID, info.TxtGame_ID, info.Txt_Played, info.Txt_Won, info.Txt_Results }.Select(t => t.text));
            Assert.Equal(Color.green, rows[0].GetComponent<Image>().color);
            Assert.Equal(Color.white, rows[1].GetComponent<Image>().color);
        }

        /// <summary>
        /// Reads a Text field by name, looking only at non-public instance fields, and returns its
        /// text.
        /// </summary>
        static string Text(object row, string field) => ((Text)row.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(row)).text;

        [Fact]
        public void ReportRowFillsItsTexts()
        {
            Make<Casino_Config>("Config");
            string[] names = { "TxtName", "TxtPlay", "TxtWin", "TxtClaim", "TxtUnClaim", "TxtEnd", "TxtCOMM", "TxtNTP" };
            Roullate_Mini_PFB_Report report = Make<Roullate_Mini_PFB_Report>("Report", names.SelectMany(f => new object[] { f, Label(f) }).ToArray());
            Frames(1);
            // Each number is shown as given, including 2.5 and 57.5; 57.5 equals end 60 minus
            // commission 2.5.
            report.SET_DATA(new JSONObject("{\"user_name\":\"player1\",\"play_amount\":100,\"win_amount\":40,\"claim_amount\":30,\"unclaim_amount\":10,\"end_amount\":60,\"commission_amount\":2.5,\"ntp_amount\":57.5}"));
            Assert.Equal(new[] { "player1", "100", "40", "30", "10", "60", "2.5", "57.5" }, names.Select(n => Text(report, n)));
        }

        /// <summary>
        /// Builds a result display with 37 sprites, Ball0 to Ball36, so a number indexes its
        /// sprite, plus a disabled win animator; it also creates a history object.
        /// </summary>
        static Roullate_Mini_ResultSpinner ResultDisplay()
        {
            Make<Roullate_Mini_10CardHiistory>("History");
            Roullate_Mini_ResultSpinner result = Make<Roullate_Mini_ResultSpinner>("Result");
            result.TxtSpin_Result = Label("ResultText");
            result.ResultIMG = Make<Image>("ResultImage");
            result.WinSpinAnimator = Make<Animator>("WinSpin");
            result.WinSpinAnimator.enabled = false;
            result.ResultSpinList = Enumerable.Range(0, 37).Select(i => new Sprite("Ball" + i)).ToList();
            return result;
        }

        [Fact]
        public void ResultDisplayColoursZeroRedAndBlack()
        {
            Roullate_Mini_ResultSpinner result = ResultDisplay();
            Frames(1);
            // Zero is shown green, 3 red and 2 yellow, and 3 picks sprite Ball3.
            result.ResultBallSwap("0");
            Assert.Equal(Color.green, result.TxtSpin_Result.color);
            result.ResultBallSwap("3");
            Assert.Equal(Color.red, result.TxtSpin_Result.color);
            Assert.Equal("Ball3", result.ResultIMG.sprite.name);
            result.ResultBallSwap("2");
            Assert.Equal(Color.yellow, result.TxtSpin_Result.color);
        }

        [Fact]
        public void TimerSendsTheBetOnceAtTenSecondsAndDisablesTheChips()
        {
            // Sets the socket base URL and adds the socket components, whose pending emits are
            // counted at the end.
            TestSocketIO.BaseURL = "http://localhost:1";
            Make<DataManager>("Data").roulette = "roulette";
            GameObject socket = new GameObject("Socket");
            SocketIOComponent component = socket.AddComponent<SocketIOComponent>();
            socket.AddComponent<SocketResponse>();
            socket.AddComponent<TestSocketIO>();
            Roullate_Mini_Manager manager = Make<Roullate_Mini_Manager>("Manager");
            Roullate_Mini_SoundManager sounds = Sounds();
            Roullate_Mini_bet_Selection chip = Chip(5);
            Text counter = Label("Counter");
            Roullate_Mini_TimerHendler timer = Make<Roullate_Mini_TimerHendler>("Timer", "TXT_Timer_Counter", counter, "FillerIMG", Make<Image>("Filler"));
            Frames(1);
            // Starts a 12-second count. After 1.1 seconds, 12 − 1.1 = 10.9 shows as 11 and no bet
            // is placed. After 3.1 seconds, 8.9 shows as 9, the ten-second mark is past, the bet
            // is placed and the chip button is disabled.
            timer.StartTimerAnim(0, 12, false);
            Frames(11);
            Assert.Equal("11", counter.text);
            Assert.False(manager.BetPlaced);
            Assert.True(chip.GetComponent<Button>().interactable);
            Frames(20);
            Assert.Equal("9", counter.text);
            Assert.True(manager.BetPlaced);
            Assert.False(chip.GetComponent<Button>().interactable);
            // Exactly one entry in the socket's pending list means the bet went out once, although
            // more frames ran after the mark.
            Assert.Single((IList)typeof(SocketIOComponent).GetField("pending", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(component));
            // Muting also mutes the spin source.
            sounds.MuteUnmuteAudio(true);
            Assert.True(sounds.SFXAdio_spin.mute);
        }

        [Fact]
        public void SpinnerTurnsTheWheelToItsEndAngleAndStartsTheBallAndTheResult()
        {
            // The manager's winning number 17 is what the result text must show once the spin
            // ends.
            Make<Roullate_Mini_Manager>("Manager").Win_wheel_Number = "17";
            Sounds();
            Roullate_Mini_ResultSpinner result = ResultDisplay();
            GameObject ball = new GameObject("Ball");
            Animator ballAnimator = ball.AddComponent<Animator>();
            ballAnimator.enabled = false;
            ball.AddComponent<Roullate_Mini_Ball>();
            Roullate_Mini_Spinner spinner = Make<Roullate_Mini_Spinner>("Spinner");
            spinner.Spin_Rect = (RectTransform)new GameObject("Wheel").transform;
            spinner.animationCurves = new System.Collections.Generic.List<AnimationCurve> { AnimationCurve.Linear(0, 0, 1, 1) };
            Frames(1);
            // Starting the spinner enables the ball and win animators at once; 100 frames of 0.1
            // give ten seconds for the spin to finish.
            spinner.AutomaticStartSpinner(0);
            Assert.True(ballAnimator.enabled);
            Assert.True(result.WinSpinAnimator.enabled);
            Frames(100, 0.1f);
            // The wheel must end at itemNumber steps of 360/37 degrees, wrapped to 0–360, compared
            // to two decimals; itemNumber 5, for example, gives 48.65. The 58-degree tilt on x
            // must be kept.
            Assert.Equal(spinner.itemNumber * 360f / 37 % 360, spinner.Spin_Rect.eulerAngles.z, 2);
            Assert.Equal(58f, spinner.Spin_Rect.eulerAngles.x);
            Assert.Equal("17", result.TxtSpin_Result.text);
            Assert.False(result.WinSpinAnimator.enabled);
        }
    }
}
