/*
 * Holds one dedicated AudioSource per game sound and survives scene loads as a single instance,
 * destroying later copies. Most play methods just start one source. WinSoundPlay first loads a
 * clip from SoundCounts, and BallSoundPlay stops the wheel sound first.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;
    public AudioSource CoinSound;
    public AudioSource BallSound;
    public AudioSource Wheelsound;
    public AudioSource Wheel2Sound;
    public AudioSource Ball2Sound;
    public AudioSource LossFTSound;
    public AudioSource TakeRoullet;
    public AudioSource QuitRoullet;
    public AudioSource CoinSelect;
    public AudioSource WInRoullet;
    public AudioSource timeFT;
    public AudioSource CoinFT;
    public AudioSource BetFT;
    public AudioSource clock;
    public AudioSource WinSound;
    public AudioSource Button;
    public AudioClip[] SoundCounts;

    public AudioSource Spin2winBG;
    public AudioSource Spin2winWhell;
    public AudioSource Spin2winStop;

    private void Awake()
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

    /// <summary>
    /// GameManager calls this in Start. It stops twelve sources, while others such as CoinSelect,
    /// WinSound, Ball2Sound and the Spin2win wheel and stop sources keep playing.
    /// </summary>
    public void MainManu()
    {
        CoinSound.Stop();
        BallSound.Stop();
        Wheelsound.Stop();
        Wheel2Sound.Stop();
        TakeRoullet.Stop();
        WInRoullet.Stop();
        clock.Stop();
        timeFT.Stop();
        CoinFT.Stop();
        BetFT.Stop();
        Button.Stop();
        Spin2winBG.Stop();
    }


    public void CoinSoundPlay()
    {
        CoinSound.Play();
    }

    public void BallSoundPlay()
    {
        // Stopping the wheel first means this call never leaves the wheel and ball sounds playing
        // together.
        Wheelsound.Stop();
        BallSound.Play();
    }

    public void WinSoundRoullet()
    {
        WInRoullet.Play();
    }

    public void WheelSoundPlay()
    {
        Wheelsound.Play();
    }

    public void Wheel2SoundPlay()
    {
        Wheel2Sound.Play();
    }

    public void Wheel2SoundStop()
    {
        Wheel2Sound.Stop();
    }

    public void FunTargetWinSound()
    {
        Ball2Sound.Play();
    }

    public void FunTargetLossSound()
    {
        LossFTSound.Play();
    }

    public void TakeRoulletSoundPlay()
    {
        TakeRoullet.Play();
    }

    public void CoinSelectSoundPlay()
    {
        CoinSelect.Play();
    }

    public void BetFTSoundPlay()
    {
        BetFT.Play();
    }

    public void WinSoundPlay(int Index)
    {
        // Index picks the clip from SoundCounts and must be within the array's length.
        WinSound.clip = SoundCounts[Index];
        WinSound.Play();
    }

    public void ButtonPlay()
    {
        Button.Play();
    }

    public void Spin2winWheelSound()
    {
        Spin2winWhell.Play();
    }
}
