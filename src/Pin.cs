/*
 * Pin that moves under LinearObjectMovement until HitForce launches it with physics; it then
 * shrinks away, plays a fading flight sound and deactivates itself after 3 seconds. OnEnable
 * restores the moving, collidable, audible state each time the pin is reactivated. OnDisable makes
 * the body kinematic again and stops the effect coroutines.
 */
using System.Collections;
using UnityEngine;

public class Pin : MonoBehaviour
{
    private WaitForEndOfFrame wait = new WaitForEndOfFrame();
    private WaitForSeconds scaleWait = new WaitForSeconds(.75f);
    private WaitForSeconds audioWait = new WaitForSeconds(.1f);
    private string destroy = "DestroyObject";
    private string scalePin = "ScalePin";
    private string flyingVolume = "FlyingPinVolume";
    private Rigidbody rb;
    private LinearObjectMovement objMovement;
    private Transform thisTransform;
    private Collider thisCollider;
    public Transform pinTransform;
    public GameObject shadow;
    private float xForce;
    private Animation pinAnim;
    private float yForce;
    private float zForce;
    private float randomTorque;
    private float posX;
    private float newXForce;
    private Vector3 forceVector;
    private AudioSource source;
    private RandomAudioClip randomFlyingClips;
    private PlayerSettings settings;

    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
        // Raises Unity's angular velocity cap, which is 7 by default, so the launch torque can
        // spin the pin faster.
        rb.maxAngularVelocity = 19;
        objMovement = GetComponent<LinearObjectMovement>();
        thisTransform = transform;
        thisCollider = GetComponent<Collider>();
        pinAnim = pinTransform.gameObject.GetComponent<Animation>();
        source = GetComponent<AudioSource>();
        // Both lookups rely on scene objects with exactly these names; if either is missing, Find
        // returns null and Awake throws.
        randomFlyingClips = GameObject.Find("RandomFlyingClips").GetComponent<RandomAudioClip>();
        settings = GameObject.Find("Settings").GetComponent<PlayerSettings>();
    }

    private void OnEnable()
    {
        // Reset on every enable because HitForce and ScalePin changed the child's scale during the
        // last use.
        pinTransform.localScale = new Vector3(2.15f, 2.15f, 2.15f);

        rb.isKinematic = false;
        thisCollider.enabled = true;
        objMovement.enabled = true;
        shadow.SetActive(true);
        source.volume = .75f;
        if(settings.AudioMuted() == true)
        {
            source.mute = true;
        }
        else if(settings.AudioMuted() == false)
        {
            source.mute = false;
        }
    }

    /// <summary>
    /// Waits 0.1 seconds, plays a random flight clip, then fades the source at 0.65 per second,
    /// which takes about 1.15 seconds from 0.75; the one-shot follows the source volume, so it
    /// fades too.
    /// </summary>
    private IEnumerator FlyingPinVolume()
    {
        yield return audioWait;
        source.PlayOneShot(randomFlyingClips.GetRandomAudioClip());

        while(source.volume > 0f)
        {
            source.volume = Mathf.MoveTowards(source.volume, 0f, .65f * Time.deltaTime);
            yield return wait;
        }
    }

    /// <summary>
    /// Takes the pin off movement and collisions, puts the child back at rest, then applies one
    /// force and a negative torque about its right axis. Example: x 500, y 1200 and z 4000 double
    /// to (1000, 2400, 8000). The integer Random.Range excludes the max, so y falls between 1100
    /// and 1299.
    /// </summary>
    public void HitForce()
    {
        pinTransform.localPosition = Vector3.zero;
        pinTransform.localScale = new Vector3(2.15f, 2.15f, 2.15f);

        thisCollider.enabled = false;
        objMovement.enabled = false;
        pinAnim.Stop();

        xForce = GetXForce();
        yForce = Random.Range(1100, 1300);
        zForce = Random.Range(3900, 4300);
        forceVector = new Vector3(xForce, yForce, zForce) * 2f;
        rb.AddForce(forceVector, ForceMode.Force);
        randomTorque = Random.Range(-1800, -1900);
        rb.AddTorque(thisTransform.right * randomTorque);

        shadow.SetActive(false);
        StartCoroutine(scalePin);
        StartCoroutine(flyingVolume);
        // Deactivating the pin after 3 seconds also runs OnDisable.
        Invoke(destroy, 3f);
    }

    /// <summary>
    /// After 0.75 seconds, shrinks the model to zero. MoveTowards limits the change in the whole
    /// vector, so going from (2.15, 2.15, 2.15), a length of about 3.72, at 5 per second takes
    /// about 0.75 seconds.
    /// </summary>
    private IEnumerator ScalePin()
    {
        yield return scaleWait;
        pinAnim.Stop();

        while (pinTransform.localScale.x > 0f)
        {
            pinTransform.localScale = Vector3.MoveTowards(pinTransform.localScale, Vector3.zero, 5f * Time.deltaTime);
            yield return wait;
        }
    }

    private void DestroyObject()
    {
        gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        rb.isKinematic = true;
        StopCoroutine(scalePin);
        StopCoroutine(flyingVolume);
    }

    /// <summary>
    /// Pushes the pin away from the centre: a pin at x exactly 0 gets a small push either way, a
    /// pin on the right a positive push, and a pin on the left a negative one.
    /// </summary>
    private float GetXForce()
    {
        newXForce = 0;

        posX = thisTransform.position.x;

        if (posX == 0)
        {
            newXForce = Random.Range(-250, 250);
        }
        else if (posX > 0)
        {
            newXForce = Random.Range(250, 750);
        }
        else if (posX < 0)
        {
            newXForce = Random.Range(-250, -750);
        }

        return newXForce;
    }
}
