/*
 * Scales the particle emission rate each frame by Intensity, relative to its rate at Start;
 * Intensity 0 stops emission.
 */
using UnityEngine;

public class StaticOverlay : MonoBehaviour
{
	public float Intensity { get; set; }

	public ParticleSystem ps;
	float baseEmissionRate;

	void Start ()
	{
		baseEmissionRate = ps.emissionRate;
	}

	void Update ()
	{
		ps.emissionRate = baseEmissionRate * Intensity;
	}
}
