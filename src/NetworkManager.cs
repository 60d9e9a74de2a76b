/*
 * Keeps one NetworkManager across scene loads and runs the player login. LoginClick validates the
 * LoginManager fields. SignIn then posts the credentials with the device id, stores the returned
 * token, saves the username and (when remembering is on) the password, switches to the main menu
 * and sends "checkLogin" over TestSocketIO. DecryptTokens then reads the token's payload to fill
 * DataManager and the header texts. The remember setting lives in PlayerPrefs "PlayerRemember": 3
 * means on and 1 means off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using System;
using System.Text;

public class NetworkManager : MonoBehaviour
{
    public static NetworkManager Instance;
    void Awake()
    {
        // When an instance already exists, the newcomer destroys its own GameObject and the first
        // instance stays.
        if (Instance != null)
        {

            Destroy(this.gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(this);
    }

    void Start()
    {
        GameManager.Instanse.PlayerGameStart();
        // 3 is the "remember" value that RememberClick writes. Restoring it also sets the button
        // sprite, so RememberClick's sprite test starts from the right state.
        if (PlayerPrefs.GetInt("PlayerRemember") == 3)
        {
            LoginManager.Instance.RememberButton.GetComponent<Image>().sprite = LoginManager.Instance.ClickImage;
            LoginManager.Instance.username.text = PlayerPrefs.GetString("UserNameID");
            LoginManager.Instance.password.text = PlayerPrefs.GetString("PasswordID");
        }
    }
    public void LoginScreen()
    {
        Debug.Log("555555555555555555555555555555");
        GameManager.Instanse.PlayerGameStart();
    }
    /// <summary>
    /// Shows the given message in the logout popup before returning to the start flow.
    /// </summary>
    public void LogOutScreen(string data)
    {
        LoginManager.Instance.LogOutPopupText.text = data;
        LoginManager.Instance.LogOutPopup.SetActive(true);
        GameManager.Instanse.PlayerGameStart();
    }

    /// <summary>
    /// pauseStatus is not checked, so this runs on both pause and resume. Any active scene other
    /// than "Main" is replaced by "Main".
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log("Application Pause !!!!!!!!!!");
        if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "Main")
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("Main");
        }
    }
    public void RememberClick()
    {
        // The sprite itself is the toggle. ClickImage means on, so a click switches to NormalImage
        // and 1; otherwise it switches to ClickImage and 3.
        if (LoginManager.Instance.RememberButton.GetComponent<Image>().sprite == LoginManager.Instance.ClickImage)
        {
            LoginManager.Instance.RememberButton.GetComponent<Image>().sprite = LoginManager.Instance.NormalImage;
            PlayerPrefs.SetInt("PlayerRemember", 1);
        }
        else
        {
            LoginManager.Instance.RememberButton.GetComponent<Image>().sprite = LoginManager.Instance.ClickImage;
            PlayerPrefs.SetInt("PlayerRemember", 3);
        }
    }
    public void LoginClick()
    {
        // The username is checked before the password. The error text is cleared only once both
        // are filled.
        if (LoginManager.Instance.username.text.Length <= 0)
        {
            LoginManager.Instance.ErrorField.text = "Username Can't Be Empty.";
            return;
        }
        else if (LoginManager.Instance.password.text.Length <= 0)
        {
            LoginManager.Instance.ErrorField.text = "Password Can't Be Empty.";
            return;
        }
        LoginManager.Instance.ErrorField.text = "";
        StartCoroutine(SignIn());
    }
    IEnumerator SignIn()
    {
        WWWForm form = new WWWForm();
        form.AddField("userName", LoginManager.Instance.username.text);
        form.AddField("password", LoginManager.Instance.password.text);
        form.AddField("deviceId", SystemInfo.deviceUniqueIdentifier);
        using (UnityWebRequest www = UnityWebRequest.Post(TestSocketIO.BaseURL + "/api/auth/player/login", form))
        {
            Debug.Log(form);
            yield return www.SendWebRequest();
            // The body is parsed before the error check, so the server's "error" field can be
            // shown when the request fails.
            var jnode = SimpleJSON.JSON.Parse(www.downloadHandler.text);
            Debug.Log(jnode["error"]);
            if (www.isNetworkError || www.isHttpError)
            {
                LoginManager.Instance.ErrorField.text = jnode["error"];
            }
            else
            {
                RegisterData jsonData = JsonUtility.FromJson<RegisterData>(www.downloadHandler.text);

                DataManager.Instance.token = jsonData.token;

                PlayerPrefs.SetString("UserNameID", LoginManager.Instance.username.text);
                // The username is always saved. The password is kept only when PlayerRemember is
                // 3; otherwise an empty string overwrites any earlier saved password.
                PlayerPrefs.SetString("PasswordID", PlayerPrefs.GetInt("PlayerRemember") == 3 ? LoginManager.Instance.password.text : "");
                GameManager.Instanse.MainManuClick(false, " ");
                JSONObject sendData = new JSONObject();
                // The socket event carries the token with the same "Bearer " prefix that the HTTP
                // headers use.
                sendData.AddField("token", "Bearer " + DataManager.Instance.token);
                TestSocketIO.Instance.SendData("checkLogin", sendData);
                DecryptTokens(jsonData.token);
            }
        }
    }

    /// <summary>
    /// Reads the payload (middle segment) of a JWT. Tokens with fewer than three dot-separated
    /// parts are left unread. The decoded JSON is mapped onto RegisterData for id, userName,
    /// creditPoint and name.
    /// </summary>
    void DecryptTokens(string token)
    {
        string[] tokenSplit = token.Split('.');
        if (tokenSplit.Length > 2)
        {
            string data = tokenSplit[1];

            // JWT uses Base64 URL encoding, which might lead to padding issues.
            // Add padding if necessary
            data = data.Replace('-', '+').Replace('_', '/');
            // Base64 needs a length that is a multiple of 4. A 22-character segment gives 22 % 4 =
            // 2, so missingPadding is 2 and "==" is appended. A 24-character segment gives
            // missingPadding 4, so nothing is added.
            int missingPadding = 4 - (data.Length % 4);
            if (missingPadding < 4)
            {
                data += new string('=', missingPadding);
            }

            // A malformed segment makes FromBase64String throw a FormatException before any
            // DataManager field is set.
            byte[] bytes = Convert.FromBase64String(data);
            string strDecode = Encoding.UTF8.GetString(bytes);
            Debug.Log(strDecode);

             RegisterData jsonData = JsonUtility.FromJson<RegisterData>(strDecode);
             DataManager.Instance.id = jsonData.id;
             DataManager.Instance.userName =  jsonData.userName;
             DataManager.Instance.creditPoint = jsonData.creditPoint;
             DataManager.Instance.Uname = jsonData.name;
             GameManager.Instanse.UserNameText.text = jsonData.userName;
             GameManager.Instanse.BalanceText.text = jsonData.creditPoint.ToString();
        }
         StopCoroutine(SignIn());
    }

    public void CloseClick()
    {
        Application.Quit();
    }
}
/// <summary>
/// Used both for the login reply (token) and for the decoded token payload. error starts as
/// "Something Went Wrong" on each new instance.
/// </summary>
[System.Serializable]
public class RegisterData
{
    public bool success;
    public string token;
    public string id;
    public string userName;
    public int creditPoint;
    public string name;
    public string paymentLink;
    public string error = "Something Went Wrong";
}
[System.Serializable]
public class PassData {
    public string success;
    public string token;
    public string error;
}
