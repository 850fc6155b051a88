/*
 * Scrolls a looping floor built from segments chained head to tail. Awake parents each segment to
 * child 0 of the segment before it, so moving only the head segment (curParent) moves the whole
 * chain. When the head passes offscreenPos, ShuffleSegements detaches it and re-attaches it behind
 * the last segment, making the next segment the new moving root. The other methods show or hide
 * all segments and switch floorRenderers between the rainbow and original materials.
 */
using System.Collections.Generic;
using UnityEngine;

public class FloorManager : MonoBehaviour
{
    public Transform[] segments;
    public Renderer[] floorRenderers;
    public float offscreenPos;
    public Transform curParent;
    public Material rainbowMaterial;
    public Material originalMaterial;
    public bool rainbowMode;
    LinkedList<Transform> floorSegments = new LinkedList<Transform>();
    private void Awake()
    {
        for(int i = 0; i < segments.Length; i ++)
        {            
            floorSegments.AddLast(segments[i]);
            if (i > 0)
            {                
                segments[i].parent = segments[i - 1].GetChild(0).transform;//This unites segments of the floor so that they are connected
                segments[i].localPosition = Vector3.zero;//Sets child segments to be at the same position as their parents              
            }
        }
        curParent = floorSegments.First.Value;
    }    

    public void EnableFloor()
    {
        foreach(Transform floorSegment in segments)
        {
            floorSegment.gameObject.SetActive(true);
        }
    }

    public void DisableFloor()
    {
        foreach (Transform floorSegment in segments)
        {
            floorSegment.gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        curParent.Translate(Vector3.forward * ObjectSpeed.objSpeed * Time.deltaTime);
        if (curParent.position.z <= offscreenPos)
        {
            ShuffleSegements();
        }
    }

    public void SwapMaterials()
    {
        if(RainbowMode.rainbowActive)
        {
            for(int i = 0; i < floorRenderers.Length; i ++)
            {
                floorRenderers[i].material = rainbowMaterial;
            }
        }
        else
        {
            for (int i = 0; i < floorRenderers.Length; i++)
            {
                floorRenderers[i].material = originalMaterial;
            }
        }
    }

    /// <summary>
    /// Rotates the list, so A,B,C becomes B,C,A: B is unparented as the new root, and A is placed
    /// at zero local offset under C's child 0. Setting a parent to null keeps B's world position,
    /// so the floor does not jump. This relies on the list holding at least two segments.
    /// </summary>
    void ShuffleSegements()
    {
        floorSegments.RemoveFirst();
        floorSegments.AddLast(curParent);

        curParent = floorSegments.First.Value;
        floorSegments.First.Value.parent = null;
        floorSegments.Last.Value.parent = floorSegments.Last.Previous.Value.GetChild(0);
        floorSegments.Last.Value.localPosition = Vector3.zero;        
    }

    public void ResetMaterials()
    {
        for(int i = 0; i < floorRenderers.Length; i ++)
        {
            floorRenderers[i].material = originalMaterial;
        }
    }
}
