/*
 * Triggers an EventManager event, with this component as the argument, when a click is released
 * over its collider or SendEvent is called.
 */
using UnityEngine;

public class TriggerEventOnClick : MonoBehaviour {

	public string eventName = "click";

	void OnMouseUpAsButton ()
	{
		EventManager.TriggerEvent ( eventName , this );
	}

	public void SendEvent ( string name )
	{
		EventManager.TriggerEvent ( name , this );
	}
}
