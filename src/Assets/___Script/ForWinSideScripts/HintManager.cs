/*
 * Keeps one set of inspector-assigned message strings alive across scene loads. A later copy
 * destroys its own GameObject.
 */
using UnityEngine;

public class HintManager : MonoBehaviour
{
    public static HintManager Instance;

    public string BetAccepted;
    public string RealGmae;
    public string GameOver;
    public string ForAmusement;
    public string Minimum;
    public string BetTimeOver;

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
}
