/*
 * Popcorn box that resets its pieces and shadow on each enable and then watches its own tilt. Once
 * its local x rotation reads 335 degrees or more, it counts as fallen, and in that same frame it
 * starts the LerpToTarget pieces moving and throws the RandomForce pieces with physics. hasFallen
 * limits this to once per enable.
 */
using UnityEngine;
using UnityEngine.Events;

public class PopcornBox : MonoBehaviour
{
    private Transform thisTransform;

    [Header("Shadows")]
    public GameObject[] shadows;
    public Transform[] shadowPositions;

    [Header("Movement")]
    public bool hasFallen;
    public LerpToTarget[] movingPopcorn;
    public RandomForce[] physicsPopcorn;

    [Header("Popcorn Pieces")]
    private float targetRot = 335f;
    public Transform[] popcornPieces;
    public Transform[] startPoints;
    public ShadowPosition fallenShadowPosition;
    public UnityEvent resetEvent;

    private void Awake()
    {
        thisTransform = transform;
    }

    private void OnEnable()
    {
        resetEvent.Invoke();

        for (int i = 0; i < physicsPopcorn.Length; i++)
        {
            physicsPopcorn[i].gameObject.SetActive(true);
        }

        ResetPositions();
        SwapShadow(0);

        hasFallen = false;
    }   

    private void ResetPositions()
    {
        // popcornPieces and startPoints are paired by index, so startPoints needs at least as many
        // entries.
        for(int i = 0; i < popcornPieces.Length; i++)
        {
            popcornPieces[i].localPosition = startPoints[i].localPosition;
        }
    }

    private void StartMovement()
    {
        for(int i = 0; i < movingPopcorn.Length; i++)
        {
            movingPopcorn[i].StartMoving();
        }
    }
    
    private void RandomForces()
    {
        for(int i = 0; i < physicsPopcorn.Length; i++)
        {
            physicsPopcorn[i].AddRandomForce();
        }
    }

    /// <summary>
    /// 0 shows the upright shadow, and 1 shows the fallen one and has fallenShadowPosition
    /// reposition it; any other value changes nothing.
    /// </summary>
    public void SwapShadow(int i)
    {
        switch(i)
        {
            case 0:
                shadows[1].SetActive(false);
                shadows[0].SetActive(true);
            break;
            case 1:
                shadows[0].SetActive(false);
                shadows[1].SetActive(true);
                fallenShadowPosition.CheckPosition();
            break;
        }
    }  

    private void Update()
    {
        if(hasFallen == false)
        {
            // eulerAngles reports 0 to 360, so this threshold is a tilt of 25 degrees past 0 in
            // the negative direction; an untilted box reads 0 and does not trigger it.
            if(thisTransform.localRotation.eulerAngles.x >= targetRot)
            {
                StartMovement();
                RandomForces();
                hasFallen = true;
            }
        }
    }
}
