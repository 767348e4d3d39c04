/*
 * Creates an empty root object, instantiates the first jumpjet level prefab as its child and keeps
 * a reference to that level.
 */
using UnityEngine;

public class Game2LevelController : MonoBehaviour
{
    GameObject visible;

    public static Game2LevelController Create()
    {
        Game2LevelController g2lc = (new GameObject("Game2LevelController.Create();")).AddComponent<Game2LevelController>();

        g2lc.visible = Instantiate(Resources.Load<GameObject>("Prefabs/JumpjetLevels/level001")) as GameObject;
        g2lc.visible.transform.parent = g2lc.transform;

        return g2lc;
    }
}
