using UnityEngine;

/* The player's ship for Game3.
 */

public class Game3PlayerController : MonoBehaviour {
    const float OneFingerPower   =  1.2f;
    const float TwoFingerPower   =  0.4f;
    const float ForeAftTiltAmount= 45f;		// When given full foreaft input, how far will we orient the ship?
    const float MaxRotationRate  = 45f;		// How fast does the ship rotate to the left and right? (deg/sec)
    const float LateralDeadZone  =  0.03f;	// 3% of screen center to either side on which no rotation takes place.
    const float LateralEffectiveness = 0.3f;// 0 to 1 with 1 being wildly responsive.
    const float RollAngle        = 25f;

    Texture2D    t2d_makeslidestrip_modified;

    private Rect r_touch;
   	private float facing;		// Ship rotates counterclockwise about the up axis.
    private Rigidbody rb;
    private AudioSource as_Thruster;
    private float rotation;		// This one is put into the real facing at -1 to 1.
    private int power;			// -1, 0, 1 or 2 finger power input.
    private float foreaft;		// -1 to 1, tips ship fore (up) or aft (down).
    private float roll;			// Roll into turns.


    public static Game3PlayerController Create(Vector3 pos, float facing) {
        Game3PlayerController result = new GameObject("Game3PlayerController.Create();").AddComponent<Game3PlayerController>();
        result.rb = result.gameObject.AddComponent<Rigidbody>();
        result.rb.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
        CapsuleCollider ccr = result.gameObject.AddComponent<CapsuleCollider>();
        ccr.radius = 0.5f;
        ccr.height = 4f;
        result.transform.position = pos;
        result.facing = facing;
        result.transform.rotation = Quaternion.Euler(0f, facing, 0f);

        Camera cam = Camera.main;
        cam.transform.parent   = result.transform;
        cam.transform.localPosition = Vector3.up * 1.6f;	// Sets up the z axis as forward.
        cam.transform.localRotation = Quaternion.identity;

        result.t2d_makeslidestrip_modified = Resources.Load<Texture2D>("Textures/uibuttons/makeslidestrip_modified");

        CamControllerOverhead.CreateAndAttach(result.transform, 4f);

        GameObject goRc = GameObject.Find("as_Thruster");
        if(goRc != null) {
            result.as_Thruster = goRc.GetComponent<AudioSource>();
            if(result.as_Thruster != null) {
                result.as_Thruster.Play();
                result.as_Thruster.volume = 0f;
                result.as_Thruster.loop   = true;
            }
        }

        return result;
    }
    void ProcessTouch(Vector2 pos) {
        pos.y = Screen.height - pos.y;

        if(pos.y > Screen.height * 0.1f) {
            float swivel = 0;

            // Set lateral ship swivelling rate.
            if(Mathf.Abs(Screen.width / 2 - pos.x) > Screen.width * LateralDeadZone) {
                float fromCenter = pos.x - Screen.width / 2;
                swivel = fromCenter / (Screen.width * 0.5f);
                if(swivel < 0f) { swivel += LateralDeadZone; }
                if(swivel > 0f) { swivel -= LateralDeadZone; }

                swivel *= LateralEffectiveness;
                rotation += swivel;
                if(swivel < 0f) { roll = 1f; }	// Roll with turn acceleration.
                if(swivel > 0f) { roll = -1f; }
            }

            // Set forward/backward power.
            power++;

            // Set fore/aft tilt.
            if(r_touch.height > 0f) {
                foreaft += (r_touch.center.y - pos.y) / (r_touch.height * 0.5f);
                if(foreaft < -1f) { foreaft = -1f; }
                if(foreaft >  1f) { foreaft = 1f; }
            }
        }
    }
    void FixedUpdate() {
        rotation *= 0.9f;
        power = 0;
        foreaft = 0f;
        roll = 0f;

        if(Application.isMobilePlatform) {
            foreach(Touch tch in Input.touches) {
                ProcessTouch(tch.position);
            }
        } else if(Input.GetMouseButton(0)) {
            ProcessTouch(Input.mousePosition);
        }

        // Lateral.
        if(rotation < -1f) { rotation = -1f; }
        if(rotation >  1f) { rotation =  1f; }
        facing += rotation * MaxRotationRate * Time.deltaTime;

        // Rotation transform.
        transform.rotation = Quaternion.Euler(0f, facing, 0f);

        // Thrusting.
        float pwr = 0f;
        if(power > 0) { pwr = OneFingerPower; }
        if(power > 1) { pwr += TwoFingerPower; }

        // Engine sound.
        if(as_Thruster != null) {
            float pctInc = pwr / (OneFingerPower + TwoFingerPower);
            as_Thruster.volume = Mathf.Lerp(as_Thruster.volume, pctInc, 0.25f);
        }

        rb.AddForce(
            Quaternion.Euler(0f, facing, 0f) *
            Quaternion.Euler(0f, 0f, roll * RollAngle) *
            Quaternion.Euler(  foreaft * ForeAftTiltAmount, 0f, 0f) *
             Vector3.up * -Physics.gravity.y * pwr
        );
    }
    void OnGUI() {
        GUI.color = new Color(1f, 1f, 1f, 0.3f);
        float width = Screen.width;
        float height = t2d_makeslidestrip_modified.height * width / t2d_makeslidestrip_modified.width;

        r_touch = new Rect(0f, Screen.height - height, width, height);
        GUI.DrawTexture(r_touch, t2d_makeslidestrip_modified);
    }
}
