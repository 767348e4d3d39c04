/*
 * Build configuration kept on the singleton container; Monitor turns advertising off.
 */
using UnityEngine;

public class configure : MonoBehaviour
{
    public bool Monitor;
}
