/*
 * Drives the main menu: it shows or hides the menu and login screen objects and displays the
 * user's name and balance. It also sends socket requests to join or leave a game and loads the
 * game's scene. Start stops lingering sounds through SoundManager, keeps the screen awake, caps
 * the frame rate at 60 and shows the app version.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{

    public static GameManager Instanse;

    [Header("---------------------All Screen Manager--------------------")]
    public GameObject MainManu;
    public GameObject LoginScreen;

    public GameObject InternetPanel;
    

    [Header("-----------------All Manu Buttons--------------")]
    public Button QuitButton;

    [Header("-------------------Manu Text----------------")]
    public Text UserNameText;
   
    public Text BalanceText;
    public Text versionNumber;

    public GameObject CommingSoon;

  
  
    private void Start()
    {
        Instanse = this;
        SoundManager.Instance.MainManu();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        QuitButton.onClick.AddListener(QuitButtonClick);
      
        // The name and balance are filled from DataManager only when the stored isLogin flag is 1.
        if (PlayerPrefs.GetInt("isLogin") == 1)
        {
            UserNameText.text = DataManager.Instance.userName;
            BalanceText.text = DataManager.Instance.creditPoint.ToString();
        }
        Application.targetFrameRate = 60;
        versionNumber.text = "VERSION " + Application.version;
    }
    public void FullScreen(bool isFull)
    {
        Debug.Log("FullScreen ==> " + isFull);
        Screen.fullScreen = isFull;
    }

    public void MainManuClick(bool InGame,string GameName)
    {
        // Leaving a game shows the main menu and hides the login object, then tells the server
        // which game and user are leaving.
        SetGameActive(true, false, false, false, false, false, false);

        if(InGame)
        {
            JSONObject sendData = new JSONObject();
            sendData.AddField("gameName", GameName);
            sendData.AddField("userId", DataManager.Instance.id);
            TestSocketIO.Instance.SendData("leaveRoom", sendData);
        }
    }

    public void QuitButtonClick()
    {
        Application.Quit();
    }

    public void PlayerGameStart()
    {
        // Hides the main menu and shows the LoginScreen object.
        SetGameActive(false, false, false, false, false, false, true);
    }
    public void SetGameActive(bool MMValue = false, bool RMPValue = false, bool FRPValue = false, bool RPvalue = false, bool FTPvalue = false, bool TCPValue = false, bool LIValue = false)
    {
        
        // Only the first and last flags are used, and every call also stores isLogin as 1.
        MainManu.SetActive(MMValue);
        LoginScreen.SetActive(LIValue);
        PlayerPrefs.SetInt("isLogin", 1);
       
    }

    public void GameJoinButtonClick(string ButtonName)
    {
        // Each button name maps to a DataManager game name and a scene name. Any other name does
        // nothing.
        if (ButtonName == "RouletteMini_Blue")
        {
            GameJoinClick(DataManager.Instance.roulette, "Roulette");
        }
        else if (ButtonName == "spinToWin")
        {
            GameJoinClick(DataManager.Instance.funTarget, "FunTarget");
        }
    }
    void GameJoinClick(string gameName,string sceneName)
    {
        JSONObject sendData = new JSONObject();
        // The join request carries the stored token with a Bearer prefix. The scene load follows
        // right after sending, without waiting for a reply.
        sendData.AddField("token", "Bearer " + DataManager.Instance.token);
        sendData.AddField("gameName", gameName);
        TestSocketIO.Instance.SendData("join", sendData);
        SceneManager.LoadScene(sceneName);
    }

    public void CommingSoonButton()
    {
        CommingSoon.SetActive(true);
        // The coming-soon notice hides itself after three seconds.
        Invoke("Close",3);
    }

    void Close()
    {
        CommingSoon.SetActive(false);
    }
    

}
