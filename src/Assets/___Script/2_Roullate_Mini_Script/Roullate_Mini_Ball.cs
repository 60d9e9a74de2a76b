/*
 * BALL_START enables the Animator on the same object; Inst is set in Start.
 */
using UnityEngine;

public class Roullate_Mini_Ball : MonoBehaviour
{
    public static Roullate_Mini_Ball Inst;
    void Start()
    {
        Inst = this;
    }
    public void BALL_START()
    {
        GetComponent<Animator>().enabled = true;
    }
}
