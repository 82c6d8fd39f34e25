using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays queued comm lines one after another: each line's audio plays and the HUD shows it, and
/// the next one starts when that audio has finished.
/// </summary>
public class CommQueue : MonoBehaviour
{
    Queue<CommLine> lines = new Queue<CommLine>();
    AudioSource audiosource;
    hudscript hud;
    bool showing;

    // Start is called before the first frame update
    void Start()
    {
        audiosource = GetComponent<AudioSource>();
        hud = GameObject.FindGameObjectWithTag("hud").GetComponent<hudscript>();
    }

    public void add(CommLine line)
    {
        lines.Enqueue(line);
    }

    // Update is called once per frame
    void Update()
    {
        if (audiosource.isPlaying)
        {
            return;
        }

        if (lines.Count > 0)
        {
            CommLine line = lines.Dequeue();
            audiosource.clip = line.audio;
            audiosource.Play();
            hud.onCommLineChange(line);
            showing = true;
        }
        else if (showing)
        {
            // An empty line clears the caption once the last line has played.
            hud.onCommLineChange(new CommLine());
            showing = false;
        }
    }
}
