/*
 * Shrinks objects to zero scale over a given time. iTwin_Close starts a coroutine on this
 * component, which scales the object linearly from its current scale each frame and sets exactly
 * zero at the end.
 */
using System.Collections;
using UnityEngine;

public class GS : MonoBehaviour
{
    public static GS Inst;
    void Start()
    {
        Inst = this;
    }
    public void iTwin_Close(GameObject obj, float time)
    {
        StartCoroutine(ScaleToZero(obj, time));
    }
    IEnumerator ScaleToZero(GameObject obj, float time)
    {
        Vector3 start = obj.transform.localScale;
        for (float timer = 0; timer < time; timer += Time.deltaTime)
        {
            // Example: with time 0.5 and timer 0.25, left is 0.5, halving the start scale; a time
            // of zero or less skips the loop.
            float left = 1 - timer / time;
            obj.transform.localScale = new Vector3(start.x * left, start.y * left, start.z * left);
            yield return null;
        }
        obj.transform.localScale = Vector3.zero;
    }
}
