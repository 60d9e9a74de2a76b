/*
 * Keeps one data holder alive across scene loads and destroys any later copy. It exposes the
 * player's id, names, credit and token as properties read from and written to PlayerPrefs, so
 * these values survive restarts.
 */
using UnityEngine;

public class DataManager : MonoBehaviour
{
    public static DataManager Instance;
    public RegisterData registerData;

    /// <summary>
    /// Game names that GameManager sends in its join request for the roulette and fun-target
    /// scenes.
    /// </summary>
    public string roulette;
    public string funTarget;

    public void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
    }
    public string id
    {
        // Each read goes to PlayerPrefs. An unset key returns an empty string, or 0 for
        // creditPoint.
        get => PlayerPrefs.GetString("id","");
        set => PlayerPrefs.SetString("id", value);
    }

    public string userName
    {
        get => PlayerPrefs.GetString("userName", "");
        set => PlayerPrefs.SetString("userName", value);
    }

    public float creditPoint
    {
        get => PlayerPrefs.GetFloat("creditPoint", 0);
        set => PlayerPrefs.SetFloat("creditPoint", value);
    }

    public string token
    {
        get => PlayerPrefs.GetString("token","");
        set => PlayerPrefs.SetString("token", value);
    }

    public string Uname
    {
        get => PlayerPrefs.GetString("Uname",string.Empty);
        set => PlayerPrefs.SetString("Uname", value);
    }
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
