/*
 * Defines song events keyed by a sub-beat index, which Song drives through three hooks: one call
 * at song start, one on every sub-beat, and one when the song's counter equals the event's beat.
 * The end event loads the end menu when it activates. Each obstacle event spawns its obstacle in
 * one of two lanes at start. On each later sub-beat it counts the obstacle as a miss and destroys
 * it once it has scrolled past x = -2.
 */
using UnityEngine;



public class BeatEvent
{
    /// <summary>
    /// Compared against Song.current, which is incremented before the check, so an event at beat 0
    /// never activates.
    /// </summary>
    public int beat = 0;

    public BeatEvent(int beat = 0)
    {
        this.beat = beat;
    }

    public virtual void OnSongStart() { }

    public virtual void OnSongBeat() { }

    public virtual void OnActivate() { }
}

public class BeatEventEndSong : BeatEvent
{
    public BeatEventEndSong(int beat) : base(beat)
    {
    }

    public override void OnActivate()
    {

        UnityEngine.SceneManagement.SceneManager.LoadScene("EndMenu");
    }
}

public class BeatEventProto : BeatEvent
{
    private Transform t;
    private bool swap = false;
    private float size = 1.0f;
    private float speed = 0.3f;

    public BeatEventProto(int beat,bool swap) : base(beat)
    {
        this.swap = swap;
    }

    public override void OnSongStart()
    {
        float scoreSpawnerPos = -2;
        t = GameObject.Instantiate(SongPlayer.i.beatPrefab,Vector3.zero,Quaternion.identity).transform;
        speed = SongPlayer.i.qbitLength;
        // With the default qbitLength of 0.25, beat 128 spawns at x = 32; swap picks the lane at y
        // 1.5, otherwise -1.5.
        t.position = Vector3.right * speed * beat + Vector3.up * (swap ? 1.5f : -1.5f) + Vector3.forward * scoreSpawnerPos;
       t.parent = SongPlayer.i.gameObject.transform;
    }

    public override void OnSongBeat()
    {
        // A hit may already have destroyed the obstacle, and the bool conversion is false for destroyed
        // Unity objects.
        if (!t)
            return;
        float scoreSpawnerPos = -2;
        if (t.position.x < scoreSpawnerPos)
        {
            SongPlayer.i.OnMiss();
            GameObject.Destroy(t.gameObject);
        }
    }
}
