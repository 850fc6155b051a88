/*
 * Produces three camera effects: a short slow-motion freeze, a random shake that decays, and a
 * background colour flash that fades back. Callers start them through FreezeTime, ShakeCam and
 * StartFlash. The shake runs as a repeating invoke, the freeze as a coroutine, and the fade in
 * Update, which relies on Start having cached the transform, wait object and material.
 */
using UnityEngine;
using System.Collections;

public class CamShake : MonoBehaviour
{
	private float curIntensity;
	public float duration;
	public float decreaseAmount;
	public float freezeTime;
	public float freezeDuration;
	public Camera cam;
	public Color bgColour;
	public Color flashColour;
	public float colourSpeed;

	Transform camTransform;

	public float yPos;
	float tempSpeed;

	/// <summary>
	/// These are method names passed to InvokeRepeating, CancelInvoke and the coroutine calls, so
	/// renaming StartShake or StartFreeze without updating these strings breaks them with no
	/// compile error.
	/// </summary>
	string startShake = "StartShake";
    string startFreeze = "StartFreeze";

    WaitForSeconds shortFreeze;

    public Renderer bgRenderer;
    Material bgMaterial;

    public GameObject flashObj;

    float decreaseTime;

    void Start()
    {
        camTransform = cam.transform;
        shortFreeze = new WaitForSeconds(freezeDuration);
        bgMaterial = bgRenderer.material;
    }

    public void FreezeTime()
    {
        // Stopping by name works only because the coroutine is also started by name, and it makes
        // a second call restart the freeze instead of running two at once.
        StopCoroutine(startFreeze);
        StartCoroutine(startFreeze);
    }

    IEnumerator StartFreeze()
    {
        Time.timeScale = freezeTime;
        // WaitForSeconds counts scaled time, so the real pause is longer than freezeDuration: with
        // 0.1 and a freezeTime of 0.5 it lasts 0.2 real seconds.
        yield return shortFreeze;
        Time.timeScale = 1;
    }

    public void ShakeCam(float intensity)
    {
        curIntensity = intensity;
        CancelInvoke(startShake);
        // Cancelling first keeps a single repeat running at 0.02 s; a new call only resets the
        // intensity.
        InvokeRepeating(startShake, 0, 0.02f);
    }

    public void StartFlash(float alphaValue)
    {
        decreaseTime = 0;
        // Takes alpha on a 0–255 scale, so 250 becomes about 0.98.
        flashColour.a = alphaValue / 255;
        bgMaterial.color = flashColour;
        flashObj.SetActive(true);
    }

    Vector3 camPos;
    Vector3 newPos;
    void StartShake()
    {
        camPos = camTransform.localPosition;
        newPos = camPos + Random.insideUnitSphere * curIntensity;
        newPos.z = 0f;
        camTransform.localPosition = newPos;

        if (curIntensity > 0f)
        {
            curIntensity -= decreaseAmount;
        }
        else if (curIntensity < 0f)
        {
            curIntensity = 0f;
            StopShake();
        }
    }

    void StopShake()
    {
        CancelInvoke(startShake);
        camTransform.localPosition = Vector3.zero;
    }
    

    void Update()
    {
        if (bgMaterial.color != bgColour)
        {
            // decreaseTime reaches 1 after colourSpeed seconds, when Lerp lands exactly on
            // bgColour; StartFlash resets it for each flash.
            decreaseTime += Time.deltaTime / colourSpeed;
            bgMaterial.color = Color.Lerp(bgMaterial.color, bgColour, decreaseTime);
        }
        else
        {
            flashObj.SetActive(false);
        }
        
    }

}
