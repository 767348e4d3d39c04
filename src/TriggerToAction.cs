/*
 * Runs action whenever any collider enters this trigger; action must be assigned first.
 */
using UnityEngine;
using System;

public class TriggerToAction : MonoBehaviour
{
	public System.Action action;

	void OnTriggerEnter ()
	{
		action.Invoke ();
	}
}
