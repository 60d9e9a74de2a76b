/*
 * Persistent singleton that shows or hides the no-internet panel. NoInter also reloads the "Main"
 * scene, while the Restart variants and YesInter only toggle the panel.
 */
using UnityEngine;

public class NoInternetManager : MonoBehaviour
{
    public static NoInternetManager Instance;
    public GameObject NOInterNet;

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
    public void NoInter() {
		NOInterNet.SetActive(true);
		UnityEngine.SceneManagement.SceneManager.LoadScene("Main");
	}
	public void YesInter() {
		NOInterNet.SetActive(false);
	}
	public void NoInterRestart() {
		NOInterNet.SetActive(true);
	}
	public void YesInterRestart() {
		NOInterNet.SetActive(false);
	}
}
