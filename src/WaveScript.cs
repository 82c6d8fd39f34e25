/*
 * Tracks whether a wave is cleared: each frame it scans direct children tagged "ship" and reports
 * complete once none of them has enemy alignment.
 */
using UnityEngine;

public class WaveScript : MonoBehaviour
{
	
	private bool iscomplete;

	void Start ()
    {
        iscomplete = false;
	}

    public bool isComplete()
    {
        return iscomplete; 
    }

    void Update()
    {
        bool ships_remaining = false; 
        foreach (Transform t in transform)
        {
            GameObject go = t.gameObject;
            if (go.tag == "ship")
            {
                if (go.GetComponent<ShipScript>().alignment == Alignment.ALIGN_ENEMY)
                {
                    ships_remaining = true;
                }
            }

        }
        // This is also true when the wave has no ship children at all.
        iscomplete = !ships_remaining;
    }
}
