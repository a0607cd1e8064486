/*
 * Shows the end-of-run screen. On load it writes the highscore to PlayerPrefs. Each GUI pass draws
 * score and highscore strips in the two top 15% bands, then three stacked buttons to replay, go to
 * the main menu or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;




public class EndMenu : MonoBehaviour
{
    public void Awake()
    {
        ScoreSystem.SaveHighscore();
    }

    public void OnGUI()
    {
        Rect area = new Rect(0, 0, Screen.width, Screen.height*0.15f);
        Rect area2 = new Rect(area.x, area.height, area.width , area.height);
        // Buttons are half the screen wide and centered, each 10% of the screen high, starting at
        // mid-height.
        Rect area1 = new Rect( Screen.width / 4f, Screen.height * 0.5f, Screen.width / 2f, Screen.height*0.1f);
        Rect area3 = new Rect(area1.x, area1.y + area1.height, area1.width, area1.height);
        Rect area4 = new Rect(area3.x, area3.y + area3.height, area3.width, area3.height);
        GUI.Box(area, "Score : " + ScoreSystem.score);
        GUI.Box(area2, "Highscore : " + ScoreSystem.highscore);
        if (GUI.Button(area1, "Retry !"))
        {
            SceneManager.LoadScene("Game");
        }
        if (GUI.Button(area3, "Main Menu"))
        {
            SceneManager.LoadScene("MainMenu");
        }
        if (GUI.Button(area4, "Quit"))
        {
            Application.Quit();
        }
    }
}
