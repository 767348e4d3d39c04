/*
 * Runs a timed course: one trigger sphere jumps from waypoint to waypoint while a visible marker
 * glides after it. The clock starts at the first hit and stops after the last, and OnGUI shows
 * progress and then the final time. Waypoints must be added with AddWaypoint before Start, since
 * Start places the sensor at Waypoints[0].
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/*
 * Sets up a Waypoints course, where the user needs to hit all the waypoints, in order.
 * 
 * No language was added for a return point (i.e. the last point must again be the first - this is a circuit.) because this not-yet implemented version would
 * not have conditional waypoint behavior.  The time is recorded along the way, and at the end of a run, a single message displays informing the use of their
 * course time.
 * */
public class MissionPointToPoint : MonoBehaviour {

	private enum MissionStatus { READY, RUNNING, FINISHED }
	
	private List<Vector3> Waypoints;
	
	private MissionStatus status;
	private float MissionTimer; 
	
	/// <summary>
	/// Holds the index of the sensor's current waypoint, and reaching Waypoints.Count ends the
	/// course.
	/// </summary>
	private int progress;


	public void AddWaypoint(Vector3 pos) {
		if(Waypoints==null) { Waypoints = new List<Vector3>(); }
		Waypoints.Add (pos);
	}
	
	private GameObject goSensor;
	private GameObject goVisibleMarker;
	
	
	void PutSensorAtWaypoint() {
		goSensor.transform.position = Waypoints[progress];
	}
	
	private IEnumerator TweenVisibleToWaypoint(float overTime) {
		var origin = goVisibleMarker.transform.position;
		var t = 0.0f;
		while(t<overTime && goVisibleMarker != null) {
			goVisibleMarker.transform.position = Vector3.Lerp(origin, Waypoints[progress], t/overTime);
			yield return new WaitForSeconds(0);
			t += Time.deltaTime;
		}
	}
	

	
	/// <summary>
	/// Invoked by the sensor's TriggerToAction. The first hit starts the clock, so the first
	/// waypoint acts as the start line.
	/// </summary>
	private void TrippedAWaypoint() {
		
		if(status == MissionStatus.READY) { status = MissionStatus.RUNNING; }
		
		progress++;
		if(progress >= Waypoints.Count) {
			status = MissionStatus.FINISHED;
			// After the last waypoint, the sensor and marker are destroyed, and Start recreates
			// both on retry.
			Destroy(goSensor);
			goSensor = null;
			Destroy(goVisibleMarker);
			goVisibleMarker = null;
			
			return;
		}
		PutSensorAtWaypoint();
		// The marker glides from its current position over two seconds, while the sensor has
		// already moved.
		StartCoroutine(TweenVisibleToWaypoint(2));
	}
	
	
	// Use this for initialization
	void Start () {
		status = MissionStatus.READY;
		MissionTimer = 0;
		progress = 0;
		
		goSensor = new GameObject("goSensor");
		
		goSensor.transform.parent = transform;

		var c = goSensor.AddComponent<SphereCollider>();
		// As a trigger, the sphere fires an event when passed through instead of blocking.
		c.radius = 5;
		c.isTrigger = true;
		
		
		var j = goSensor.AddComponent<TriggerToAction>();
		j.action = TrippedAWaypoint;
		
		PutSensorAtWaypoint();
		
		goVisibleMarker = Instantiate(Resources.Load<GameObject>("Prefabs/waypoint1")) as GameObject;
		goVisibleMarker.transform.position = goSensor.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Waypoint positions are not changed individually,
		// only the course timer runs here.
		if(status == MissionStatus.RUNNING) {
			MissionTimer += Time.deltaTime;
		}
	}
	
	private string GetFormattedMissionTime() {
		// For example, 125.3 seconds gives 2 minutes and 5.3 seconds, shown as 2:05.30.
		var mins = (int)(MissionTimer/60);
		var sec = MissionTimer-mins*60;
		return string.Format ("{0}:{1:00.00}", mins, sec);
	}
	
	void OnGUI() {
		var r = new Rect(METRICS.GaugeInset + METRICS.GaugeSizeSmall + METRICS.GaugeSeparation, METRICS.GaugeInset, Screen.width*0.25f, METRICS.GaugeSizeSmall);
		
		var tsize = 10;
		
		switch(status) {
		case MissionStatus.READY:
		case MissionStatus.RUNNING:
			GUI.Label ( r
			          ,string.Format("Waypoint {0} / {1}\nTime: {2}", progress+1, Waypoints.Count, GetFormattedMissionTime())
				      ,OurStyles.LABELCJ(tsize)
				      );
			break;
		case MissionStatus.FINISHED:
			r.height *= 1.7f;

			if(GUI.Button(r
			            ,string.Format("Course Complete!\nTime: {0}\nTap to retry!", GetFormattedMissionTime())
			            ,OurStyles.BUTTONBASE(tsize)
			            )
			   ) { Start (); }
			break;
		}
		
	}
}
