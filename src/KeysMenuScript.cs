using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keys help screen that only hides itself when its return button is clicked.
/// </summary>
public class KeysMenuScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Hides this menu object; it must be reactivated from elsewhere to reappear.
    /// </summary>
    public void onReturnButtonClick()
    {
        transform.gameObject.SetActive(false);
    }
}
