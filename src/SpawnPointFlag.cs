/*
 * Whether a spawn point is in the air or on the ground.
 */
public enum SpawnPointFlag
{
    SPAWN_AIR,
    SPAWN_GROUND,
}
