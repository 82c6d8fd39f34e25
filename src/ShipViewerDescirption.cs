using UnityEngine;

/// <summary>
/// Display name and text for one ship in the viewer list.
/// </summary>
public class ShipViewerDescirption : MonoBehaviour
{

    public string shipname;


    [Multiline]
    public string description;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
