/*
 * Runs the level. Awake publishes the static instance, builds the song, spawns its obstacles and
 * lays out measure markers as children. On each unpaused frame it turns elapsed time into
 * sub-beats, fires Song.Beat once per whole sub-beat and scrolls itself left so its children
 * approach x = 0. Miss and hit callbacks set the melody volume target, play a sound and update the
 * score. Escape or the pause menu stops the beats, the motion and both music sources.
 */
using UnityEngine;

public class SongPlayer : MonoBehaviour
{
    public Song song;
    float currentBeat;

    public static SongPlayer i;

    public GameObject beatPrefab;

    public AudioSource sourceBack;
    public AudioSource sourceFront;
    public AudioSource sourceMiss;
    public AudioSource sourceHit;

    public float melodyVolumeFull;
    public float melodyVolumeLow;
    float melodyVolumeTarget;
    public float qbitLength = 0.25f;
    public float melodyVolumeTransition = 0.1f;

    public bool paused;


    // Use this for initialization
    public void Awake()
    {
        // Must precede song.Play(), since obstacle events read beatPrefab and qbitLength through
        // this instance.
        i = this;

        song = new Song();

        song.Play();
  
        // In a mesure, there is 4 note each against 4 qbit, 
        // Each note will further be divided into four notes, therefore 16 sub-notes per mesure
        // For calibration purpose, more division means more markers
        for (int i = 0; i < song.length; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                Transform t = GameObject.CreatePrimitive(PrimitiveType.Cube).transform;
                // Markers sit every 4 sub-beats, one unit apart at qbitLength 0.25, with the
                // measure-start marker taller (12 against 9).
                t.position = Vector3.right * ((i * 16) + j * 4) * qbitLength;
                t.localScale = Vector3.up * (j == 0 ? 12 : 9) + Vector3.right * 0.05f + Vector3.forward * 4;
                t.parent = this.transform;
            }
        }

        melodyVolumeTarget = melodyVolumeFull;
    }

    // Update is called once per frame
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (paused)
                Unpause();
            else
                Pause();
        }
        if (paused)
            return;

        //Manage the beats
        float qbitsPerMinute = (song.bpm);
        float qbitsPerSecond = qbitsPerMinute / 60f;
        // At 170 bpm this is 170 / 60 * 4 ≈ 11.33 sub-beats per second, about 0.19 per frame at 60
        // fps.
        float qbitsPerStep = qbitsPerSecond * Time.deltaTime*4f;

        currentBeat += qbitsPerStep;

        // Triggers
        while (currentBeat >= 1f)
        {
            // Keeps the fractional remainder, and fires several beats when a long frame covers
            // more than one.
            currentBeat -= 1f;
            song.Beat();
        }

        // Move the notes
        transform.position += Vector3.left*qbitsPerStep*qbitLength;


        // Fade track in
        sourceFront.volume = Mathf.MoveTowards(sourceFront.volume, melodyVolumeTarget, Time.deltaTime * 1f / melodyVolumeTransition);
    }

    public void OnMiss()
    {
        // The front track then moves toward this volume at 1 / melodyVolumeTransition per second,
        // so a full 0-to-1 change takes 0.1 s with the default.
        melodyVolumeTarget = melodyVolumeLow;
        sourceMiss.Play();
        ScoreSystem.RegisterMiss();
    }

    public void OnHit()
    {
        melodyVolumeTarget = melodyVolumeFull;
        sourceHit.Play();
        ScoreSystem.RegisterHit();
    }

    public void Pause()
    {
        paused = true;
        sourceBack.Pause();
        sourceFront.Pause();
    }
    public void Unpause()
    {
        paused = false;
        sourceBack.UnPause();
        sourceFront.UnPause();
    }

    public void OnGUI()
    {
        if (paused)
        {
            float y = Screen.height * 0.1f;
            Rect area1 = new Rect(Screen.width * 0.25f, Screen.height * 0.5f - y * 2, Screen.width * 0.5f, y);
            Rect area2 = new Rect(area1.x, area1.y + y, area1.width, y);
            Rect area3 = new Rect(area2.x, area2.y + y, area2.width, y);
            Rect area4 = new Rect(area3.x, area3.y + y, area3.width, y);
            if (GUI.Button(area1, "Resume"))
            {
                Unpause();
            }
            if (GUI.Button(area2, "Restart"))
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene("Game");
            }
            if (GUI.Button(area3, "Main Menu"))
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
            }
            if (GUI.Button(area4, "Quit"))
            {
                Application.Quit();
            }
        }
    }
}
