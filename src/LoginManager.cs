/*
 * Drives the login screen and the account panels. Start wires each button, and the login, close
 * and remember actions are handed straight to NetworkManager. The change-password, point-request
 * and forgotten-password actions are posted from here to endpoints under TestSocketIO.BaseURL.
 * Each of these follows one pattern: a click handler checks its required fields and writes any
 * problem into that panel's message text, then starts a coroutine that sends a UnityWebRequest
 * with the bearer token from DataManager and reports the parsed PassData reply in the same text.
 * The music toggle keeps its state in the "MusicPlay" PlayerPrefs key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class LoginManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Start, not Awake. NetworkManager.Start reads it for the login fields, the
	/// remember button and its sprites, so this Start must run first.
	/// </summary>
	public static LoginManager Instance;
	public InputField username;
	public InputField password;
	public Button LoginButton;
	public Button CloseButton;
	public Button RememberButton;
	public Image ClickBox;
	/// <summary>
	/// NetworkManager compares the remember button's current sprite with ClickImage to tell whether
	/// remembering is on, so these two sprites act as the stored toggle state.
	/// </summary>
	public Sprite ClickImage;
	public Sprite NormalImage;
	public Text ErrorField;
	public GameObject LogOutPopup;
	public Text LogOutPopupText;
	/// <summary>
	/// True while the username field is the one being edited. Update moves focus to the password
	/// field on Tab only when this is set.
	/// </summary>
	public bool TabRun;

	// setting

	[Header("--------- Setting ----------------")]
	public Button MusicButton;
	public Image On;
	public Image Off;
	public Color OnColor;
	public Color OffColor;

	// change password detail

	
	[Header("-------------------- Change PassWord ---------------------")]
	public InputField Namefiled;
	public InputField OldPassFiled;
	public InputField NewPassFiled;
	public InputField Confrimfiled;
	public Button SubmitButton;
	public Text ErrorText;

	// point request

	
	[Header("-------------------- Point Request ---------------------")]
	public InputField RequestField;
	public InputField CommentInputField;
	public Button PointRequest;
	public Text ErrorText2;

	// forget password

	
	[Header("-------------- Forget password ------------------")]
	public Button Forgetpassword;



	void Start()
	{
		Instance = this;
		// Pre-fills the change-password name field with the user name held by DataManager.
		Namefiled.text = DataManager.Instance.userName;
		LoginButton.onClick.AddListener(LoginClick);
		CloseButton.onClick.AddListener(CloseClick);
		RememberButton.onClick.AddListener(RememberClick);
		SubmitButton.onClick.AddListener(ChangePassClick);
		MusicButton.onClick.AddListener(MusicClick);
		PointRequest.onClick.AddListener(PointRequestClick);
		Forgetpassword.onClick.AddListener(ForgetpasswordClick);
		// A value of 0, which is also the default when the key is unset, paints On with OnColor
		// and Off with OffColor. A value of 1 swaps the two colours.
		if (PlayerPrefs.GetInt("MusicPlay", 0) == 0) {
			Off.color = OffColor;
			On.color = OnColor;
		} else {
			On.color = OffColor;
			Off.color = OnColor;
		}
	}

	void Update()
	{
		// Tab is ignored unless the login screen object is active in the hierarchy.
		if (GameManager.Instanse.LoginScreen.activeInHierarchy == true && Input.GetKeyDown(KeyCode.Tab)) {
			if (TabRun) {
				password.Select();
			}
		}
	}

	/// <summary>
	/// Setting TabRun here lets the next Tab press jump to the password field. passInputfile clears
	/// it, so Tab pressed from the password field does nothing.
	/// </summary>
	public void UserInputfile()
	{
		TabRun = true;
	}
	public void passInputfile()
	{
		TabRun = false;
	}

	/// <summary>
	/// Flips the stored flag and the indicator colours together, so the colours match what Start
	/// shows on the next launch.
	/// </summary>
	public void MusicClick() {
		if (PlayerPrefs.GetInt("MusicPlay", 0) == 0) {
			PlayerPrefs.SetInt("MusicPlay", 1);
			On.color = OffColor;
			Off.color = OnColor;
		} else {
			PlayerPrefs.SetInt("MusicPlay", 0);
			Off.color = OffColor;
			On.color = OnColor;
		}
	}
	public void LoginClick()
	{
		NetworkManager.Instance.LoginClick();
	}
	public void CloseClick()
	{
		NetworkManager.Instance.CloseClick();
	}
	public void RememberClick()
	{
		NetworkManager.Instance.RememberClick();
	}
	/// <summary>
	/// The checks stop at the first failure, so only one message shows. For example, an empty name
	/// with an empty old password reports only the name. The confirmation must match the new
	/// password exactly.
	/// </summary>
	public void ChangePassClick() {
		if (Namefiled.text.Length <= 0) {
			ErrorText.text = "Name Can't Be Empty.";
			return;
		}
		if (OldPassFiled.text.Length <= 0) {
			ErrorText.text = "Old Password Can't Be Empty.";
			return;
		}
		if (NewPassFiled.text.Length <= 0) {
			ErrorText.text = "New Password Can't Be Empty.";
			return;
		}
		if (Confrimfiled.text != NewPassFiled.text) {
			ErrorText.text = "Password Can't Be Match.";
			return;
		}
		StartCoroutine(ChangePassCall());
	}
	/// <summary>
	/// Sends the current and new passwords with the stored token. On a network or HTTP error, the
	/// request's error text is shown.
	/// </summary>
	IEnumerator ChangePassCall() {
		WWWForm form = new WWWForm();
		form.AddField("currentPassword", OldPassFiled.text);
		form.AddField("newPassword", NewPassFiled.text);
        UnityWebRequest www = UnityWebRequest.Post(TestSocketIO.BaseURL + "/api/auth/updatepassword", form);
		www.SetRequestHeader("Authorization", "Bearer " + DataManager.Instance.token);
		yield return www.SendWebRequest();
		Debug.Log(www.downloadHandler.text);
		if (www.isNetworkError || www.isHttpError) {
			ErrorText.text = www.error;
		} else {
			Debug.Log(www.downloadHandler.text);
			PassData data = JsonUtility.FromJson<PassData>(www.downloadHandler.text);
			// PassData holds success as a string, so it is compared with the text "true".
			if (data.success == "true") {
				Namefiled.text = "";
				OldPassFiled.text = "";
				NewPassFiled.text = "";
				Confrimfiled.text = "";
				ErrorText.text = "Password successfully uploaded.";
			} else if (data.error != "") {
				Namefiled.text = "";
				OldPassFiled.text = "";
				NewPassFiled.text = "";
				Confrimfiled.text = "";
				ErrorText.text = data.error;
			}
		}
		// This request is disposed by hand, while the other two requests rely on using blocks.
		www.Dispose();
	}
	/// <summary>
	/// Only emptiness is checked. Any text, numeric or not, is sent as the point value.
	/// </summary>
	public void PointRequestClick() {
		if (RequestField.text.Length <= 0) {
			ErrorText2.text = "please enter a valid amount.";
			return;
		}
		StartCoroutine(PointRequestCall());
	}
	IEnumerator PointRequestCall() {
		WWWForm form = new WWWForm();
		form.AddField("point", RequestField.text);
		form.AddField("Comment", CommentInputField.text);
		// The player id comes from DataManager, where DecryptTokens fills it after login.
		form.AddField("playerId", DataManager.Instance.id);
		Debug.Log("Data Sending");
        using (UnityWebRequest www = UnityWebRequest.Post(TestSocketIO.BaseURL + "/api/players/point", form)) {
			Debug.Log(form);
			www.SetRequestHeader("Authorization", "Bearer " + DataManager.Instance.token);
			yield return www.SendWebRequest();

			if (www.isNetworkError || www.isHttpError) {
			ErrorText2.text = www.error;
			} else {
				Debug.Log(www.downloadHandler.text);
				PassData data = JsonUtility.FromJson<PassData>(www.downloadHandler.text);
				if (data.success == "true") {
					RequestField.text = "";
					CommentInputField.text = "";
					ErrorText2.text = "Request send successfully uploaded.";
				} else if (data.error != "") {
					RequestField.text = "";
					CommentInputField.text = "";
					ErrorText2.text = data.error;
				}
			}
		}
	}
	/// <summary>
	/// Reads the login screen's username field, so a name must be typed there before this button is
	/// pressed.
	/// </summary>
	public void ForgetpasswordClick() {
		if (username.text.Length <= 0) {
			ErrorField.text = "please enter a username.";
			return;
		}
		StartCoroutine(ForgetpasswordCall());
	}
	IEnumerator ForgetpasswordCall() {
		WWWForm form = new WWWForm();
		form.AddField("userName", username.text);
		Debug.Log("Data Sending");
        using (UnityWebRequest www = UnityWebRequest.Post(TestSocketIO.BaseURL + "/api/auth/forgetPassword", form)) {
			// Clears the old message before waiting, so only this request's outcome is shown.
			ErrorField.text = "";
			www.SetRequestHeader("Authorization", "Bearer " + DataManager.Instance.token);
			yield return www.SendWebRequest();
			Debug.Log(www.downloadHandler.text);
			if (!www.isNetworkError && !www.isHttpError) {
				Debug.Log(www.downloadHandler.text);
				PassData data = JsonUtility.FromJson<PassData>(www.downloadHandler.text);
				if (data.success == "true") {
					ErrorField.text = "Request send successfully.";
				} else {
					ErrorField.text = data.error;
				}
			} else {
				ErrorField.text = www.error;
			}
		}
	}
}
