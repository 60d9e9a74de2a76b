/*
 * Serializable record of a wheel-game coin: a position name, an amount and two integer positions.
 */
using System;

[Serializable]
public class UserDataWheelGame
{
    public string CoinPostionName;
    public int Amount;
    public int CoinPostionPlace1;
    public int CoinPostionPlace2;
}
