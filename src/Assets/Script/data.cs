/*
 * Static game state that survives scene loads: score, time, best score, speed, pickup counts and
 * flags.
 */
using UnityEngine;

public class data 
{
    public static float score= 0f;
    public static float time = 0f;
    public static float highestscore = 0;
    public static float GameSpeed = 1f;
    public static int diaCount;
    public static int coinCount;
    public static bool GameOver = false;
    public static bool IsAudioOn = true;
}
