/*
 * Deactivates its object Wait seconds after every enable, returning pooled copies for reuse.
 */
using UnityEngine;

public class ObjectDestroy : MonoBehaviour
{
	public float Wait;
	private GameObject thisObject;
	private string destroy = "Destroy";

	private void OnEnable()
	{
		Invoke(destroy, Wait);

		thisObject = gameObject;
	}

	private void Destroy()
	{
		thisObject.SetActive(false);
	}
}
