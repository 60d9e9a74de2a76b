/*
 * Freezes the wheel animation at the first 2D trigger contact that happens while a spin is
 * running.
 */
using UnityEngine;

public class StopPointFunTarget : MonoBehaviour
{
    public int[] NumberStore;
    public int[] StoreData;
    int Counter;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (FunTargetGM.Instance.RotateStart == true)
        {
            Debug.Log("BallCS Trigeger ");
            Debug.Log("Collider Object :- " +collision.gameObject.name);
            // Clearing RotateStart makes later contacts in the same spin do nothing.
            FunTargetGM.Instance.RotateStart = false;
            FunTargetGM.Instance.WheelAnimation.speed = 0;
        }
    }
}
