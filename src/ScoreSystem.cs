/*
 * Keeps score, streak, multiplier and highscore in static fields, which survive scene loads.
 * Because of this, each instance's Awake resets all of them except the highscore. The menus load
 * and save the highscore through PlayerPrefs.
 */
using UnityEngine;

public class ScoreSystem : MonoBehaviour
{
    private static string keyHighscore = "Highscore";

    public static int multiplierMax = 30;
    public static int noteScore = 100;
    public static ScoreSystem i;

    public static int score;
    public static int highscore;
    public static int streak;
    public static int multiplier;

    public void Awake()
    {
        i = this;
        ResetScore();
    }
    public static void ResetScore()
    {
        score = 0;
        streak = 0;
        multiplier = 0;
    }

    public static void RegisterHit()
    {
        streak++;

        // The multiplier is the streak capped at 30, so hits add 100, 200, 300 and so on, then
        // 3000 each from the 30th straight hit. A miss resets streak and multiplier but keeps the
        // score.
        multiplier = Mathf.Clamp(streak, 0, multiplierMax);

        score += noteScore * multiplier;
        if (highscore < score)
            highscore = score;
    }
    public static void RegisterMiss()
    {
        streak = 0;
        multiplier = 0;
    }

    public static void LoadHighscore()
    {
        if (PlayerPrefs.HasKey(keyHighscore))
            highscore = PlayerPrefs.GetInt(keyHighscore);
        else
            Debug.Log("No highscore key in the register");
    }

    public static void SaveHighscore()
    {
        PlayerPrefs.SetInt(keyHighscore, highscore);
    }

    public void OnGUI()
    {

        GUI.Box(new Rect(0,0,200,200),"Score : " + score + "\nStreak : " + streak + "\nMultiplier : " + multiplier +"\nHighscore : "+highscore);



    }

}
