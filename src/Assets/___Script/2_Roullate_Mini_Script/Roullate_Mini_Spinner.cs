/*
 * Spins the roulette wheel image to a chosen pocket. AutomaticStartSpinner picks one of four
 * pocket indices and starts the ball. A coroutine then starts the result display and turns
 * Spin_Rect along the first animation curve until a virtual timer reaches 75, finishing on an
 * exact angle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Roullate_Mini_Spinner : MonoBehaviour
{
    public static Roullate_Mini_Spinner Inst;

    public List<AnimationCurve> animationCurves;
    public RectTransform Spin_Rect;

    private bool spinning;
    private float anglePerItem;
    private int randomTime;
    public int itemNumber;
    int[] RandItem=new int[]{ 0,10,20,35};
    void Start()
    {
        Inst = this;
        this.spinning = false;
        // The wheel is treated as 37 equal slices of about 9.73 degrees each.
        this.anglePerItem = 360f / 37;
    }
    public void REJOIN_SPIN(int time)
    {
        this.randomTime = 5;
        this.itemNumber = RandItem[UnityEngine.Random.Range(0, RandItem.Length)];
        float maxAngle = this.randomTime * 360 + (this.itemNumber * this.anglePerItem);
    }
    public void AutomaticStartSpinner(int time)
    {
        this.randomTime = 5;
        this.itemNumber = RandItem[UnityEngine.Random.Range(0, RandItem.Length)];
        // The target is five full turns plus the pocket offset: item 10 gives 1800 + 97.3 = 1897.3
        // degrees.
        float maxAngle = (this.randomTime * 360) + (this.itemNumber * this.anglePerItem);
        Roullate_Mini_Ball.Inst.BALL_START();
        StartCoroutine(this.SpinTheWheel(75f, maxAngle));
    }

    private IEnumerator SpinTheWheel(float time, float maxAngle)
    {
        Roullate_Mini_SoundManager.Inst.PlaySFX(1);
        Roullate_Mini_ResultSpinner.Inst.Result_Anim_Start(Roullate_Mini_Manager.Inst.Win_wheel_Number);

        this.spinning = true;
        float timer = 0.0f;

        float startAngle = this.Spin_Rect.eulerAngles.z;
        // Spinning by target minus start makes the final z equal the absolute target, so the wheel
        // lands on the same pocket wherever it began.
        maxAngle = maxAngle - startAngle;

        int animationCurveNumber = 0;

        while (timer < time)
        {
            float angle = maxAngle * this.animationCurves[animationCurveNumber].Evaluate(timer / time);
            // The x tilt of 58 is rewritten every frame along with the new z angle.
            this.Spin_Rect.eulerAngles = new Vector3(58 , 0 , angle + startAngle);


            // The timer advances 9 units per second until 65 and 6 per second after that, so the
            // 75-unit spin lasts about 7.2 + 1.7 = 8.9 seconds of real time.
            if (timer >= 65f)
            {
                timer = timer + 0.10f * 60 * Time.deltaTime;
            }
            else
            {
                timer = timer + 0.15f * 60 * Time.deltaTime;
            }
            yield return 0;
        }

        this.Spin_Rect.eulerAngles = new Vector3(58 , 0 , maxAngle + startAngle);
        this.spinning = false;
        Roullate_Mini_SoundManager.Inst.StopSFX();

    }
}
