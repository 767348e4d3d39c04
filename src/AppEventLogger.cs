/*
 * Posts analytics events over HTTP without blocking the game. Each call builds a form of game id,
 * platform with screen size, build stamp, a per-install user id and the event name, then runs the
 * upload as a coroutine on a hidden helper object that is created on first use.
 */
using UnityEngine;
using System.Text;
using System.Collections;
using System.Collections.Generic;

public class AppEventLogger : MonoBehaviour
{
    const string URL = "https://events.example/logevent";

    static AppEventLogger ael;

    /// <summary>
    /// Creates a random GUID on the first call and stores it in PlayerPrefs, so every later run of
    /// this install returns the same id.
    /// </summary>
    static string MyGUID()
    {
        if (!PlayerPrefs.HasKey("MyGUID"))
        {
            PlayerPrefs.SetString("MyGUID", System.Guid.NewGuid().ToString());
        }
        return PlayerPrefs.GetString("MyGUID");
    }

    public static void SendAppEventGeneric(string eventName)
    {
        SendAppEvent(eventName, "jetpack");
    }

    static void SendAppEvent(string eventName, string gameID)
    {
        // The second test catches a helper whose GameObject Unity has destroyed; such an object is
        // not a C# null but still compares false.
        if (null == ael || !ael)
        {
            ael = (new GameObject("AppEventLogger")).AddComponent<AppEventLogger>();
            // DontDestroyOnLoad keeps the helper, and any uploads it is running, alive when a
            // scene changes.
            DontDestroyOnLoad(ael.gameObject); // not sure why any game object needs this ..
        }

        Dictionary<string,string> Post = new Dictionary<string, string>();
        Post["gameid"]    = gameID;
        // Gives the platform enum name with the screen size, for example Android(1920x1080).
        Post["platform"]  = string.Format("{0}({1}x{2})", Application.platform.ToString(), Screen.width, Screen.height);
        Post["builddate"] = BuildDate.s_BuildDate;
        Post["userid"]    = MyGUID();
        Post["appevent"]  = eventName;
        // This is fire-and-forget: no result reaches the caller.
        ael.StartCoroutine(POST(URL, Post));
    }

    static IEnumerator POST(string url, Dictionary<string, string> post)
    {
        WWWForm form = new WWWForm();
        foreach (KeyValuePair<string, string> post_arg in post)
        {
            form.AddField(post_arg.Key, post_arg.Value);
        }
        using (WWW www = new WWW(url, form))
        {
            yield return www;
            // Outcomes are logged only in the editor, so in builds a failed upload goes unnoticed.
            if (Application.isEditor)
            {
                if (www.error == null)
                {
                    Debug.Log("WWW Ok!: " + www.text);
                }
                else
                {
                    Debug.Log("WWW Error: " + www.error);
                }
            }
        }
    }
}
