/*
 * Builds a fixed chart of obstacle events at 170 bpm, counted in four sub-beats per beat, then
 * drives it. Play gives every event its start hook, and each Beat advances the counter and visits
 * every event in list order. The constructor walks 16-sub-beat measures from measure 8 and picks
 * one of three patterns by the measure's time section. Each pattern cycles through four variants,
 * and a final end event follows.
 */
using UnityEngine;

using System.Collections.Generic;






public class Song
{
    /// <summary>
    /// Length in sub-beats: TimeToBeat(58) = 657.
    /// </summary>
    public int length = 0;
    public int current = 0;
    //Qbit per 4th mesure (0/16) 
    public float bpm = 170; // bpm = qbit /min

    public List<BeatEvent> events = new List<BeatEvent>();

    public Song()
    {
        bool even = true;
        bool b2 =false, b3=false;
        // Create beats
        // 4 notes per mesure is 4 Qbit, each beat is a quarter of full note

        length = TimeToBeat(58);
       

        
        int counterB2 = 0;int counterB3 =0;int counterEven=0;
        // Measures 8 through 41 (sub-beats 128 to 656) are visited. The section bounds give the
        // first pattern for measures 8–15 and 32–39, the second for 16–23 and the third for 24–31.
        // Measures 40 and 41 get no obstacles.
        for (int i = 8; i * 16 < length; i++)
        {

            // Parity of measure
            int mesure = i * 16;
            // Bounds compare measure starts to floored times. For example, TimeToBeat(22.58f) =
            // floor(22.58 * 170 / 15) = 255, so measure 15 (sub-beat 240) is the last of the first
            // section.
            even = ((mesure >= TimeToBeat(0)) && (mesure < TimeToBeat(22.58f))) || (mesure >= TimeToBeat(45.17f) && !(mesure > TimeToBeat(56.0f))) ;
            b2 = (mesure >= TimeToBeat(22.58f) && mesure < TimeToBeat(33.88f));

            b3 = (mesure >= TimeToBeat(33.88f)) && (mesure < TimeToBeat(45.17f));
            if (b3) { b2 = false; }



            if (even)
            {
               
                if (counterEven==0)
                {
                   
                    // For i = 8 these land at sub-beats 128 and 136; true puts the obstacle in the
                    // upper lane, false in the lower.
                    events.Add(new BeatEventProto(BeatCalc(i, 0),true));
                    events.Add(new BeatEventProto(BeatCalc(i, 8), false));
                   
                }

                if (counterEven == 1)
                {
                    
                    events.Add(new BeatEventProto(BeatCalc(i, 4), true));
                    events.Add(new BeatEventProto(BeatCalc(i, 8), false));
                }

                if (counterEven == 2)
                {
                  

                    events.Add(new BeatEventProto(BeatCalc(i, 0), true));
                    events.Add(new BeatEventProto(BeatCalc(i, 8), false));
                    events.Add(new BeatEventProto(BeatCalc(i, 12), true));

                }
                if (counterEven == 3)
                {
                   

                    events.Add(new BeatEventProto(BeatCalc(i, 4), true));
                    events.Add(new BeatEventProto(BeatCalc(i, 8), false));
                }
                // Each section has its own counter, so its four variants repeat every four
                // measures of that section, unaffected by the other sections.
                counterEven = (counterEven + 1) % 4;


            }

            if (b2)
            {
                if (counterB2==0)
                {
                    events.Add(new BeatEventProto(BeatCalc(i, 0), true));
                  
                    events.Add(new BeatEventProto(BeatCalc(i, 6), false));
                    events.Add(new BeatEventProto(BeatCalc(i, 8), true));
                    events.Add(new BeatEventProto(BeatCalc(i, 14), false));
                   
                }

                if (counterB2 == 1)
                {

                    events.Add(new BeatEventProto(BeatCalc(i, 2), true));

                    events.Add(new BeatEventProto(BeatCalc(i, 8), false));
                   

                }
                if (counterB2 == 2)
                {
                    events.Add(new BeatEventProto(BeatCalc(i, 0), true));
                    events.Add(new BeatEventProto(BeatCalc(i, 6), false));


                    events.Add(new BeatEventProto(BeatCalc(i, 8), true));
                    events.Add(new BeatEventProto(BeatCalc(i, 14), false));

                }
                if (counterB2 == 3)
                {

                    events.Add(new BeatEventProto(BeatCalc(i, 2), true));

                    events.Add(new BeatEventProto(BeatCalc(i, 4), false));


                    events.Add(new BeatEventProto(BeatCalc(i, 8), true));


                }
                counterB2 = (counterB2+1)%4;

           
            }

           if (b3)
            {
                if (counterB3==0)
                {
                    events.Add(new BeatEventProto(BeatCalc(i, 0), true));
                    events.Add(new BeatEventProto(BeatCalc(i, 6), false));
                    events.Add(new BeatEventProto(BeatCalc(i, 8), true));
                    events.Add(new BeatEventProto(BeatCalc(i, 12), false));
                    
                }
                if(counterB3==1)
                {
                    events.Add(new BeatEventProto(BeatCalc(i, 2), true));
                    events.Add(new BeatEventProto(BeatCalc(i, 4), false));
                    events.Add(new BeatEventProto(BeatCalc(i, 8), true));
                    events.Add(new BeatEventProto(BeatCalc(i, 12), false));


                }
                if (counterB3 == 2)
                {
                    events.Add(new BeatEventProto(BeatCalc(i, 0), true));
                    events.Add(new BeatEventProto(BeatCalc(i, 8), false));
                    events.Add(new BeatEventProto(BeatCalc(i, 12), true));
                    events.Add(new BeatEventProto(BeatCalc(i, 14), false));
                }
                if (counterB3 == 3)
                {
                    events.Add(new BeatEventProto(BeatCalc(i, 2), true));
                    events.Add(new BeatEventProto(BeatCalc(i, 4), false));
                   events.Add(new BeatEventProto(BeatCalc(i, 6), true));
                    events.Add(new BeatEventProto(BeatCalc(i, 8), false));
                    events.Add(new BeatEventProto(BeatCalc(i, 12), true));
                    events.Add(new BeatEventProto(BeatCalc(i, 14), false));
                }
                counterB3 = (counterB3 +1)%4;
            }

        }
        // One end event, at length + 22 (two seconds at 170 bpm), which is 679.
        events.Add(new BeatEventEndSong(length + TimeToBeat(2)));

    }

    /// <summary>
    /// Converts seconds to sub-beats as seconds * bpm / 15, which is four per beat, then floors. At
    /// 170 bpm, 58 s gives 657.33, so 657.
    /// </summary>
    public int TimeToBeat(float time)
    {
        float beats = (time * bpm)/15;
        return Mathf.FloorToInt(beats);
    }

    private int BeatCalc(int mesure, int beat)
    {
        return mesure * 16 + beat;
    }

    public void Play()
    {
        // Must run once before any Beat, and only after SongPlayer.i is set, since obstacle events
        // spawn through it.
        foreach (BeatEvent be in events)
        {
            be.OnSongStart();
        }
    }

    public void Beat()
    {
        current++;
        // Every event is visited on every sub-beat, not just due ones, because obstacles check for
        // misses each time. Activation needs an exact match, which works because current rises by
        // exactly one per call.
        foreach (BeatEvent be in events)
        {
            be.OnSongBeat();
            if (be.beat == current)
                be.OnActivate();
        }
    }
}
