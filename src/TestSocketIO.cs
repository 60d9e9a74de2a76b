/*
 * Keeps one socket connection alive across scenes. Awake keeps the first instance and destroys
 * later duplicates. Start points the socket at BaseURL, which must be set beforehand, and sends
 * "res" events to SocketResponse. It sends open, close and logout events to other managers, then
 * connects. SendData logs each event and emits it.
 */
using UnityEngine;
using SocketIO;

public class TestSocketIO : MonoBehaviour
{
    public static TestSocketIO Instance;
    public static string BaseURL;
    SocketIOComponent socket;

    void Awake()
    {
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
        socket = GetComponent<SocketIOComponent>();
        socket.url = BaseURL;
        socket.On("res", GetComponent<SocketResponse>().ResponseData);
        socket.On("open", (e) => NoInternetManager.Instance.YesInter());
        socket.On("close", (e) => NoInternetManager.Instance.NoInter());
        socket.On("logout", (e) => NetworkManager.Instance.LogOutScreen(e.data.GetField("message").ToString().Trim('"')));
        socket.Connect();
    }
    public void SendData(string eventName, JSONObject data)
    {
        Debug.Log(eventName + " ==> SEND DATA ==> " + data);
        socket.Emit(eventName, data);
    }
}
