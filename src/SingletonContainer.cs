/*
 * The container field is static, so this class and every subclass share one GameObject.
 */
using UnityEngine;

public class SingletonContainer : MonoBehaviour
{
	protected static GameObject container;
}
