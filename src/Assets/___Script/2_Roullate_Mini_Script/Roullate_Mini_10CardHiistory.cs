/*
 * Holds the roulette red and black numbers as string lists of 18 each, and publishes the instance
 * as Inst once Start runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class Roullate_Mini_10CardHiistory : MonoBehaviour
{
    public static Roullate_Mini_10CardHiistory Inst;
    public List<string> RedNumberList = new List<string> { "1", "3", "5", "7", "9", "12", "14", "16", "18", "19", "21", "23", "25", "27", "30", "32", "34", "36" };
    public List<string> BlackNumberList = new List<string> { "2", "4", "6", "8", "10", "11", "13", "15", "17", "20", "22", "24", "26", "28", "29", "31", "33", "35" };
    void Start()
    {
        Inst = this;
    }
}
