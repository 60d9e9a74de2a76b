/*
 * Builds the main scene. It first creates the service objects: data, hints, sounds, the
 * no-internet panel and the socket object with its three components. Next it builds a screen-sized
 * Canvas holding the main menu, the login screen and the popups, and last it adds the
 * NetworkManager. Every object comes from the Ui helpers, and its reference goes straight into a
 * public field of GameManager, LoginManager or another manager. Buttons whose action is a single
 * call get their listener here; the others are only stored on the managers. Panels that start
 * hidden are created inactive through the Node helper's active flag.
 */
using System.Linq;
using System.Reflection;
using SocketIO;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    static class MainScene
    {
        public static void Build()
        {
            DataManager data = Ui.Add<DataManager>("DataManager");
            // The two game name strings handed to DataManager.
            data.roulette = "roulette";
            data.funTarget = "funTarget";
            HintManager hints = Ui.Add<HintManager>("HintManager");
            // The hint messages are set as literal English texts.
            hints.BetAccepted = "Bet Accepted";
            hints.RealGmae = "Real Game";
            hints.GameOver = "Game Over";
            hints.ForAmusement = "For Amusement Only";
            hints.Minimum = "Minimum Bet 10";
            hints.BetTimeOver = "Bet Time Over";
            SoundManager sounds = Ui.Add<SoundManager>("SoundManager");
            // Reflection over SoundManager's public fields: each field of type AudioSource gets a
            // child object and a clip, both named after the field. Adding an AudioSource field to
            // SoundManager therefore needs no change here.
            foreach (FieldInfo field in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
            {
                AudioSource sound = Ui.Add<AudioSource>(field.Name, sounds.transform);
                sound.clip = new AudioClip(field.Name);
                field.SetValue(sounds, sound);
            }
            // Ten numbered clips, Count0 to Count9.
            sounds.SoundCounts = Enumerable.Range(0, 10).Select(i => new AudioClip("Count" + i)).ToArray();
            NoInternetManager noInternet = Ui.Add<NoInternetManager>("NoInternet");
            // The panel is created inactive, so its text child is hidden with it.
            noInternet.NOInterNet = Ui.Node("NoInternetPanel", noInternet.transform, false);
            Ui.Label("NoInternetText", noInternet.NOInterNet.transform, "No Internet Connection");
            GameObject socket = Ui.Node("SocketIO");
            socket.AddComponent<SocketIOComponent>();
            socket.AddComponent<SocketResponse>();
            socket.AddComponent<TestSocketIO>();

            // GameManager and LoginManager exist before the Canvas is built, because the steps
            // below assign menu and login objects into their fields.
            GameManager game = Ui.Add<GameManager>("GameManager");
            LoginManager login = Ui.Add<LoginManager>("LoginManager");
            GameObject canvas = Ui.Node("Canvas");
            ((RectTransform)canvas.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
            SWCanvasSizeHandler canvasSize = canvas.AddComponent<SWCanvasSizeHandler>();
            canvasSize.mainCanvasRect = (RectTransform)canvas.transform;
            // Ui.Set writes the field by name through reflection, so bgObj must match the field on
            // SWCanvasSizeHandler exactly; otherwise GetField returns null and the call throws.
            Ui.Set(canvasSize, "bgObj", Ui.Picture("Background", canvas.transform, "Background").transform);

            Transform menu = Ui.Node("MainMenu", canvas.transform).transform;
            game.MainManu = menu.gameObject;
            game.UserNameText = Ui.Label("UserName", menu);
            game.BalanceText = Ui.Label("Balance", menu);
            game.versionNumber = Ui.Label("Version", menu);
            // The two join buttons pass fixed game identifiers to GameJoinButtonClick.
            Ui.Button("Roulette", menu, () => game.GameJoinButtonClick("RouletteMini_Blue"));
            Ui.Button("FunTarget", menu, () => game.GameJoinButtonClick("spinToWin"));
            Ui.Button("MoreGames", menu, game.CommingSoonButton);
            // The FullScreen and Windowed buttons call one method with true and false.
            Ui.Button("FullScreen", menu, () => game.FullScreen(true));
            Ui.Button("Windowed", menu, () => game.FullScreen(false));
            // NetworkManager.Instance is read only when the button is clicked, which matters
            // because the NetworkManager object is added at the end of Build.
            Ui.Button("Logout", menu, () => NetworkManager.Instance.LoginScreen());
            // Quit and Music are stored without a listener, unlike the buttons above.
            game.QuitButton = Ui.Button("Quit", menu);
            login.MusicButton = Ui.Button("Music", menu);
            login.On = Ui.Picture("MusicOn", menu, "MusicOn");
            login.Off = Ui.Picture("MusicOff", menu, "MusicOff");
            login.OnColor = Color.green;
            login.OffColor = new Color(0.5f, 0.5f, 0.5f);
            // The password-change fields and the point-request fields share the main menu.
            login.Namefiled = Ui.Field("PasswordName", menu);
            login.OldPassFiled = Ui.Field("OldPassword", menu);
            login.NewPassFiled = Ui.Field("NewPassword", menu);
            login.Confrimfiled = Ui.Field("ConfirmPassword", menu);
            login.SubmitButton = Ui.Button("ChangePassword", menu);
            login.ErrorText = Ui.Label("PasswordMessage", menu);
            login.RequestField = Ui.Field("PointAmount", menu);
            login.CommentInputField = Ui.Field("PointComment", menu);
            login.PointRequest = Ui.Button("RequestPoints", menu);
            login.ErrorText2 = Ui.Label("PointMessage", menu);

            // The login screen starts inactive.
            Transform screen = Ui.Node("LoginScreen", canvas.transform, false).transform;
            game.LoginScreen = screen.gameObject;
            // Selecting either field calls the given LoginManager method through the field's
            // onSelect listener.
            login.username = Ui.Field("Username", screen, login.UserInputfile);
            login.password = Ui.Field("Password", screen, login.passInputfile);
            login.LoginButton = Ui.Button("Login", screen);
            login.CloseButton = Ui.Button("Close", screen);
            login.ClickImage = new Sprite("Tick");
            login.NormalImage = new Sprite("Box");
            login.RememberButton = Ui.Button("Remember", screen);
            // Remember starts out showing NormalImage; ClickImage is its other state.
            login.RememberButton.GetComponent<Image>().sprite = login.NormalImage;
            login.ClickBox = login.RememberButton.GetComponent<Image>();
            login.ErrorField = Ui.Label("LoginMessage", screen);
            login.Forgetpassword = Ui.Button("ForgotPassword", screen);

            // The popup starts hidden, and its OK button hides it again.
            login.LogOutPopup = Ui.Node("LogOutPopup", canvas.transform, false);
            login.LogOutPopupText = Ui.Label("LogOutMessage", login.LogOutPopup.transform);
            Ui.Button("LogOutOk", login.LogOutPopup.transform, () => login.LogOutPopup.SetActive(false));
            game.CommingSoon = Ui.Node("ComingSoon", canvas.transform, false);
            Ui.Label("ComingSoonText", game.CommingSoon.transform, "Coming Soon");
            game.InternetPanel = Ui.Node("InternetPanel", canvas.transform, false);
            // Added last, after every object it could look up exists.
            Ui.Add<NetworkManager>("NetworkManager");
        }
    }
}
