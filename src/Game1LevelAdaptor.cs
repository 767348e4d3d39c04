/*
 * Holds the player spawn transforms that are set on a level in the editor.
 */
using UnityEngine;
using System.Collections.Generic;

public class Game1LevelAdaptor : MonoBehaviour
{
    public List<Transform> PlayerSpawns;
}
