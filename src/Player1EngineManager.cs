/*
 * Decides each physics step whether the engine fires and at what throttle: either straight from
 * the thrust pad, or from an altitude-hold helper that pushes vertical speed back toward zero. The
 * controller calls GetThrottleSetting every fixed step, Update refreshes the helper's neutral
 * power and reads taps on the two annunciators that OnGUI lays out, and the engaged state is tied
 * to the saved automatic mode in SETTINGS.
 */
using UnityEngine;

public class Player1EngineManager : MonoBehaviour
{
	bool AltitudeHoldEngaged;
	Color AnnunciatorColor;

	public VAButton vabEngine; //set from player1controller

	/// <summary>
	/// Pairs of (vertical-speed threshold, neutral power), tried in order with the first match
	/// winning, so thresholds run from most extreme inward. Example: falling at 2.5 m/s skips -3,
	/// matches -2 and gives +0.5.
	/// </summary>
	public float[] VerticalScheduleLow = { -3, +1, -2, +0.5f, -1, +0.2f };
	public float[] VerticalScheduleHigh = { +3, -0.8f, +2, -0.5f, +1, -0.3f };

	float CurrentNeutralPower = 0;
	float ChangeNeutralPowerTimer = 0;
	float InitialBlastoffTimer = 0;
	float InitialBlastoffYGoal = 0;

	void Start ()
	{
		AltitudeHoldEngaged = SETTINGS.AltitudeHoldAutomaticMode;
	}

	public void DisableAltitudeHold ()
	{
		FingerDownTime = 0;
		AltitudeHoldEngaged = false;
	}

	bool prevVabActive;
	float FingerDownTime = 0;
	public bool GetThrottleSetting (out float power)
	{
		// DisableAltitudeHold zeroes this but leaves prevVabActive alone, so a finger kept down
		// re-engages the hold after 0.5 s rather than at once.
		FingerDownTime += Time.deltaTime;
		if (!vabEngine.fingerDown) {
			FingerDownTime = 0;
		}

		if (!this.enabled) {
			// While disabled, Update never overwrites this, and -1 becomes zero thrust in the
			// controller.
			CurrentNeutralPower = -1;
		}

		power = vabEngine.outputRaw.y;

		if (!AltitudeHoldEngaged) {
			if (FingerDownTime >= 0.5f
				|| (vabEngine.fingerDown && !prevVabActive)
				)
			{
				AltitudeHoldEngaged = SETTINGS.AltitudeHoldAutomaticMode;
				if (AltitudeHoldEngaged) {
					InitialBlastoffTimer = 2;
					InitialBlastoffYGoal = transform.position.y + 1; //attempt to get at least this high by self before trying control
				}
			}
		}
		prevVabActive = vabEngine.fingerDown;

		if (vabEngine.fingerDown) {
			return true;
		}
		if (AltitudeHoldEngaged) {
			power = CurrentNeutralPower;
			return true;
		}
		return false;
	}

	void UpdateNeutralThrust ()
	{
		// For up to 2 s after engaging, climb at a fixed 0.2 until 1 m above the starting height.
		if (InitialBlastoffTimer > 0) {
			InitialBlastoffTimer -= Time.deltaTime;
			if (transform.position.y > InitialBlastoffYGoal) {
				InitialBlastoffTimer = 0;
				CurrentNeutralPower = 0;
				return;
			}
			CurrentNeutralPower = 0.2f;
			return;
		}

		if (ChangeNeutralPowerTimer > 0) {
			ChangeNeutralPowerTimer -= Time.deltaTime;
		}
		else {
			ChangeNeutralPowerTimer = Random.Range (0.4f, 0.8f);

			AnnunciatorColor = Color.green;

			CurrentNeutralPower = 0;
			for (int i=0; i<VerticalScheduleLow.Length; i+=2) {
				if (rigidbody.velocity.y < VerticalScheduleLow[i]) {
					CurrentNeutralPower = VerticalScheduleLow[i+1];
					AnnunciatorColor = Color.yellow;
					break;
				}
			}
			// Runs after the low table, so a climbing match overrides it; only falling turns the
			// annunciator yellow.
			for (int i=0; i<VerticalScheduleHigh.Length; i+=2) {
				if (rigidbody.velocity.y > VerticalScheduleHigh[i]) {
					CurrentNeutralPower = VerticalScheduleHigh[i+1];
					break;
				}
			}


			// With no match, a small random trim is used, negated while climbing so it opposes the
			// motion.
			if (CurrentNeutralPower == 0) { //no reaction stipulated
				CurrentNeutralPower = Random.Range (-0.02f, 0.09f);
				if (rigidbody.velocity.y > 0) { //wrong way!
					CurrentNeutralPower = -CurrentNeutralPower;
				}
			}
		}
	}

	Rect r_auto;
	Rect r_engaged;
	void UpdateButtons ()
	{
		MicroTouch[] mts = MicroTouch.GatherMicroTouches();
		foreach (MicroTouch mt in mts) {
			// Touch y is flipped into GUI coordinates; the rectangles stay empty until the first
			// OnGUI.
			Vector2 v = new Vector2(mt.position.x, Screen.height - mt.position.y);
			if (mt.phase == TouchPhase.Began) {
				if (r_engaged.Contains (v)) {
					AltitudeHoldEngaged = !AltitudeHoldEngaged;
					if (!AltitudeHoldEngaged) { //was on and turning off
						SETTINGS.AltitudeHoldAutomaticMode = false;
					}
				}
				if (r_auto.Contains (v)) {
					SETTINGS.AltitudeHoldAutomaticMode = !SETTINGS.AltitudeHoldAutomaticMode;
					if (SETTINGS.AltitudeHoldAutomaticMode) { //just got turned on
						if (rigidbody.velocity.magnitude > 0.1f) {
							AltitudeHoldEngaged = true;
						}
					}
				}
			}
		}
	}

	void Update ()
	{
		UpdateNeutralThrust ();
		UpdateButtons ();
	}

	void OnGUI ()
	{
		// On a 1000-px-wide screen this gives a 95×71 button at x 400, and the second one at x
		// 505.
		Rect r = new Rect (Screen.width * 0.40f, 0, Screen.width * 0.095f, 0);
		r.height = r.width * 0.75f;
		r.y = Screen.height * 0.99f - r.height;
		r_auto = r;
		GUI.color = Color.grey;
		if (SETTINGS.AltitudeHoldAutomaticMode) {
			GUI.color = Color.cyan;
		}
		GUI.Label (r, "AUTO\nHOLD", OurStyles.BUTTONBASE (12));

		r.x += Screen.width * 0.105f;
		r_engaged = r;
		GUI.color = Color.grey;
		if (AltitudeHoldEngaged) {
			GUI.color = AnnunciatorColor;
		}
		GUI.Label (r, "ALT.\nHOLD", OurStyles.BUTTONBASE (12));
	}
}
