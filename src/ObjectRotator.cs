/*
 * Spins its object about its local x axis at 450 degrees per second.
 */
using UnityEngine;

public class ObjectRotator : MonoBehaviour
{
	private Transform thisTransform;

	private void Awake()
	{
		thisTransform = transform;
	}

	private void Update()
	{
		thisTransform.Rotate(450f * Time.deltaTime, 0, 0);
	}
}
