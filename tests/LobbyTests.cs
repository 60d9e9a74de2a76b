/*
 * Covers the lobby against the stub server with Session's defaults: no game and 60-second rounds.
 * The areas covered are login validation, remembered credentials, logout, being logged out by a
 * second login, password change, point requests, forgotten password, music and screen settings,
 * quit, the no-connection panel and background scaling. Steps click or type through Player and
 * read the screen text, and they wait with Until where the server answers. Restart starts the
 * program again within one test, and settings are expected to survive it.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LobbyTests : Session
    {
        [Fact]
        public void LoginRefusesEmptyFieldsAndAWrongPasswordThenShowsNameAndBalance()
        {
            // The checks run in order: empty username first, then empty password, then the
            // server's refusal of a wrong password.
            Do("click Login");
            Assert.True(Shows("Canvas/LoginScreen/LoginMessage: Username Can't Be Empty."));
            Do("type Username player1", "click Login");
            Assert.True(Shows("Canvas/LoginScreen/LoginMessage: Password Can't Be Empty."));
            Do("type Password wrong", "click Login");
            Until("Canvas/LoginScreen/LoginMessage: Invalid username or password");
            Do("type Password pass1", "click Login");
            Until("Canvas/MainMenu/Balance: 5000");
            Assert.True(Shows("Canvas/MainMenu/UserName: player1"));
            // Yields a message instead of null while the login screen is still active, so a
            // failure explains itself.
            Assert.Null(Player.Find("Canvas/LoginScreen").activeInHierarchy ? "login screen still shown" : null);
            // Remember was not clicked, so no password is stored.
            Assert.Equal("", PlayerPrefs.GetString("PasswordID"));
        }

        [Fact]
        public void RememberMeFillsTheLoginAfterARestart()
        {
            Do("click Remember");
            Login();
            // Restart resets the loop and starts the program again; the username, password and
            // tick must come back from what was remembered.
            Restart();
            Assert.True(Shows("Canvas/LoginScreen/Username: player1"));
            Assert.True(Shows("Canvas/LoginScreen/Password: pass1"));
            Assert.True(Shows("Canvas/LoginScreen/Remember: image Tick, white"));
        }

        [Fact]
        public void LogoutShowsTheLoginScreen()
        {
            Login();
            Do("click Logout");
            // Find accepts a short name here as well as the full paths used elsewhere.
            Assert.True(Player.Find("LoginScreen").activeInHierarchy);
            Assert.False(Player.Find("MainMenu").activeInHierarchy);
        }

        [Fact]
        public async Task LoggingInElsewhereLogsThisClientOut()
        {
            Login();
            // Gives this client half a second before the second login starts.
            Player.Wait(0.5);
            using (HttpClient http = new HttpClient())
            using (SocketIOClient.SocketIO other = new SocketIOClient.SocketIO(new System.Uri(Url), new SocketIOClient.SocketIOOptions { Transport = SocketIOClient.Common.TransportProtocol.WebSocket }))
            {
                // A second login for the same user goes over HTTP. Its token is then sent as a
                // Bearer value in checkLogin over a separate WebSocket connection, which must make
                // this client show the logged-out popup.
                HttpResponseMessage answer = await http.PostAsync(Url + "/api/auth/player/login", new FormUrlEncodedContent(new Dictionary<string, string> { ["userName"] = "player1", ["password"] = "pass1" }));
                string token = JsonDocument.Parse(await answer.Content.ReadAsStringAsync()).RootElement.GetProperty("token").GetString();
                await other.ConnectAsync();
                await other.EmitAsync("checkLogin", new object[] { new Dictionary<string, string> { ["token"] = "Bearer " + token } });
                Until("Canvas/LogOutPopup/LogOutMessage: You are logged in on another device.");
            }
            Assert.True(Player.Find("LoginScreen").activeInHierarchy);
        }

        [Fact]
        public void ChangePasswordChecksTheFieldsThenTheNewPasswordLogsIn()
        {
            Login();
            // The old password is checked before the new one, and a mismatched confirmation is
            // checked before any server call.
            Do("type PasswordName player1", "click ChangePassword");
            Assert.True(Shows("Canvas/MainMenu/PasswordMessage: Old Password Can't Be Empty."));
            Do("type OldPassword pass1", "click ChangePassword");
            Assert.True(Shows("Canvas/MainMenu/PasswordMessage: New Password Can't Be Empty."));
            Do("type NewPassword new1", "type ConfirmPassword new2", "click ChangePassword");
            Assert.True(Shows("Canvas/MainMenu/PasswordMessage: Password Can't Be Match."));
            Do("type ConfirmPassword new1", "click ChangePassword");
            Until("Canvas/MainMenu/PasswordMessage: Password successfully uploaded.");
            Do("click Logout");
            Login("player1", "new1");
            // Overwriting the stored token makes the next change fail, and the server's HTTP
            // status line appears as the message.
            DataManager.Instance.token = "expired";
            Do("type PasswordName player1", "type OldPassword new1", "type NewPassword new2", "type ConfirmPassword new2", "click ChangePassword");
            Until("Canvas/MainMenu/PasswordMessage: HTTP/1.1 401 Unauthorized");
        }

        [Fact]
        public void PointRequestNeedsAnAmount()
        {
            Login();
            Do("click RequestPoints");
            Assert.True(Shows("Canvas/MainMenu/PointMessage: please enter a valid amount."));
            Do("type PointAmount 500", "type PointComment please", "click RequestPoints");
            Until("Canvas/MainMenu/PointMessage: Request send successfully uploaded.");
            // A successful request clears the amount field.
            Assert.True(Shows("Canvas/MainMenu/PointAmount: "));
        }

        [Fact]
        public void ForgottenPasswordNeedsAUsername()
        {
            // An empty username is refused locally; an unknown username and a known one both need
            // the server's answer.
            Do("click ForgotPassword");
            Assert.True(Shows("Canvas/LoginScreen/LoginMessage: please enter a username."));
            Do("type Username nobody", "click ForgotPassword");
            Until("Canvas/LoginScreen/LoginMessage: User not found");
            Do("type Username player1", "click ForgotPassword");
            Until("Canvas/LoginScreen/LoginMessage: Request send successfully.");
        }

        [Fact]
        public void MusicSettingSwitchesAndIsKept()
        {
            Login();
            Do("click Music");
            Assert.True(Shows("Canvas/MainMenu/MusicOff: image MusicOff, green"));
            // The music-off choice must survive a restart and a new login.
            Restart();
            Login();
            Assert.True(Shows("Canvas/MainMenu/MusicOff: image MusicOff, green"));
            Do("click Music");
            Assert.True(Shows("Canvas/MainMenu/MusicOn: image MusicOn, green"));
        }

        [Fact]
        public void TabMovesFromTheUsernameToThePassword()
        {
            Do("type Username player1", "key Tab");
            Assert.True(Shows("selected: Canvas/LoginScreen/Password"));
        }

        [Fact]
        public void ComingSoonShowsForThreeSeconds()
        {
            Login();
            Do("click MoreGames");
            Assert.True(Shows("Canvas/ComingSoon/ComingSoonText: Coming Soon"));
            // Waits just past the three seconds the message stays up.
            Do("wait 3.2");
            Assert.False(Shows("Canvas/ComingSoon/ComingSoonText: Coming Soon"));
        }

        [Fact]
        public void FullScreenSwitches()
        {
            Login();
            Do("click FullScreen");
            Assert.True(Screen.fullScreen);
            Do("click Windowed");
            Assert.False(Screen.fullScreen);
        }

        [Fact]
        public void QuitAndCloseEndThePlayerLoop()
        {
            Do("click Close");
            Assert.True(PlayerLoop.QuitRequested);
            // Restart runs PlayerLoop.Reset and a new Program.Start before Quit is tried from the
            // main menu.
            Restart();
            Login();
            Do("click Quit");
            Assert.True(PlayerLoop.QuitRequested);
        }

        [Fact]
        public void NoInternetPanelShowsWhileTheServerIsAway()
        {
            Login();
            // The server is killed and started again on the same port, since the port is fixed per
            // Session; the panel must appear, then go within ten seconds.
            StopServer();
            Until("NoInternet/NoInternetPanel/NoInternetText: No Internet Connection");
            StartServer();
            Until(() => !Shows("NoInternet/NoInternetPanel/NoInternetText: No Internet Connection"), 10, "the panel stayed");
        }

        [Fact]
        public void BackgroundIsScaledToTheCanvas()
        {
            Vector3 scale = Player.Find("Background").transform.localScale;
            // The expected scale is canvas size over image size: 1280/1920 and 720/1080 both give
            // 0.6667, compared to four decimals.
            Assert.Equal(1280f / 1920, scale.x, 4);
            Assert.Equal(720f / 1080, scale.y, 4);
        }
    }
}
