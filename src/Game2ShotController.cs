/*
 * Spawns a bouncy projectile: a physics sphere on the shots layer, a visible sphere child and a
 * TTL with ageLimit 1. Continuous collision detection keeps fast shots from passing through thin
 * colliders.
 */
using UnityEngine;

public class Game2ShotController : MonoBehaviour
{
    public static Game2ShotController Create(Vector3 pos, Vector3 velocity)
    {
        Game2ShotController g2sc = (new GameObject("Game2ShotController.Create();")).AddComponent<Game2ShotController>();
        g2sc.transform.position = pos;
        g2sc.gameObject.layer = LayerMask.NameToLayer("shots");

        Rigidbody r = g2sc.gameObject.AddComponent<Rigidbody>();
        r.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
        r.velocity = velocity;

        SphereCollider s = g2sc.gameObject.AddComponent<SphereCollider>();
        s.material = Resources.Load<PhysicMaterial>("PhysicMaterials/BouncyShot");
        s.radius = 0.5f;

        GameObject go = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        go.transform.parent = g2sc.transform;
        go.transform.localPosition = Vector3.zero;
        // The visual sphere's own collider is removed, so only the root's bouncy collider takes
        // part in physics.
        Destroy(go.collider);

        TTL ttl = g2sc.gameObject.AddComponent<TTL>();
        ttl.ageLimit = 1;

        return g2sc;
    }
}
