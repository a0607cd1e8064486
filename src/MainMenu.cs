/*
 * Serves as the title screen. On load it reads the stored highscore into ScoreSystem. Each GUI
 * pass stacks full-width bands for the title, the highscore, a Start button that loads the
 * inspector-set scene and Quit, above a four-row credits table.
 */
using UnityEngine;
using UnityEngine.SceneManagement;




public class MainMenu : MonoBehaviour
{
    public string gameName;
    public string sceneName;

    public void Awake()
    {
        ScoreSystem.LoadHighscore();
    }


    public void OnGUI()
    {
        float y1 = 0;
        float y2 = Screen.height * 0.15f;
        float y3 = Screen.height * 0.25f;
        float y4 = Screen.height * 0.4f;
        float y5 = Screen.height * 0.5f;
        float widthFull = Screen.width;

        GUI.Box(new Rect(0, y1, widthFull, y2 - y1), gameName);
        GUI.Box(new Rect(0, y2, widthFull, y3 - y2), "Highscore : " + ScoreSystem.highscore);
        if (GUI.Button(new Rect(0, y3, widthFull, y4 - y3), "Start !"))
        {
            SceneManager.LoadScene(sceneName);
        }
        if (GUI.Button(new Rect(0, y4, widthFull, y5 - y4), "Quit"))
        {
            Application.Quit();
        }
        string[] names = { "Alex Morgan", "Sam Rivera", "Jordan Brooks", "Taylor Quinn" };
        string[] tasks = { "Graphics", "Project Managment", "Programming", "Audio" };
        // The lower half is split into four equal rows of 12.5% each. Names and tasks are read by
        // the same index, so both arrays need at least four entries.
        float heightPerRow = (Screen.height - y5) / 4;
        for (int i = 0; i < 4; i++)
        {
            GUI.Box(new Rect(0, y5 + heightPerRow*i, widthFull / 2, heightPerRow), names[i]);
            GUI.Box(new Rect(widthFull/2, y5 + heightPerRow * i, widthFull / 2, heightPerRow), tasks[i]);
        }

       

    }
}
