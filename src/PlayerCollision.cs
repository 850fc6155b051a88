/*
 * Reacts to whatever the player's trigger collider touches, choosing the reaction by the other
 * object's tag. Pin tags knock over the pin through its registered Pin component, raise OnHitPin,
 * add score and advance matching challenges. Coins and shields are picked up, launch pads start a
 * jump, and obstacles and sauce kill the player. Pins must register through UpdatePinComponents
 * first, and OnHitPin needs a subscriber, because invoking an empty delegate throws.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerCollision : MonoBehaviour
{
    public Animation camAnim;
    public CamShake camShake;
    public ObjectPooler pooler;
    public Transform particlesSpawnPoint;
    public Transform coinCollectSpawnPoint;
    public Transform coinAnimSpawnPoint;
    public Transform deathSpawnPoint;
    public Transform scoreIndicatorSpawnPoint;
    public Coins coins;
    public Score score;
    PlayerController playerController;
    public GameObject deathParticles;
    public Shield shield;
    /// <summary>
    /// Static, so every subscriber hears pin hits from any instance.
    /// </summary>
    public static HitAction OnHitPin;

    public AudioClip[] hitPinClips;
    public AudioClip coinCollectClip;
    public AudioClip shieldCollectClip;
    public AudioSource source;

    public float shieldClipVolume = 1;
    public float otherClipsVolume = 1;

    /// <summary>
    /// Filled only through UpdatePinComponents; a pin missing from this list is scored but never
    /// pushed.
    /// </summary>
    public List<Pin> pinComponents = new List<Pin>();

    WaitForSeconds shortWait = new WaitForSeconds(0.115f);

    string playerDeathPulse = "PlayerDeathCameraPulse";

    string coin = "Coin";
    string launchPad = "LaunchPad";
    string obstacle = "Obstacle";
    string coinBoost = "CoinBoostPin";
    string doublePoints = "DoublePointsPin";
    string regPin = "RegPin";
    string shieldString = "Shield";
    string sauceString = "Sauce";

    public delegate void HitAction();   


    void Awake()
    {
        playerController = GetComponent<PlayerController>();   
    }

    public void UpdatePinComponents(Pin component)
    {
        pinComponents.Add(component);
    }


    /// <summary>
    /// Searches the list in order and stops at the first match, so a duplicate entry gets no second
    /// push; the 0.13 shake runs only when screen shake is enabled.
    /// </summary>
    void GetPinComponent(GameObject obj)
    {
        for (int i = 0; i < pinComponents.Count; i++)
        {
            if(obj == pinComponents[i].gameObject)
            {
                pinComponents[i].HitForce();
                if (PlayerSettings.screenShakeEnabled)
                {
                    camShake.ShakeCam(0.13f);
                }
                break;
            }
        }
    }

    void RandomHitClip()
    {
        source.volume = otherClipsVolume;
        // The integer Random.Range excludes its upper bound, so any clip can play; the array must
        // not be empty.
        source.PlayOneShot(hitPinClips[Random.Range(0, hitPinClips.Length)]);
    }

    void OnTriggerEnter(Collider other)
    {
        // Each check is a separate if, but an object has one tag, so at most one branch runs per
        // contact.
        if(other.tag == regPin)
        {
            GetPinComponent(other.gameObject);
            OnHitPin();
            // Score weights: regular pin 1, double-points pin 2, coin-boost pin 4.
            score.AddScore(1);
            RandomHitClip();

            if(ChallengesManager.instance.curChallengeType == ChallengeTypes.RegPins)
            {
                ChallengesManager.instance.AddProgress();
            }

            if (!PlayerSettings.hapticOff && HapticPlugin.IsHapticAvailable())
            {
                HapticPlugin.Play(HapticPlugin.Type.impact_light);
            }
        }

        if(other.tag == coinBoost)
        {
            GetPinComponent(other.gameObject);
            OnHitPin();
            score.AddScore(4);
            pooler.SpawnCoinEffect(coinCollectSpawnPoint);
            pooler.SpawnPlusFourIndicator(scoreIndicatorSpawnPoint);
            // Spawns five coin animations 0.115 s apart, the last about 0.46 s after the hit.
            StartCoroutine(SpawnCoinBoost());
            RandomHitClip();

            // Every pin kind counts toward a RegPins challenge, while yellow and blue challenges
            // count only their own pin.
            if (ChallengesManager.instance.curChallengeType == ChallengeTypes.RegPins || ChallengesManager.instance.curChallengeType == ChallengeTypes.YellowPins)
            {
                ChallengesManager.instance.AddProgress();
            }

            if (!PlayerSettings.hapticOff && HapticPlugin.IsHapticAvailable())
            {
                HapticPlugin.Play(HapticPlugin.Type.impact_light);
            }
        }

        if(other.tag == doublePoints)
        {
            GetPinComponent(other.gameObject);
            OnHitPin();
            score.AddScore(2);
            pooler.SpawnColouredParticles(particlesSpawnPoint);
            pooler.SpawnPlusTwoIndicator(scoreIndicatorSpawnPoint);
            RandomHitClip();

            if (ChallengesManager.instance.curChallengeType == ChallengeTypes.RegPins || ChallengesManager.instance.curChallengeType == ChallengeTypes.BluePins)
            {
                ChallengesManager.instance.AddProgress();
            }

            if (!PlayerSettings.hapticOff && HapticPlugin.IsHapticAvailable())
            {
                HapticPlugin.Play(HapticPlugin.Type.impact_light);
            }
        }

        if(other.tag == coin)
        {
            // Deactivated rather than destroyed, leaving the object free for reuse.
            other.gameObject.SetActive(false);
            pooler.SpawnCoinEffect(coinCollectSpawnPoint);
            pooler.SpawnCoinAnim(coinAnimSpawnPoint ,false);
            // The volume is set before every clip because the shield pickup leaves a different
            // volume on the shared source.
            source.volume = otherClipsVolume;
            source.PlayOneShot(coinCollectClip);
        }

        if(other.tag == launchPad)
        {
            playerController.StartJump();
            pooler.SpawnColouredParticles(other.gameObject.transform);

            if(ChallengesManager.instance.curChallengeType == ChallengeTypes.Ramps)
            {
                ChallengesManager.instance.AddProgress();
            }
        }

        if(other.tag == obstacle)
        {
            // Obstacle and sauce hits run the same death steps: player hit, death particles at the
            // spawn point, an optional camera pulse and an error haptic.
            playerController.PlayerHit();
            deathParticles.transform.position = deathSpawnPoint.position;
            deathParticles.SetActive(true);

            if (PlayerSettings.screenShakeEnabled)
            {
                camAnim.Play(playerDeathPulse);
            }

            if (!PlayerSettings.hapticOff && HapticPlugin.IsHapticAvailable())
            {
                HapticPlugin.Play(HapticPlugin.Type.notification_error);
            }
        }

        if(other.tag == shieldString)
        {
            shield.ActivateShield();
            // The shield pickup is hidden at once, so one shield counts only once toward challenge
            // progress.
            other.gameObject.SetActive(false);
            pooler.SpawnColouredParticles(particlesSpawnPoint);
            source.volume = shieldClipVolume;
            source.PlayOneShot(shieldCollectClip);

            if (ChallengesManager.instance.curChallengeType == ChallengeTypes.Shields)
            {
                ChallengesManager.instance.AddProgress();
            }

            if (!PlayerSettings.hapticOff && HapticPlugin.IsHapticAvailable())
            {
                HapticPlugin.Play(HapticPlugin.Type.impact_light);
            }
        }

        if(other.tag == sauceString)
        {
            playerController.PlayerHit();
            deathParticles.transform.position = deathSpawnPoint.position;
            deathParticles.SetActive(true);

            if (PlayerSettings.screenShakeEnabled)
            {
                camAnim.Play(playerDeathPulse);
            }

            if (!PlayerSettings.hapticOff && HapticPlugin.IsHapticAvailable())
            {
                HapticPlugin.Play(HapticPlugin.Type.notification_error);
            }
        }
    }

    IEnumerator SpawnCoinBoost()
    {
        for (int i = 0; i < 5; i++)
        {
            pooler.SpawnCoinAnim(coinAnimSpawnPoint, true);
            yield return shortWait;
            
        }
    }
}
