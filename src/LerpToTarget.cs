using UnityEngine;

public class LerpToTarget : MonoBehaviour
{
    public Transform target;
    public float speed;

    Transform thisTransform;
    bool isMoving;

    void Awake()
    {
        thisTransform = transform;
    }

    /// <summary>
    /// Pooled pieces stay still after each enable until StartMoving is called.
    /// </summary>
    void OnEnable()
    {
        isMoving = false;
    }

    public void StartMoving()
    {
        isMoving = true;
    }

    void Update()
    {
        if (isMoving)
        {
            thisTransform.localPosition = Vector3.Lerp(thisTransform.localPosition, target.localPosition, speed * Time.deltaTime);
        }
    }
}
