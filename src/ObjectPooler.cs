/*
 * Pre-creates fixed-size pools of inactive copies of many prefabs in Awake and hands them out by
 * reactivating the first inactive copy, placed at a given spawn point. Pools never grow: when
 * every copy in a pool is active, a spawn request does nothing. Pin spawns choose a pin type by a
 * random roll checked against the randomPins ranges, and coin animation spawns also reset the
 * copy's MoveToTarget first. DisableAllObjects and DisableNearObjects make copies available again
 * by deactivating them, either all of them or those near a given z position.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One pin type's slice of the 0 to 99 roll in SpawnPin. id selects the type (1 regular, 2 double
/// points, 3 coin boost), and the roll must lie within minProbability to maxProbability, both
/// inclusive.
/// </summary>
[System.Serializable]
public class RandomPin
{
	public int id;
	public int minProbability;
    public int maxProbability;
}

public class ObjectPooler : MonoBehaviour
{
	/// <summary>
	/// Checked in array order by SpawnPin, and the first entry whose range holds the roll wins.
	/// Overlapping ranges therefore favour earlier entries, and a roll in a gap between ranges
	/// spawns no pin.
	/// </summary>
	public RandomPin[] randomPins;
	/// <summary>
	/// Not pooled here; DisableAllObjects hides it together with the gameplay pools.
	/// </summary>
	public GameObject shieldObj;

	///////////////// PINS /////////////////
	public GameObject pinPrefab;
	/// <summary>
	/// Regular pins, 15 copies, each registered with playerCollision when it is created.
	/// </summary>
	private List<GameObject> pins;

	public GameObject doublePointPrefab;
	private List<GameObject> doublePointPins;

	public GameObject coinBoostPrefab;
	private List<GameObject> coinBoostPins;

	public GameObject coinCollectEffect;
	private List<GameObject> coinEffects;

	/// <summary>
	/// Eight copies, each expected to carry a MoveToTarget component that is cached in
	/// coinsMovement.
	/// </summary>
	public GameObject coinAnim;
	private List<GameObject> coinAnims;
	/// <summary>
	/// Parallel to coinAnims: entry i is the MoveToTarget of coinAnims[i]. SpawnCoinAnim relies on
	/// this matching order, so both lists must be filled together.
	/// </summary>
	private List<MoveToTarget> coinsMovement;

	///////////////// OBSTACLES /////////////////
	public GameObject doubleObjPrefab;
	private List<GameObject> doubleObstacles;

	public GameObject objPairPrefab;
	private List<GameObject> obstaclePairs;

	public GameObject coinGroup;
	private List<GameObject> coins;

	public GameObject hopBoxPrefab;
	private List<GameObject> hopBoxes;

	public GameObject donutPrefab;
	private List<GameObject> donuts;

	public GameObject popcornBoxPrefab;
	private List<GameObject> popcornBoxes;

	public GameObject bowlingShoePrefab;
	private List<GameObject> bowlingShoes;

	///////////////// TRIPLE OBSTACLE /////////////////
	public GameObject tripleObstaclePrefab;
	private List<GameObject> tripleObstacles;

	public GameObject tripleObstacle2Prefab;
	private List<GameObject> tripleObstacles2;

	public GameObject handPrefab;
	private List<GameObject> hands;

	public GameObject hitGroundPrefab;
	private List<GameObject> hitGroundParticles;

	/// <summary>
	/// Burst spawned at the target each time a MoveToTarget coin arrives.
	/// </summary>
	public GameObject smallCoinParticle;
	private List<GameObject> smallCoinParticles;

	public GameObject plusFourIndicator;
	private List<GameObject> plusFours;

	public GameObject plusTwoIndicator;
	private List<GameObject> plusTwos;

	public GameObject lineParticlePrefab;
	private List<GameObject> lineParticles;

	public GameObject poofPrefab;
	private List<GameObject> poofParticles;

	public GameObject colouredParticlesPrefab;
	private List<GameObject> colouredParticles;

	public GameObject launchPadPrefab;
	private List<GameObject> launchPads;

	public GameObject notepadPrefab;
	private List<GameObject> notepads;

	public GameObject bigDountPrefab;
	private List<GameObject> bigDonuts;

	public GameObject sauceBottlePrefab;
	private List<GameObject> sauceBottles;

	/// <summary>
	/// Must be assigned before Awake runs, because Awake passes every pin copy's Pin component to
	/// it.
	/// </summary>
	public PlayerCollision playerCollision;

	/// <summary>
	/// Size of 14 of the pools. The rest use their own literal counts, for example 15 pins, 8 coin
	/// animations and hop boxes, 5 coin groups, and 2 small coin bursts.
	/// </summary>
	private int poolAmount = 3;

	/// <summary>
	/// Builds every pool exactly once. Each copy is instantiated, deactivated at once so that spawn
	/// methods see it as free, and appended to its list. The spawn and disable methods index these
	/// lists, so none of them may be called before this Awake has run.
	/// </summary>
	private void Awake()
	{
		pins = new List<GameObject>();
		for(int i = 0; i < 15; i++)
		{
			GameObject obj = Instantiate(pinPrefab);
			obj.SetActive(false);
			pins.Add(obj);

			// Hands each pin copy's Pin component to playerCollision; double-point and coin-boost
			// pins are registered the same way below.
			playerCollision.UpdatePinComponents(obj.GetComponent<Pin>());
		}

		doublePointPins = new List<GameObject>();
		for(int i = 0; i < poolAmount; i++)
		{
			GameObject obj = Instantiate(doublePointPrefab);
			obj.SetActive(false);
			doublePointPins.Add(obj);

			playerCollision.UpdatePinComponents(obj.GetComponent<Pin>());
		}

		coinBoostPins = new List<GameObject>();
		for(int i = 0; i < 5; i++)
		{
			GameObject obj = Instantiate(coinBoostPrefab);
			obj.SetActive(false);
			coinBoostPins.Add(obj);

			playerCollision.UpdatePinComponents(obj.GetComponent<Pin>());
		}

		coinEffects = new List<GameObject>();
		for(int i = 0; i < 5; i++)
		{
			GameObject obj = Instantiate(coinCollectEffect);
			obj.SetActive(false);
			coinEffects.Add(obj);
		}

		coinAnims = new List<GameObject>();
		coinsMovement = new List<MoveToTarget>();
		for(int i = 0; i < 8; i++)
		{
			GameObject obj = Instantiate(coinAnim);
			obj.SetActive(false);
			coinAnims.Add(obj);
			// Added in the same loop as coinAnims so the two lists keep identical order and
			// length.
			coinsMovement.Add(obj.GetComponent<MoveToTarget>());
		}

		doubleObstacles = new List<GameObject>();
		for(int i = 0; i < poolAmount; i++)
		{
			GameObject obj = Instantiate(doubleObjPrefab);
			obj.SetActive(false);
			doubleObstacles.Add(obj);
		}

		obstaclePairs = new List<GameObject>();
		for(int i = 0; i < poolAmount; i++)
		{
			GameObject obj = Instantiate(objPairPrefab);
			obj.SetActive(false);
			obstaclePairs.Add(obj);
		}

		coins = new List<GameObject>();
		for(int i = 0; i < 5; i++)
		{
			GameObject obj = Instantiate(coinGroup);
			obj.SetActive(false);
			coins.Add(obj);
		}

		hopBoxes = new List<GameObject>();
		for(int i = 0; i < 8; i++)
		{
			GameObject obj = Instantiate(hopBoxPrefab);
			obj.SetActive(false);
			hopBoxes.Add(obj);
		}

		bowlingShoes = new List<GameObject>();
		for(int i = 0; i < poolAmount; i++)
		{
			GameObject obj = Instantiate(bowlingShoePrefab);
			obj.SetActive(false);
			bowlingShoes.Add(obj);
		}

		popcornBoxes = new List<GameObject>();
		for(int i = 0; i < poolAmount; i++)
		{
			GameObject obj = Instantiate(popcornBoxPrefab);
			obj.SetActive(false);
			popcornBoxes.Add(obj);
		}

		donuts = new List<GameObject>();
		for(int i = 0; i < poolAmount; i++)
		{
			GameObject obj = Instantiate(donutPrefab);
			obj.SetActive(false);
			donuts.Add(obj);
		}

		tripleObstacles = new List<GameObject>();
		for(int i = 0; i < poolAmount; i++)
		{
			GameObject obj = Instantiate(tripleObstaclePrefab);
			obj.SetActive(false);
			tripleObstacles.Add(obj);
		}

		tripleObstacles2 = new List<GameObject>();
		for(int i = 0; i < poolAmount; i++)
		{
			GameObject obj = Instantiate(tripleObstacle2Prefab);
			obj.SetActive(false);
			tripleObstacles2.Add(obj);
		}

		hands = new List<GameObject>();
		for(int i = 0; i < poolAmount; i++)
		{
			GameObject obj = Instantiate(handPrefab);
			obj.SetActive(false);
			hands.Add(obj);
		}

		hitGroundParticles = new List<GameObject>();
		for(int i = 0; i < poolAmount; i++)
		{
			GameObject obj = Instantiate(hitGroundPrefab);
			obj.SetActive(false);
			hitGroundParticles.Add(obj);
		}

		smallCoinParticles = new List<GameObject>();
		// Only two copies, so when more than two coins arrive while earlier bursts are still
		// active, the extra arrivals show no burst.
		for(int i = 0; i < 2; i++)
		{
			GameObject obj = Instantiate(smallCoinParticle);
			obj.SetActive(false);
			smallCoinParticles.Add(obj);
		}

		plusFours = new List<GameObject>();
		for(int i = 0; i < 3; i++)
		{
			GameObject obj = Instantiate(plusFourIndicator);
			obj.SetActive(false);
			plusFours.Add(obj);
		}

		plusTwos = new List<GameObject>();
		for(int i = 0; i < 3; i++)
		{
			GameObject obj = Instantiate(plusTwoIndicator);
			obj.SetActive(false);
			plusTwos.Add(obj);
		}

		lineParticles = new List<GameObject>();
		for(int i = 0; i < 5; i++)
		{
			GameObject obj = Instantiate(lineParticlePrefab);
			obj.SetActive(false);
			lineParticles.Add(obj);
		}

		poofParticles = new List<GameObject>();
		for(int i = 0; i < 5; i++)
		{
			GameObject obj = Instantiate(poofPrefab);
			obj.SetActive(false);
			poofParticles.Add(obj);
		}

		colouredParticles = new List<GameObject>();
		for(int i = 0; i < 3; i++)
		{
			GameObject obj = Instantiate(colouredParticlesPrefab);
			obj.SetActive(false);
			colouredParticles.Add(obj);
		}

		launchPads = new List<GameObject>();
		for(int i = 0; i < poolAmount; i++)
		{
			GameObject obj = Instantiate(launchPadPrefab);
			obj.SetActive(false);
			launchPads.Add(obj);
		}

		notepads = new List<GameObject>();
		for(int i = 0; i < poolAmount; i++)
		{
			GameObject obj = Instantiate(notepadPrefab);
			obj.SetActive(false);
			notepads.Add(obj);
		}

		bigDonuts = new List<GameObject>();
		for(int i = 0; i < poolAmount; i++)
		{
			GameObject obj = Instantiate(bigDountPrefab);
			obj.SetActive(false);
			bigDonuts.Add(obj);
		}

		sauceBottles = new List<GameObject>();
		for(int i = 0; i < poolAmount; i++)
		{
			GameObject obj = Instantiate(sauceBottlePrefab);
			obj.SetActive(false);
			sauceBottles.Add(obj);
		}
	}

	/// <summary>
	/// Reuses the first inactive box in list order, moving it to spawnPoint with no rotation; if
	/// every copy is active, the call does nothing. The other single-pool spawn methods below scan
	/// their lists in this same way.
	/// </summary>
	public void SpawnPopcornBox(Transform spawnPoint)
	{
		for(int i = 0; i < popcornBoxes.Count; i++)
		{
			if(!popcornBoxes[i].activeInHierarchy)
			{
				// Position and rotation are set before SetActive(true), so any OnEnable code on
				// the copy already sees the new placement.
				popcornBoxes[i].transform.position = spawnPoint.position;
				popcornBoxes[i].transform.rotation = Quaternion.identity;
				popcornBoxes[i].SetActive(true);
				break;
			}
		}
	}

	public void SpawnBowlingShoe(Transform spawnPoint)
	{
		for(int i = 0; i < bowlingShoes.Count; i++)
		{
			if(!bowlingShoes[i].activeInHierarchy)
			{
				bowlingShoes[i].transform.position = spawnPoint.position;
				bowlingShoes[i].transform.rotation = Quaternion.identity;
				bowlingShoes[i].SetActive(true);
				break;
			}
		}
	}

	public void SpawnDonut(Transform spawnPoint)
	{
		for(int i = 0; i < donuts.Count; i++)
		{
			if(!donuts[i].activeInHierarchy)
			{
				donuts[i].transform.position = spawnPoint.position;
				donuts[i].transform.rotation = Quaternion.identity;
				donuts[i].SetActive(true);
				break;
			}
		}
	}

	public void SpawnHand(Transform spawnPoint)
	{
		for(int i = 0; i < hands.Count; i++)
		{
			if(!hands[i].activeInHierarchy)
			{
				hands[i].transform.position = spawnPoint.position;
				hands[i].transform.rotation = Quaternion.identity;
				hands[i].SetActive(true);
				break;
			}
		}
	}

	/// <summary>
	/// Rolls an integer from 0 to 99, because the int overload of Random.Range excludes its upper
	/// bound. It then spawns the pin type of the first randomPins entry whose range contains the
	/// roll. For example, with ranges 0 to 79 for id 1, 80 to 89 for id 2 and 90 to 99 for id 3, a
	/// roll of 85 spawns a double-points pin. An id outside 1 to 3, or a full pool, yields no pin.
	/// </summary>
	public void SpawnPin(Transform spawnPoint)
	{
		int randNum = Random.Range(0, 100);

		for(int i = 0; i < randomPins.Length; i++)
		{
			if(randNum >= randomPins[i].minProbability && randNum <= randomPins[i].maxProbability)
			{
				switch(randomPins[i].id)
				{
					case 1:
					{
						SpawnRegularPin(spawnPoint);
						break;
					}
					case 2:
					{
						SpawnDoublePointsPin(spawnPoint);
						break;
					}
					case 3:
					{
						SpawnCoinBoostPin(spawnPoint);
						break;
					}
				}

				// Stops at the first matching entry, even when its id matched no case.
				break;
			}
		}
	}

	public void SpawnRegularPin(Transform spawnPoint)
	{
		for(int i = 0; i < pins.Count; i++)
		{
			if(!pins[i].activeInHierarchy)
			{
				pins[i].transform.position = spawnPoint.position;
				// Pins, coin groups and coin effects take the spawn point's rotation, while the
				// other pools reset rotation to identity.
				pins[i].transform.rotation = spawnPoint.rotation;
				pins[i].SetActive(true);
				break;
			}
		}
	}

	public void SpawnCoinBoostPin(Transform spawnPoint)
	{
		for(int i = 0; i < coinBoostPins.Count; i++)
		{
			if(!coinBoostPins[i].activeInHierarchy)
			{
				coinBoostPins[i].transform.position = spawnPoint.position;
				coinBoostPins[i].transform.rotation = spawnPoint.rotation;
				coinBoostPins[i].SetActive(true);
				break;
			}
		}
	}

	public void SpawnDoublePointsPin(Transform spawnPoint)
	{
		for(int i = 0; i < doublePointPins.Count; i++)
		{
			if(!doublePointPins[i].activeInHierarchy)
			{
				doublePointPins[i].transform.position = spawnPoint.position;
				doublePointPins[i].transform.rotation = spawnPoint.rotation;
				doublePointPins[i].SetActive(true);
				break;
			}
		}
	}

	public void SpawnDoubleObstacles(Transform spawnPoint)
	{
		for(int i = 0; i < doubleObstacles.Count; i++)
		{
			if(!doubleObstacles[i].activeInHierarchy)
			{
				doubleObstacles[i].transform.position = spawnPoint.position;
				doubleObstacles[i].transform.rotation = Quaternion.identity;
				doubleObstacles[i].SetActive(true);
				break;
			}
		}
	}

	public void SpawnTripleObstacle(Transform spawnPoint)
	{
		// Returns 0 or 1, so each variant has an even chance. The chosen pool is not checked for
		// free copies beforehand, so if it is full nothing spawns, even when the other variant has
		// copies free.
		int randObstacle = Random.Range(0, 2);
		
		if(randObstacle == 0)
		{
			for(int i = 0; i < tripleObstacles.Count; i++)
			{
				if(!tripleObstacles[i].activeInHierarchy)
				{
					tripleObstacles[i].transform.position = spawnPoint.position;
					tripleObstacles[i].transform.rotation = Quaternion.identity;
					tripleObstacles[i].SetActive(true);
					break;
				}
			}
		}

		else
		{
			for(int i = 0; i < tripleObstacles2.Count; i++)
			{
				if(!tripleObstacles2[i].activeInHierarchy)
				{
					tripleObstacles2[i].transform.position = spawnPoint.position;
					tripleObstacles2[i].transform.rotation = Quaternion.identity;
					tripleObstacles2[i].SetActive(true);
					break;
				}
			}
		}
	}

	public void SpawnObstaclePair(Transform spawnPoint)
	{
		for(int i = 0; i < obstaclePairs.Count; i++)
		{
			if(!obstaclePairs[i].activeInHierarchy)
			{
				obstaclePairs[i].transform.position = spawnPoint.position;
				obstaclePairs[i].transform.rotation = Quaternion.identity;
				obstaclePairs[i].SetActive(true);
				break;
			}
		}
	}

	public void SpawnHopBox(Transform spawnPoint)
	{
		for(int i = 0; i < hopBoxes.Count; i++)
		{
			if(!hopBoxes[i].activeInHierarchy)
			{
				hopBoxes[i].transform.position = spawnPoint.position;
				hopBoxes[i].transform.rotation = Quaternion.identity;
				hopBoxes[i].SetActive(true);
				break;
			}
		}
	}

	public void SpawnCoins(Transform spawnPoint)
	{
		for(int i = 0; i < coins.Count; i++)
		{
			if(!coins[i].activeInHierarchy)
			{
				coins[i].transform.position = spawnPoint.position;
				coins[i].transform.rotation = spawnPoint.rotation;
				coins[i].SetActive(true);
				break;
			}
		}
	}

	public void SpawnCoinEffect(Transform spawnPoint)
	{
		for(int i = 0; i < coinEffects.Count; i++)
		{
			if(!coinEffects[i].activeInHierarchy)
			{
				coinEffects[i].transform.position = spawnPoint.position;
				coinEffects[i].transform.rotation = spawnPoint.rotation;
				coinEffects[i].SetActive(true);
				break;
			}
		}
	}

	public void SpawnHitGroundParticles(Transform spawnPoint)
	{
		for(int i = 0; i < hitGroundParticles.Count; i++)
		{
			if(!hitGroundParticles[i].activeInHierarchy)
			{
				hitGroundParticles[i].transform.position = spawnPoint.position;
				hitGroundParticles[i].transform.rotation = Quaternion.identity;
				hitGroundParticles[i].SetActive(true);
				break;
			}
		}
	}

	/// <summary>
	/// Runs InitialisePosition before SetActive(true), so the reused coin's speed, multiplier and
	/// destination are reset before its first Update. The audio flag decides whether this coin
	/// plays the collect sound on arrival. The index i addresses the same copy in coinAnims and
	/// coinsMovement.
	/// </summary>
	public void SpawnCoinAnim(Transform spawnPoint, bool audio)
	{
		for(int i = 0; i < coinAnims.Count; i++)
		{
			if(!coinAnims[i].activeInHierarchy)
			{
				coinAnims[i].transform.position = spawnPoint.position;
				coinAnims[i].transform.rotation = Quaternion.identity;
				coinsMovement[i].InitialisePosition(audio);
				coinAnims[i].SetActive(true);
				break;
			}
		}
	}

	public void SpawnSmallCoinParticles(Transform spawnPoint)
	{
		for(int i = 0; i < smallCoinParticles.Count; i++)
		{
			if(!smallCoinParticles[i].activeInHierarchy)
			{
				smallCoinParticles[i].transform.position = spawnPoint.position;
				smallCoinParticles[i].transform.rotation = Quaternion.identity;
				smallCoinParticles[i].SetActive(true);
				break;
			}
		}
	}

	public void SpawnPlusFourIndicator(Transform spawnPoint)
	{
		for(int i = 0; i < plusFours.Count; i++)
		{
			if(!plusFours[i].activeInHierarchy)
			{
				plusFours[i].transform.position = spawnPoint.position;
				// Uses the spawn point's local rotation rather than its world rotation;
				// SpawnPlusTwoIndicator does the same. The two differ only when spawnPoint has a
				// rotated parent.
				plusFours[i].transform.rotation = spawnPoint.localRotation;
				plusFours[i].SetActive(true);
				break;
			}
		}
	}

	public void SpawnPlusTwoIndicator(Transform spawnPoint)
	{
		for(int i = 0; i < plusTwos.Count; i++)
		{
			if(!plusTwos[i].activeInHierarchy)
			{
				plusTwos[i].transform.position = spawnPoint.position;
				plusTwos[i].transform.rotation = spawnPoint.localRotation;
				plusTwos[i].SetActive(true);
				break;
			}
		}
	}

	public void SpawnLineParticles(Transform spawnPoint)
	{
		for(int i = 0; i < lineParticles.Count; i++)
		{
			if(!lineParticles[i].activeInHierarchy)
			{
				lineParticles[i].transform.position = spawnPoint.position;
				lineParticles[i].transform.rotation = Quaternion.identity;
				lineParticles[i].SetActive(true);
				break;
			}
		}
	}

	public void SpawnPoofParticles(Transform spawnPoint, float size)
	{
		for(int i = 0; i < poofParticles.Count; i++)
		{
			if(!poofParticles[i].activeInHierarchy)
			{
				poofParticles[i].transform.position = spawnPoint.position;
				poofParticles[i].transform.rotation = Quaternion.identity;
				// Overwrites the copy's scale with a uniform size on every spawn, so a reused copy
				// never keeps an earlier call's size. The prefab's own scale is replaced, not
				// multiplied.
				poofParticles[i].transform.localScale = new Vector3(size, size, size);
				poofParticles[i].SetActive(true);
				break;
			}
		}
	}

	public void SpawnColouredParticles(Transform spawnPoint)
	{
		for(int i = 0; i < colouredParticles.Count; i++)
		{
			if(!colouredParticles[i].activeInHierarchy)
			{
				colouredParticles[i].transform.position = spawnPoint.position;
				colouredParticles[i].transform.rotation = Quaternion.identity;
				colouredParticles[i].SetActive(true);
				break;
			}
		}
	}

	public void SpawnLaunchPad(Transform spawnPoint)
	{
		for(int i = 0; i < launchPads.Count; i++)
		{
			if(!launchPads[i].activeInHierarchy)
			{
				launchPads[i].transform.position = spawnPoint.position;
				launchPads[i].transform.rotation = Quaternion.identity;
				launchPads[i].SetActive(true);
				break;
			}
		}
	}

	public void SpawnNotepad(Transform spawnPoint)
	{
		for(int i = 0; i < notepads.Count; i++)
		{
			if(!notepads[i].activeInHierarchy)
			{
				notepads[i].transform.position = spawnPoint.position;
				notepads[i].transform.rotation = Quaternion.identity;
				notepads[i].SetActive(true);
				break;
			}
		}
	}

	public void SpawnBigDonut(Transform spawnPoint)
	{
		for(int i = 0; i < bigDonuts.Count; i++)
		{
			if(!bigDonuts[i].activeInHierarchy)
			{
				bigDonuts[i].transform.position = spawnPoint.position;
				bigDonuts[i].transform.rotation = Quaternion.identity;
				bigDonuts[i].SetActive(true);
				break;
			}
		}
	}

	public void SpawnSauceBottle(Transform spawnPoint)
	{
		for(int i = 0; i < sauceBottles.Count; i++)
		{
			if(!sauceBottles[i].activeInHierarchy)
			{
				sauceBottles[i].transform.position = spawnPoint.position;
				sauceBottles[i].transform.rotation = Quaternion.identity;
				sauceBottles[i].SetActive(true);
				break;
			}
		}
	}

	/// <summary>
	/// Deactivates every copy in the 17 gameplay pools, plus the shield, making all of them
	/// available again. The coin effect, coin animation, particle and plus indicator pools are left
	/// as they are.
	/// </summary>
	public void DisableAllObjects()
	{
		foreach(GameObject obj in coins)
		{
			obj.SetActive(false);
		}

		foreach(GameObject obj in hopBoxes)
		{
			obj.SetActive(false);
		}

		foreach(GameObject obj in obstaclePairs)
		{
			obj.SetActive(false);
		}

		foreach(GameObject obj in doubleObstacles)
		{
			obj.SetActive(false);
		}

		foreach(GameObject obj in pins)
		{
			obj.SetActive(false);
		}

		foreach(GameObject obj in popcornBoxes)
		{
			obj.SetActive(false);
		}

		foreach(GameObject obj in bowlingShoes)
		{
			obj.SetActive(false);
		}

		foreach(GameObject obj in donuts)
		{
			obj.SetActive(false);
		}

		foreach(GameObject obj in tripleObstacles)
		{
			obj.SetActive(false);
		}

		foreach(GameObject obj in hands)
		{
			obj.SetActive(false);
		}

		foreach(GameObject obj in coinBoostPins)
		{
			obj.SetActive(false);
		}

		foreach(GameObject obj in doublePointPins)
		{
			obj.SetActive(false);
		}

		foreach(GameObject obj in launchPads)
		{
			obj.SetActive(false);
		}

		foreach(GameObject obj in notepads)
		{
			obj.SetActive(false);
		}

		foreach(GameObject obj in tripleObstacles2)
		{
			obj.SetActive(false);
		}

		foreach(GameObject obj in bigDonuts)
		{
			obj.SetActive(false);
		}

		foreach(GameObject obj in sauceBottles)
		{
			obj.SetActive(false);
		}

		// shieldObj must be assigned; it is deactivated on every call whatever its current state.
		shieldObj.SetActive(false);
	}

	/// <summary>
	/// Deactivates copies in the obstacle and pin pools whose z lies strictly within distance of
	/// ZPosition, ignoring x and y. For example, with ZPosition 50 and distance 10, z values above
	/// 40 and below 60 are cleared, and z of exactly 60 stays. A distance of zero or less clears
	/// nothing. Inactive copies are tested too, and deactivating them again changes nothing. Coin
	/// groups and the shield are not part of this sweep.
	/// </summary>
	public void DisableNearObjects(float ZPosition, float distance)
	{
		foreach(GameObject obj in hopBoxes)
		{
			if(Mathf.Abs(obj.transform.position.z - ZPosition) < distance)
			{
				obj.SetActive(false);
			}
		}

		foreach(GameObject obj in obstaclePairs)
		{
			if(Mathf.Abs(obj.transform.position.z - ZPosition) < distance)
			{
				obj.SetActive(false);
			}
		}

		foreach(GameObject obj in doubleObstacles)
		{
			if(Mathf.Abs(obj.transform.position.z - ZPosition) < distance)
			{
				obj.SetActive(false);
			}
		}

		foreach(GameObject obj in pins)
		{
			if(Mathf.Abs(obj.transform.position.z - ZPosition) < distance)
			{
				obj.SetActive(false);
			}
		}

		foreach(GameObject obj in popcornBoxes)
		{
			if(Mathf.Abs(obj.transform.position.z - ZPosition) < distance)
			{
				obj.SetActive(false);
			}
		}

		foreach(GameObject obj in bowlingShoes)
		{
			if(Mathf.Abs(obj.transform.position.z - ZPosition) < distance)
			{
				obj.SetActive(false);
			}
		}

		foreach(GameObject obj in donuts)
		{
			if(Mathf.Abs(obj.transform.position.z - ZPosition) < distance)
			{
				obj.SetActive(false);
			}
		}

		foreach(GameObject obj in tripleObstacles)
		{
			if(Mathf.Abs(obj.transform.position.z - ZPosition) < distance)
			{
				obj.SetActive(false);
			}
		}

		foreach(GameObject obj in hands)
		{
			if(Mathf.Abs(obj.transform.position.z - ZPosition) < distance)
			{
				obj.SetActive(false);
			}
		}

		foreach(GameObject obj in coinBoostPins)
		{
			if(Mathf.Abs(obj.transform.position.z - ZPosition) < distance)
			{
				obj.SetActive(false);
			}
		}

		foreach(GameObject obj in doublePointPins)
		{
			if(Mathf.Abs(obj.transform.position.z - ZPosition) < distance)
			{
				obj.SetActive(false);
			}
		}

		foreach(GameObject obj in launchPads)
		{
			if(Mathf.Abs(obj.transform.position.z - ZPosition) < distance)
			{
				obj.SetActive(false);
			}
		}

		foreach(GameObject obj in notepads)
		{
			if(Mathf.Abs(obj.transform.position.z - ZPosition) < distance)
			{
				obj.SetActive(false);
			}
		}

		foreach(GameObject obj in tripleObstacles2)
		{
			if(Mathf.Abs(obj.transform.position.z - ZPosition) < distance)
			{
				obj.SetActive(false);
			}
		}

		foreach(GameObject obj in bigDonuts)
		{
			if(Mathf.Abs(obj.transform.position.z - ZPosition) < distance)
			{
				obj.SetActive(false);
			}
		}

		foreach(GameObject obj in sauceBottles)
		{
			if(Mathf.Abs(obj.transform.position.z - ZPosition) < distance)
			{
				obj.SetActive(false);
			}
		}
	}
}
