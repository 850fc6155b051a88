/*
 * String-keyed publish/subscribe hub: listeners register under an event name, and TriggerEvent
 * invokes every listener registered under that name with one object argument. The single scene
 * instance is found lazily, and its dictionary is created the first time instance is read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class EventManager : MonoBehaviour {

    [System.Serializable]
    public class GameEvent: UnityEvent <object> {}

    Dictionary <string , GameEvent> eventDictionary;

    static EventManager eventManager;

    /// <summary>
    /// The first read searches the scene for an EventManager and runs Init on it. If none exists,
    /// it logs an error and returns null.
    /// </summary>
    public static EventManager instance
    {
        get
        {
            if ( !eventManager )
            {
                eventManager = FindObjectOfType ( typeof ( EventManager ) ) as EventManager;

                if ( !eventManager )
                {
                    Debug.LogError ( "There needs to be one active EventManger script on a GameObject in your scene." );
                }

                else
                {
                    eventManager.Init (); 
                }
            }

            return eventManager;
        }
    }

    void Init ()
    {
        if ( eventDictionary == null )
        {
            eventDictionary = new Dictionary <string , GameEvent> ();
        }
    }

    public static void StartListening ( string eventName , UnityAction<object> listener )
    {
        GameEvent thisEvent = null;

        if ( instance == null ) return;
        
        // The first listener for a name creates its GameEvent; later listeners are added to the
        // same event.
        if ( instance.eventDictionary.TryGetValue ( eventName , out thisEvent ) )
        {          
            thisEvent.AddListener ( listener );
        }
        else
        {
            thisEvent = new GameEvent ();
            thisEvent.AddListener ( listener );
            instance.eventDictionary.Add ( eventName , thisEvent );
        }
    } 

    public static void StopListening ( string eventName , UnityAction<object> listener )
    {
        // Checks the cached field rather than instance, so it returns without searching the scene
        // when no manager has been found yet.
        if ( eventManager == null ) return;

        GameEvent thisEvent = null;

        if ( instance.eventDictionary.TryGetValue ( eventName , out thisEvent ) )
        {
            thisEvent.RemoveListener ( listener );
        }
    }

    public static void TriggerEvent ( string eventName , object args )
    {
        GameEvent thisEvent = null;

        // Names with no registered listener are ignored; each listener receives args unchanged.
        if ( instance.eventDictionary.TryGetValue ( eventName , out thisEvent ) )
        {
            thisEvent.Invoke ( args );
        }
    } 
}
