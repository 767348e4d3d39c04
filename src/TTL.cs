/*
 * Destroys its GameObject once ageLimit seconds of frame time have passed since Start.
 */
using UnityEngine;
using System.Collections;

public class TTL : MonoBehaviour
{
	public float ageLimit = 2.0f;
	// Use this for initialization
	IEnumerator Start ()
	{
		float age = 0;
		while (age < ageLimit) {
			yield return null;
			age += Time.deltaTime;
		}
		Destroy (gameObject);
	}
}
