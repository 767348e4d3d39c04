/*
 * Starts JumpJet with one Game2.InitGame, then calls Game2.InitWave about once per frame while
 * this object lives.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class playing_jumpjet : MonoBehaviour {
	
	public AudioSource as_Thruster;
	
	// Use this for initialization
	IEnumerator Start () {
		gameObject.AddComponent<Escape>();
		Game2.InitGame();
		while(true) {
			Game2.InitWave();
			yield return new WaitForSeconds(0f);
		}
	}
}
