/*
 * Throws one popcorn piece with physics when AddRandomForce is called, and makes it kinematic
 * again on disable so it stays put until the next throw.
 */
using UnityEngine;

public class RandomForce : MonoBehaviour
{
    private Rigidbody rb;
    private Transform thisTransform;
    public Transform parentObj;
    private Vector3 forceVector;
    private float yForce;
    private float xForce;

    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
        thisTransform = transform;
    }

    public void AddRandomForce()
    {
        rb.isKinematic = false;
        rb.useGravity = true;

        xForce = Random.Range(1000f, 3000f);
        yForce = Random.Range(2500f, 4500f);

        // A piece whose parent sits right of centre is thrown left, and any other is thrown right.
        // Example: x 2000 and y 3000 on the right give (-7000, 10500, 0).
        if(parentObj.localPosition.x > 0)
        {
            forceVector = new Vector3(-xForce, yForce, 0) * 3.5f;
        }
        else
        {
            forceVector = new Vector3(xForce, yForce, 0) * 3.5f;
        }

        rb.AddForce(forceVector, ForceMode.Force);
        rb.AddTorque(thisTransform.right * 1000f);
    }

    private void Destroy()
    {
        gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        rb.useGravity = false;
        rb.isKinematic = true;
    }
}
