/*
 * Lowers the object 3 m at a steady rate over 1.5 s from where it was when added, then loads the
 * main menu scene.
 */
using UnityEngine;
using System.Collections;

public class Player1SinkIntoLava : MonoBehaviour
{
	const float SinkDistance = 3; //meters distance to sink
	const float TimeToSink = 1.5f; //seconds

	IEnumerator Start ()
	{
		Vector3 pos = transform.position;
		float t = 0;
		while (t < TimeToSink) {
			float fr = t / TimeToSink;
			transform.position = pos + Vector3.down * fr * SinkDistance;
			yield return 0;
			t += Time.deltaTime;
		}

		Application.LoadLevel ("mainmenu");
	}
}
