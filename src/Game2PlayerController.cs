/*
 * The mode 2 player. Attach builds a physics body with colliders, parents the main camera to a
 * gimbal on it and adds touch input. Update then reads keyboard and touch, moves and turns the
 * player, aims the camera and fires shots.
 */
using UnityEngine;

public class Game2PlayerController : MonoBehaviour
{
    const float jumpPower = 400;

    float facing;

    Game2TouchInput g2ti;
    Transform cameraGimbal;

    public static Game2PlayerController Attach()
    {
        Game2PlayerController g2pc = (new GameObject("Game2PlayerController.Attach();")).AddComponent<Game2PlayerController>();
        g2pc.gameObject.AddComponent<Rigidbody>();
        g2pc.rigidbody.drag = 0.3f;
        g2pc.rigidbody.angularDrag = 0.3f;
        // Physics may change only yaw; the heading itself is kept in facing and applied to the
        // camera gimbal, not to the body.
        g2pc.rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;

        GameObject Floor = new GameObject("FloorSensor");
        Floor.transform.parent = g2pc.transform;
        Floor.transform.localPosition = Vector3.zero;
        Floor.transform.localRotation = Quaternion.identity;

        CapsuleCollider floorCapsule = Floor.AddComponent<CapsuleCollider>();
        floorCapsule.material = Resources.Load<PhysicMaterial>("PhysicMaterials/Slippery");
        floorCapsule.height = 1.5f;
        floorCapsule.radius = 0.5f;

        var sc = g2pc.gameObject.AddComponent<SphereCollider>();
        sc.material = Resources.Load<PhysicMaterial>("PhysicMaterials/Slippery");
        sc.radius = 1.5f;

        g2pc.cameraGimbal = new GameObject("CameraGimbal").transform;
        g2pc.cameraGimbal.transform.parent = g2pc.transform;
        g2pc.cameraGimbal.transform.localPosition = Vector3.zero;
        g2pc.cameraGimbal.transform.localRotation = Quaternion.identity;

        // The main camera becomes a child of the gimbal at the player's center, so the view
        // follows both position and facing.
        Camera c = Camera.main;
        c.transform.parent = g2pc.cameraGimbal;
        c.transform.localPosition = Vector3.zero;
        c.transform.localRotation = Quaternion.identity;

        g2pc.UpdateFacing();

        g2pc.g2ti = g2pc.gameObject.AddComponent<Game2TouchInput>();

        MyUtils.SetLayerRecursively(g2pc.gameObject, LayerMask.NameToLayer("player"));

        return g2pc;
    }

    void UpdateFacing()
    {
        // The camera tilts further down the higher the player is; for example, y=2 gives 5
        // degrees.
        float pitch = this.transform.position.y * 2.5f;
        cameraGimbal.localRotation = Quaternion.Euler(pitch, facing, 0);
    }

    public void Respawn(Vector3 pos, float newFacing)
    {
        facing = newFacing;
        transform.position = pos;
        UpdateFacing();
    }

    void Update()
    {
        // get axes
        float x = Input.GetAxis("Horizontal");
        float z = Input.GetAxis("Vertical");
        
        // get triggers
        bool jump = Input.GetKeyDown(KeyCode.Space);
        bool shoot = Input.GetKeyDown(KeyCode.Tab);

        // allow a touch input scheme (which is optional)
        g2ti.UpdateAdditively(ref x, ref z, ref jump, ref shoot);

        float speed = (z < 0) ? 5 : 12; // movement is slower on reverse..
        float spin = 150;               // spin rate maybe should be denoted through touch input..

        // A 0.05 dead zone ignores small axis drift, and movement sets the position directly
        // rather than through forces.
        if (Mathf.Abs(z) > 0.05f)
        {
            transform.position += Quaternion.Euler(0,facing,0)*Vector3.forward*z*speed*Time.deltaTime;
        }
        if (Mathf.Abs(x) > 0.05f)
        {
            // Turning runs at 150 degrees per second at full deflection.
            facing += spin*x*Time.deltaTime;
        }

        UpdateFacing();

        if (jump)
        {
            // The jump force is applied once, on the key-down frame.
            rigidbody.AddForce(Vector3.up*jumpPower);
        }


        if (shoot)
        {
            // Shots fly at 20 units per second along the camera's aim, pitch included.
            Game2ShotController.Create(transform.position, cameraGimbal.rotation*Vector3.forward*20);
        }
    }
}
