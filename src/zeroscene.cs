using UnityEngine;

public class zeroscene : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        AppEventHelper.ApplicationLaunched();
        Application.LoadLevel("mainmenu");
    }
}
