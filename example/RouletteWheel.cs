// Stands in for the wheel's animation and the 2D physics: while the wheel turns, the ball passes the pockets in wheel order and enters each one's collider.
using UnityEngine;

namespace Example
{
    public class RouletteWheel : MonoBehaviour
    {
        public static readonly int[] Order = { 0, 28, 9, 26, 30, 11, 7, 20, 32, 17, 5, 22, 34, 15, 3, 24, 36, 13, 1, 37, 27, 10, 25, 29, 12, 8, 19, 31, 18, 6, 21, 33, 16, 4, 23, 35, 14, 2 };
        int pocket;
        float passed;

        void Update()
        {
            RouletteGM game = RouletteGM.Instance;
            if (game == null || !game.WheelAnimation.enabled || game.WheelAnimation.speed <= 0)
            {
                passed = 0;
                return;
            }
            for (passed += game.WheelAnimation.speed * 30 * Time.deltaTime; passed >= 1 && game.WheelAnimation.speed > 0; passed--)
            {
                pocket = (pocket + 1) % Order.Length;
                game.Ball.SendMessage("OnTriggerEnter2D", game.NumberColliders[Order[pocket]]);
            }
        }
    }
}
