/*
 * Builds and flies the player craft. Create assembles a capsule rigidbody, the chosen visible
 * model, engine particles, a glow light, a following camera and the cockpit gauges; Start then
 * adds the two touch pads, the engine sounds and the Player1EngineManager. Each fixed step, the
 * left pad tilts the visible model and spins the body, the engine manager's throttle ramps
 * ThrusterOutput, and that force is applied along the tilted model's up axis. Fuel, sound and
 * gauges all follow ThrusterOutput as a fraction of ThrusterMax, and touching lava hands the craft
 * over to Player1SinkIntoLava.
 */
using UnityEngine;

public class PlayerType1Controller : MonoBehaviour {

	/// <summary>
	/// Thrust moves at 20 per second toward ThrusterMax times the setting, so a full swing takes
	/// one second.
	/// </summary>
	const float ThrusterAcceleration = 20;
	const float ThrusterDeceleration = 20;
	const float ThrusterMax = 20;

	const float MaxPitchAngle = 45;
	const float MaxRollAngle = 12;

	public AudioSource as_EngineRumble;
	public AudioSource as_EngineHiss;
	public AudioSource as_EngineWhine;

	float ThrusterOutput = 0;
	float fuelQuantity = 0;

	#region private variables
	Transform trVisible;
	ParticleSystem ps;
	Light glowLight;
	HUD_VSI hud_vsi;
	HUD_POWER hud_power;
	HUD_FUEL hud_fuel;
	Player1EngineManager p1em;
	#endregion

	private SmoothFollowFixed sff;

	#region Touch buttons
	/// <summary>
	/// Indexed by SETTINGS.playerShipType; each builder gets the body-texture setting as subtype,
	/// which the shown builders ignore.
	/// </summary>
	public static System.Func<int, GameObject>[] CreateGeometryFuncs = new System.Func<int, GameObject>[] {
		CreateGeometry_Capsule,
		CreateGeometry_vehicle1,
		CreateGeometry_vehicle2,
		CreateGeometry_oldrocket1,
		CreateGeometry_SimplePeople_FireFighter_White,
	};

	public VAButton vableft;
	public VAButton vabright;

	static public GameObject CreateGeometry_Capsule (int subtype)
	{
		GameObject g = GameObject.CreatePrimitive (PrimitiveType.Capsule); //contains collider
		return g;
	}

	static public GameObject CreateGeometry_vehicle1 (int subtype)
	{
		GameObject g = GameObject.Instantiate (Resources.Load<GameObject> ("Models/vehicle1/vehicle1")) as GameObject;
		g.transform.localRotation = Quaternion.identity;
		return g;
	}

	static public GameObject CreateGeometry_vehicle2 (int subtype)
	{
		GameObject g = GameObject.Instantiate (Resources.Load<GameObject> ("Models/vehicle2/vehicle2")) as GameObject;
		g.transform.localRotation = Quaternion.identity;
		return g;
	}

	static public GameObject CreateGeometry_oldrocket1 (int subtype)
	{
		GameObject g = GameObject.Instantiate (Resources.Load<GameObject> ("Prefabs/oldrocket1b")) as GameObject;
		g.transform.localPosition = Vector3.up * 0.45f;
		g.transform.localScale = Vector3.one * 0.65f;
		g.transform.localRotation = Quaternion.identity;
		return g;
	}

	static public GameObject CreateGeometry_SimplePeople_FireFighter_White (int subtype)
	{
		// The model hangs 1 m below an unrotated pivot, and the pivot is what the caller parents
		// as the visible geometry.
		GameObject pivot = new GameObject ("Pivot");
		pivot.transform.localPosition = Vector3.zero;
		pivot.transform.localRotation = Quaternion.identity;
		GameObject g = GameObject.Instantiate (Resources.Load<GameObject> ("Prefabs/SimplePeople_FireFighter_White_prefab")) as GameObject;
		g.transform.parent = pivot.transform;
		g.transform.localPosition = Vector3.up * -1f;
		g.transform.localScale = Vector3.one * 0.65f;
		return pivot;
	}

	#endregion

	#region creation
	static public PlayerType1Controller Create ()
	{
		GameObject ga = GameObject.CreatePrimitive (PrimitiveType.Capsule);
		PlayerType1Controller pt1c = ga.AddComponent<PlayerType1Controller> ();
		Destroy (pt1c.renderer);
		pt1c.gameObject.AddComponent<Rigidbody> ();
		// Only yaw is left to physics; pitch and roll exist only on trVisible.
		pt1c.rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		pt1c.rigidbody.angularDrag = 10;
		pt1c.rigidbody.drag = 0.2f;

		GameObject glookat = new GameObject ("LookAtPoint");
		glookat.transform.parent = pt1c.transform;
		// The camera aims 2 m below the body's centre.
		glookat.transform.localPosition = Vector3.down * 2f;

		//need the graphics to be kind of down below
		pt1c.trVisible = CreateGeometryFuncs [SETTINGS.playerShipType].Invoke (SETTINGS.playerShipBodyTexture).transform;
		pt1c.trVisible.parent = pt1c.transform;
		// Only the invisible capsule collides; the visible model just supplies the look.
		Destroy (pt1c.trVisible.collider);
		pt1c.gameObject.layer = 7;

		//attach a node point (visual attach point for the engine)
		GameObject gaep = new GameObject ("EngineAttachPoint");
		gaep.transform.parent = pt1c.trVisible;
		gaep.transform.localPosition = Vector3.down * +1;

		//attach the engine prefab
		GameObject gengine = GameObject.Instantiate (Resources.Load<GameObject> ("Prefabs/engine2local")) as GameObject;
		pt1c.ps = gengine.transform.GetChild (0).particleSystem;
		pt1c.ps.transform.parent = gaep.transform;
		pt1c.ps.transform.localPosition = Vector3.zero;

		pt1c.ps.transform.localPosition = Vector3.up * 0.5f + Vector3.back * 0.25f;

		pt1c.ps.enableEmission = false;

		GameObject temp = new GameObject ("PointLight");
		Light l = temp.AddComponent<Light> ();
		l.type = LightType.Point;
		temp.transform.parent = pt1c.transform;
		temp.transform.localPosition = Vector3.up * 1 + Vector3.back * 0.6f;
		pt1c.glowLight = l;

		MoteSystem m = new GameObject ("MoteSystem").AddComponent<MoteSystem> ();
		m.target = pt1c.transform;

		Camera cam = Camera.main;
		pt1c.sff = cam.gameObject.AddComponent<SmoothFollowFixed> ();
		pt1c.sff.target = glookat.transform;
		pt1c.sff.heightDamping = 20;
		float savedHeight = pt1c.sff.height;
		float savedDistance = pt1c.sff.distance;
		float accumulateOffset = 0;
		// Each reported offset eases the camera 10% of the way, raising it and pulling it in by
		// the same amount.
		CamGroundAvoidance.Attach (cam.gameObject, (o) => {
			accumulateOffset = Mathf.Lerp (accumulateOffset, o, 0.1f);
			pt1c.sff.height = savedHeight + accumulateOffset;
			pt1c.sff.distance = savedDistance - accumulateOffset;
		});

		pt1c.hud_power = pt1c.gameObject.AddComponent<HUD_POWER> ();
		pt1c.hud_power.ij = 0;
		pt1c.hud_vsi = pt1c.gameObject.AddComponent<HUD_VSI> ();
		pt1c.hud_vsi.ij = 10;
		pt1c.hud_fuel = pt1c.gameObject.AddComponent<HUD_FUEL> ();
		pt1c.hud_fuel.ij = 20;
		pt1c.hud_fuel.zero2one = 1; //max
		if (Game1.FuelBurnRate == 0) { //fuel off in settings
			pt1c.hud_fuel.enabled = false;
		}
		pt1c.hud_power.enabled = Game1.enableFlightInstruments;
		pt1c.hud_vsi.enabled = Game1.enableFlightInstruments;
		pt1c.hud_fuel.enabled &= Game1.enableFlightInstruments;

		pt1c.transform.position = Vector3.up * 10;
		// The craft stays at 10 m above the origin when no spawn points are registered.
		SpawnPointTracker.MoveMeToRandomPoint (pt1c.transform);

		return pt1c;
	}
	#endregion

	void Start () {
		name = "PlayerType1Controller";
		float width = Screen.width * 0.5f;
		float height = Screen.height * 0.5f;
		// Landscape pads are 40% wide and 80% tall; otherwise they are half by half.
		if (SETTINGS.useLandscape) {
			width = Screen.width * 0.4f;
			height = Screen.height * 0.8f;
		}
		vableft = gameObject.AddComponent<VAButton> ();
		vableft.r_downable = new Rect (0, Screen.height-height, width, height); //upper left-hand corner
		vableft.label = "pitch/yaw";
		vableft.doClamp = true;
		vabright = gameObject.AddComponent<VAButton> ();
		vabright.r_downable = new Rect (Screen.width-width, Screen.height-height, width, height); //upper right-hand corner
		vabright.label = "thrust/roll";
		vabright.doClamp = true;

		if ((Application.platform == RuntimePlatform.OSXEditor) || (Application.platform == RuntimePlatform.WindowsEditor)) {
			KeyboardJam1 kj = gameObject.AddComponent<KeyboardJam1> ();
			kj.vabToJam = vableft;
			kj.labelText = "W\nA S D";
			kj.keycode_up = KeyCode.W;
			kj.keycode_down = KeyCode.S;
			kj.keycode_left = KeyCode.A;
			kj.keycode_right = KeyCode.D;

			KeyboardJam1 kj2 = gameObject.AddComponent<KeyboardJam1> ();
			kj2.vabToJam = vabright;
			kj2.labelText = "cursor\nkeys";
			kj2.keycode_up = KeyCode.UpArrow;
			kj2.keycode_down = KeyCode.DownArrow;
			kj2.keycode_left = KeyCode.LeftArrow;
			kj2.keycode_right = KeyCode.RightArrow;
		}

		// Loops start silent; FixedUpdate only sets their volume and pitch.
		as_EngineRumble.loop = true;
		as_EngineRumble.volume = 0;
		as_EngineRumble.Play ();
		as_EngineHiss.loop = true;
		as_EngineHiss.volume = 0;
		as_EngineHiss.Play ();
		as_EngineWhine.loop = true;
		as_EngineWhine.volume = 0;
		as_EngineWhine.Play ();

		p1em = gameObject.AddComponent<Player1EngineManager> ();
		p1em.vabEngine = vabright;
		p1em.enabled = Game1.enableAltitudeHold;

		fuelQuantity = Game1.MaxFuelQuantity;
	}

	void FixedUpdate () {
        // Clearing both pads every step keeps GetThrottleSetting returning false, so thrust decays
        // to zero.
        if (fuelQuantity <= 0) { //out of fuel - disable altitude hold and clear touch buttons
			p1em.DisableAltitudeHold ();
			vableft.fingerDown = false;
			vabright.fingerDown = false;
		}

		//tilt
		float pitch = MaxPitchAngle * vableft.output.y;
		float roll = -MaxRollAngle * vabright.output.x;
		trVisible.localRotation = Quaternion.Euler (pitch, 0, roll);

		//spin
		const float timefull = 0.5f;
		const float startspeed = 0.4f;
		// Example: stick x 0.8 gives r = (0.8-0.4)/0.6 = 0.67 and torque 26.7 at rest, but only
		// about 0.86 when already spinning at 1 rad/s, which limits turn rate. Below half stick,
		// any spin faster than 0.3 rad/s is braked by torque proportional to it.
		if (Mathf.Abs (vableft.output.x) >= timefull) {
			float r = (vableft.output.x - startspeed * Mathf.Sign (vableft.output.x)) / (1 - startspeed);
			float a = r * 40 / (1 + Mathf.Abs (rigidbody.angularVelocity.y) * 30);
			rigidbody.AddTorque (Vector3.up * a);
		}
		else {
			if (Mathf.Abs (rigidbody.angularVelocity.y) > 0.3f) {
				float b = rigidbody.angularVelocity.y * 10;
				rigidbody.AddTorque (Vector3.down * b);
			}
		}

		//thrust
		float thrustersetting = 0;
		float p1emthrottle = 0;
		if (p1em.GetThrottleSetting (out p1emthrottle)) {
			thrustersetting = (1 + p1emthrottle) * 0.5f; //convert vab range -1,1 to 0,1
			ps.enableEmission = true;
			// At full throttle the emission rate is 600, and the light reaches range 9, flickering
			// through sines at three frequencies.
			ps.emissionRate = 600 * thrustersetting;
			if (glowLight) {
				glowLight.range = 2 + 7 * thrustersetting;
				glowLight.enabled = true;
				glowLight.color = new Color (0.8f + 0.2f * Mathf.Sin (Time.time * 16), 0.8f + 0.2f * Mathf.Sin (Time.time * 25), 0.5f + 0.3f * Mathf.Sin (Time.time * 3));
			}
		}
		else {
			ps.enableEmission = false;
			if (glowLight) {
				glowLight.enabled = false;
			}
		}
		
		// Example: setting 0.5 from rest targets 10; with a 0.02 s fixed step, output grows 0.4
		// per step and is clamped at 10 after 25 steps. The clamp prevents overshoot in both
		// directions.
		if (thrustersetting > ThrusterOutput / ThrusterMax) {
			ThrusterOutput += ThrusterAcceleration * Time.fixedDeltaTime;
			if (ThrusterOutput >= ThrusterMax * thrustersetting) {
				ThrusterOutput = ThrusterMax * thrustersetting;
			}
		}
		else {
			ThrusterOutput -= ThrusterDeceleration * Time.fixedDeltaTime;
			if (ThrusterOutput <= ThrusterMax * thrustersetting) {
				ThrusterOutput = ThrusterMax * thrustersetting;
			}
		}
		if (Game1.enableFlightInstruments) {
			//burn fuel
			fuelQuantity -= ThrusterOutput / ThrusterMax * Game1.FuelBurnRate * Time.fixedDeltaTime;
		}

		as_EngineRumble.volume = 0.3f * ThrusterOutput / ThrusterMax;
		// Hiss volume is below zero under half thrust and reaches 0.05 at full thrust.
		as_EngineHiss.volume = 0.1f * ThrusterOutput / ThrusterMax - 0.05f;
		as_EngineHiss.pitch = 0.1f + 0.9f * ThrusterOutput / ThrusterMax;
		// Whine pitch moves 10% toward its target each step, which smooths sudden throttle
		// changes.
		engineWhinePitch = Mathf.Lerp (engineWhinePitch, 0.1f + 0.9f * ThrusterOutput / ThrusterMax, 0.1f);
		as_EngineWhine.volume = 0.005f * ThrusterOutput / ThrusterMax;
		as_EngineWhine.pitch = engineWhinePitch;

		// Thrust is along the model's up axis after the body's yaw, so tilting the model turns
		// part of it sideways.
		rigidbody.AddForce (transform.localRotation * trVisible.localRotation * Vector3.up * ThrusterOutput);

		// 25 m/s of vertical speed maps to 1 on the VSI.
		hud_vsi.one2one = rigidbody.velocity.y * 0.04f;
		hud_power.zero2one = ThrusterOutput / ThrusterMax;
		hud_fuel.zero2one = fuelQuantity / Game1.MaxFuelQuantity;
	}

	private float engineWhinePitch;

	void OnCollisionEnter (Collision collision)
	{
		foreach (ContactPoint cp in collision.contacts) {
			// On lava the camera stops following, this controller stops stepping, and the collider
			// is switched off so no further contacts fire while it sinks.
			if (cp.otherCollider.tag == "DeadlyLava") {

				sff.target = null;
				this.enabled = false;
				collider.enabled = false;
				gameObject.AddComponent<Player1SinkIntoLava> ();
				return;
			}
		}

		// Any other bump drops altitude hold while automatic mode is on; the hold returns on the
		// next fresh touch or half-second hold.
		if (SETTINGS.AltitudeHoldAutomaticMode) {
			p1em.DisableAltitudeHold ();
		}
	}
}
