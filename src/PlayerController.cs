using System.Collections;
using UnityEngine;

/// <summary>
/// Steers the ball sideways with the held pointer, spins it, jumps it off launch pads and handles
/// being hit.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public float steerSpeed;//World units per screen pixel of pointer movement
    public float maxX;//x of the outer lanes
    public Transform ballTransform;
    public Renderer ballRenderer;

    public float startRotateSpeed;
    public float rotateSpeedIncrease;
    public float maxRotateSpeed;
    float rotateSpeed;

    public float jumpHeight;
    public float jumpDuration;
    public float shieldClearDistance;
    public float deathWait;
    public Transform hitGroundSpawnPoint;

    public UnlockBall unlockBall;
    public ObjectSpawner spawner;
    public ObjectPooler pooler;
    public CamShake camShake;
    public CameraMovement cameraMovement;
    public Shield shield;
    public ContinueGame continueGame;
    public GameManager gameManager;

    public bool canMove;//Also means the ball is alive, so a second hit in the same frame does nothing

    Transform thisTransform;
    PlayerStrike playerStrike;
    bool isHolding;
    float lastPointerX;
    float deathSpeed;
    WaitForSeconds deathDelay;

    string jump = "Jump";
    string playerDeath = "PlayerDeath";

    void Awake()
    {
        thisTransform = transform;
        playerStrike = GetComponent<PlayerStrike>();
        deathDelay = new WaitForSeconds(deathWait);
    }

    void Update()
    {
        if (canMove)
        {
            ballRenderer.transform.Rotate(rotateSpeed * Time.deltaTime, 0, 0);
        }

        // No steering while time is stopped (paused, or an ad left it at 0).
        if (canMove && MenuStates.curState == MenuStates.States.Game && Time.timeScale > 0f && Input.GetMouseButton(0))
        {
            float pointerX = Input.mousePosition.x;

            // The first held frame only marks where the pointer is, so a press started elsewhere
            // (e.g. on the Play button) does not make the ball jump sideways.
            if (isHolding)
            {
                Vector3 pos = thisTransform.position;
                pos.x = Mathf.Clamp(pos.x + (pointerX - lastPointerX) * steerSpeed, -maxX, maxX);
                thisTransform.position = pos;
            }

            lastPointerX = pointerX;
            isHolding = true;
        }
        else
        {
            isHolding = false;
        }
    }

    /// <summary>
    /// Run start and revive: centre lane on the ground, current skin shown, spin from the start.
    /// </summary>
    public void EnablePlayer()
    {
        StopCoroutine(jump);
        StopCoroutine(playerDeath);

        thisTransform.position = new Vector3(0, 0, thisTransform.position.z);

        ballRenderer.material = unlockBall.GetCurrentSkin();
        ballTransform.gameObject.SetActive(true);

        rotateSpeed = startRotateSpeed;
        canMove = true;
    }

    public void IncreaseRotateSpeed()
    {
        rotateSpeed += rotateSpeedIncrease;

        if (rotateSpeed > maxRotateSpeed)
        {
            rotateSpeed = maxRotateSpeed;
        }
    }

    public void StartJump()
    {
        StopCoroutine(jump);
        StartCoroutine(jump);
    }

    /// <summary>
    /// A parabola up to jumpHeight and back down over jumpDuration.
    /// </summary>
    IEnumerator Jump()
    {
        float time = 0f;

        while (time < jumpDuration)
        {
            time += Time.deltaTime;
            float t = Mathf.Clamp01(time / jumpDuration);
            SetHeight(4f * jumpHeight * t * (1f - t));
            yield return null;
        }

        SetHeight(0f);
        cameraMovement.StartCoroutine(cameraMovement.JumpImpact());
        pooler.SpawnHitGroundParticles(hitGroundSpawnPoint);
    }

    void SetHeight(float y)
    {
        Vector3 pos = thisTransform.position;
        pos.y = y;
        thisTransform.position = pos;
    }

    public void PlayerHit()
    {
        if (!canMove)
        {
            return;
        }

        if (shield.isShieldActive)
        {
            shield.BreakShield();
            pooler.DisableNearObjects(thisTransform.position.z, shieldClearDistance);
        }
        else
        {
            canMove = false;
            deathSpeed = ObjectSpeed.objSpeed;
            spawner.StopSpawning();

            // Rainbow mode ends with the run; the spawner leaves the rainbow state so a revive
            // spawns again.
            if (GameStates.curState == GameStates.States.Rainbow)
            {
                playerStrike.rainbowMode.DeactivateRainbowMode();
                spawner.StateTransition();
            }

            playerStrike.IncreaseMissCount();
            camShake.FreezeTime();
            StopCoroutine(jump);
            ballTransform.gameObject.SetActive(false);
            StartCoroutine(playerDeath);
        }
    }

    IEnumerator PlayerDeath()
    {
        yield return deathDelay;

        if (continueGame.CanContinue())
        {
            continueGame.ShowContinue(deathSpeed);
        }
        else
        {
            gameManager.StartCoroutine(gameManager.GameTransition(MenuStates.States.RestartMenu));
        }
    }

    /// <summary>
    /// Quitting to the menu: the run stops where it is and the ball is put away.
    /// </summary>
    public void DisablePlayer()
    {
        canMove = false;
        StopCoroutine(jump);
        StopCoroutine(playerDeath);
        spawner.StopSpawning();
        shield.BreakShield();
        ballTransform.gameObject.SetActive(false);
    }
}
