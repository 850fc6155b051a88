/*
 * Flies a pooled coin toward a point beside a named target, speeding up each frame. On arrival it
 * adds one coin, optionally plays a sound, spawns small particles at the target and deactivates
 * itself. InitialisePosition must run before each activation.
 */
using UnityEngine;

public class MoveToTarget : MonoBehaviour
{
	private Transform thisTransform;

	private Transform target;
	private Vector3 targetPos;
	public string targetName;
	public float speed;
	public float minSpeed;
	public float maxSpeed;
	public float multiplier;
	public float minMultipler;
	public float maxMultiplier;
	public float multiplerIncreaseAmount;

	public GameObject smallCoinParticles;

	private Coins coins;
	private ObjectPooler pooler;
	private bool playAudio;

	private void Awake()
	{
		thisTransform = transform;

		target = GameObject.Find(targetName).transform;
		coins = GameObject.Find("Coins").GetComponent<Coins>();
		pooler = GameObject.Find("ObjectPooler").GetComponent<ObjectPooler>();
	}

    public void InitialisePosition(bool audio)
    {
		// Only x is random, from 3.25 to 4.25. y and z are copied from the target once here, so
		// later target movement is ignored.
		targetPos = new Vector3(Random.Range(3.25f, 4.25f), target.position.y, target.position.z);

		speed = minSpeed;
		multiplier = minMultipler;

		playAudio = audio;
    }

    void Update()
	{
		// Speed and multiplier grow per frame, not per second, so acceleration depends on frame
		// rate.
		if(speed < maxSpeed)
		{
			if(multiplier < maxMultiplier)
			{
				multiplier += multiplerIncreaseAmount;
			}
			
			speed += multiplier;
		}

		thisTransform.position = Vector3.MoveTowards(thisTransform.position, targetPos, speed * Time.deltaTime);

		if(thisTransform.position == targetPos)
		{
			coins.AddCoin(1);
			if(playAudio) coins.PlayCoinCollect();

			pooler.SpawnSmallCoinParticles(target);

			gameObject.SetActive(false);
		}
	}
}
