/*
 * Drives the endless spawning loop for a run. ResetSpawner picks the difficulty mode, starting
 * speed, spawn interval and first state. StartSpawning launches SpawnObject, which on each
 * interval reads the shared GameStates.curState and either spawns pins, obstacles or coins, or
 * hands over to HopBoxSpawn. States change through StateTransition, which rolls a weighted next
 * state from the current state and the score, and through TransitionToRainbowState, which swaps
 * the main loop for RainbowModeSpawn. Update ramps the shared speed and spawn interval on a timer
 * and re-arms shield spawning after a cooldown, while speed, state and mode live in static fields
 * that any script can read.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// One static speed shared by every reader; ResetSpawner sets the mode's start value, the
/// difficulty steps move it toward the mode's cap and StopSpawning sets it to 0.
/// </summary>
public class ObjectSpeed
{
    public static float objSpeed;
}

public class GameStates
{
    /// <summary>
    /// The three threat levels are the normal obstacle phases; Coins, HopBox and Pins are short
    /// bonus runs that end by rolling a threat level, and this class sets Rainbow only in
    /// TransitionToRainbowState.
    /// </summary>
    public enum States
    {
        ThreatLevel1,
        ThreatLevel2,
        ThreatLevel3,
        Coins,
        HopBox,
        Pins,
        Rainbow
    }

    /// <summary>
    /// Shared current state; SpawnObject, HopBoxSpawn and RainbowModeSpawn all read it on every
    /// tick to decide what to spawn or whether to keep looping.
    /// </summary>
    public static States curState;
}

public class DifficultyLevel
{
    public enum Levels
    {
        Standard,
        Kids
    }

    /// <summary>
    /// Set by ResetSpawner from the kids-mode setting; it selects which difficulty ramp Update runs
    /// and swaps some standard obstacles for gentler ones.
    /// </summary>
    public static Levels curLevel;
}

public class ObjectSpawner : MonoBehaviour
{
    /// <summary>
    /// The waits are cached so no new object is built on each loop; a WaitForSeconds keeps the
    /// duration it was built with, which is why spawnWait is rebuilt whenever spawnTime changes.
    /// </summary>
    private WaitForSeconds pinWait = new WaitForSeconds(.3f);
    private WaitForSeconds hopBoxWait = new WaitForSeconds(.825f);
    private WaitForSeconds gameDelay = new WaitForSeconds(.7f);
    private WaitForSeconds rainbowStartDelay = new WaitForSeconds(1.5f);
    /// <summary>
    /// Pin calls since the last forced obstacle in a threat-level state; once it reaches maxPins an
    /// obstacle is forced and it returns to 0.
    /// </summary>
    private int pinCount;
    /// <summary>
    /// Obstacles since the last forced pin; once it reaches maxObstacles a pin is forced and it
    /// returns to 0.
    /// </summary>
    private int obstacleCount;
    private int coinCount;
    private int hopBoxCount;
    /// <summary>
    /// Counts pins in the Pins bonus run separately from pinCount.
    /// </summary>
    private int comboPinCount;
    private int rainbowCount;
    private int rainbowPinCount;
    /// <summary>
    /// Incremented by every TransitionToRainbowState; while it is 0, pin streaks are longer and
    /// GetRandomBonusState can still choose the Pins bonus.
    /// </summary>
    private int bonusModeCount;
    private int randomStateDecider;
    /// <summary>
    /// Rerolled on every SpawnObject tick, so the streak length that forces an obstacle can change
    /// in the middle of a streak.
    /// </summary>
    private int maxPins;

    [Header("Misc")]
    public int maxObstacles;
    public int minRainbowCount;
    public int maxRainbowCount;
    /// <summary>
    /// Length in ticks of the current rainbow round, rolled when RainbowModeSpawn starts; the
    /// integer Random.Range excludes maxRainbowCount itself.
    /// </summary>
    private int curMaxRainbowCount;

    [Header("Standard Mode")]
    public float maxSpeed;
    public float minSpawnTime;
    public float speedIncreaseAmount;
    public float spawnTimeDecreaseAmount;
    public float startSpeed;
    public float startSpawnTime;
    public float standardDifficultyTimerMax;
    /// <summary>
    /// Seconds since the last difficulty step; Update takes a step whenever it reaches
    /// difficultyTimerMax.
    /// </summary>
    private float difficultyTimer;
    /// <summary>
    /// Seconds between difficulty steps; it starts at the mode's value, and in standard mode it
    /// drops to 4 once spawnTime reaches 0.875 or less.
    /// </summary>
    private float difficultyTimerMax;

    [Header("Kids Mode")]
    public float kidsMaxSpeed;
    public float kidsMinSpawnTime;
    public float kidsStartSpeed;
    public float kidsStartSpawnTime;
    public float kidsDifficultyTimerMax;

    [Header("Objects")]
    public PlayerSettings settings;
    public ObjectPooler pooler;
    public PlayerController playerController;
    public float spawnTime;
    public Transform[] spawnPoints;
    private Transform newSpawnPoint;
    public RainbowMode rainbowMode;
    public Score score;
    public PlayerStrike playerStrike;
    public bool hasStarted;
    public bool rainbowSpawnStarted;
    public bool firstPlay;
    /// <summary>
    /// Delay between SpawnObject and RainbowModeSpawn ticks; only ResetSpawner and the difficulty
    /// steps assign it, and while it is null the loops yield null and tick every frame.
    /// </summary>
    private WaitForSeconds spawnWait;
    /// <summary>
    /// Names given to StartCoroutine and StopCoroutine must match the method names exactly, and the
    /// string form of StopCoroutine stops only coroutines started with the same string form.
    /// </summary>
    private string spawnObject = "SpawnObject";
    private string hopBoxSpawn = "HopBoxSpawn";
    private string rainbowSpawn = "RainbowModeSpawn";

    [Header("Shield")]
    public GameObject shieldObj;
    public GameObject shieldChildObj;
    public GameObject shieldArrow;
    public Shield shield;
    /// <summary>
    /// Shields spawned this run, capped by maxShieldCount.
    /// </summary>
    private int shieldCount;
    public int maxShieldCount;
    /// <summary>
    /// Cooldown clock that Update advances after a shield spawns; canSpawnShield turns true again
    /// once it reaches maxShieldWaitTime.
    /// </summary>
    private float shieldSpawnTimer;
    public float maxShieldWaitTime;
    private bool canSpawnShield;
    public int shieldScore;

    /// <summary>
    /// Prepares a new run without starting it. It chooses the mode from settings, sets that mode's
    /// start speed, spawn interval and step interval, picks the first state and clears the run
    /// counters.
    /// </summary>
    public void ResetSpawner()
    {
        if (settings.KidsModeEnabled() == false)
        {
            DifficultyLevel.curLevel = DifficultyLevel.Levels.Standard;
            spawnTime = startSpawnTime;
            spawnWait = new WaitForSeconds(spawnTime);
            ObjectSpeed.objSpeed = startSpeed;
            difficultyTimerMax = standardDifficultyTimerMax;

            // A best score of 20 or less takes the first-play path: firstPlay is set and the run
            // opens at ThreatLevel1, from which GetNextGameState goes straight to the Pins bonus.
            // Any higher best score starts on a random first or second threat level.
            if (score.GetHighscore() <= 20)
            {
                firstPlay = true;
                GameStates.curState = GameStates.States.ThreatLevel1;
            }
            else
            {
                firstPlay = false;
                GameStates.curState = GetRandomThreatLevel();
            }
        }
        else
        {
            // Kids mode never takes the first-play path and uses its own start values and step
            // interval.
            DifficultyLevel.curLevel = DifficultyLevel.Levels.Kids;
            spawnTime = kidsStartSpawnTime;
            spawnWait = new WaitForSeconds(spawnTime);
            ObjectSpeed.objSpeed = kidsStartSpeed;
            difficultyTimerMax = kidsDifficultyTimerMax;
            firstPlay = false;
            GameStates.curState = GetRandomThreatLevel();
        }

        // The counters restart so that streaks and bonus rules from the last run don't carry over;
        // canSpawnShield starts true, so the first shield needs no cooldown.
        pinCount = 0;
        coinCount = 0;
        hopBoxCount = 0;
        obstacleCount = 0;
        rainbowCount = 0;
        bonusModeCount = 0;
        shieldCount = 0;
        shieldSpawnTimer = 0;
        canSpawnShield = true;
    }

    /// <summary>
    /// Zeroes the shared speed and stops all three loops by name. A SpawnPinGroup already running
    /// was started from an enumerator, so it keeps going and can still place its second pin.
    /// </summary>
    public void StopSpawning()
    {
        ObjectSpeed.objSpeed = 0;
        hasStarted = false;
        StopCoroutine(spawnObject);
        StopCoroutine(hopBoxSpawn);
        StopCoroutine(rainbowSpawn);
    }

    /// <summary>
    /// Stops the rainbow loop first so that the two loops never spawn together; ResetSpawner is
    /// where spawnWait, the speed and the first state get set for the run.
    /// </summary>
    public void StartSpawning()
    {
        hasStarted = true;
        StopCoroutine(rainbowSpawn);
        StartCoroutine(spawnObject);
    }

    /// <summary>
    /// Standard-mode step, run by Update every difficultyTimerMax seconds. While the speed is above
    /// maxSpeed it drops by speedIncreaseAmount, so the configured values count down toward the
    /// cap, and a step that overshoots is pulled back to the cap on the following step. Example:
    /// speed 6.5, cap 6 and amount 1 give 5.5 now and 6 on the next step. spawnTime shrinks toward
    /// minSpawnTime in the same way, with spawnWait rebuilt each time.
    /// </summary>
    private void IncreaseDifficulty()
    {
        playerController.IncreaseRotateSpeed();

        if (ObjectSpeed.objSpeed > maxSpeed)
        {
            ObjectSpeed.objSpeed -= speedIncreaseAmount;
        }
        else if (ObjectSpeed.objSpeed < maxSpeed)
        {
            ObjectSpeed.objSpeed = maxSpeed;
        }

        if (spawnTime > minSpawnTime)
        {
            spawnTime -= spawnTimeDecreaseAmount;
            spawnWait = new WaitForSeconds(spawnTime);
        }
        else if (spawnTime < minSpawnTime)
        {
            spawnTime = minSpawnTime;
            spawnWait = new WaitForSeconds(spawnTime);
        }

        // Once the interval is down to 0.875 seconds, steps come every 4 seconds; the comparison
        // with standardDifficultyTimerMax means only the first such step makes the switch.
        if (spawnTime <= .875f && difficultyTimerMax == standardDifficultyTimerMax)
        {
            difficultyTimerMax = 4f;
        }
    }

    /// <summary>
    /// Kids version of the step with the kids caps; the step interval stays at
    /// kidsDifficultyTimerMax for the whole run.
    /// </summary>
    private void IncreaseKidsDifficulty()
    {
        playerController.IncreaseRotateSpeed();

        if (ObjectSpeed.objSpeed > kidsMaxSpeed)
        {
            ObjectSpeed.objSpeed -= speedIncreaseAmount;
        }
        else if (ObjectSpeed.objSpeed < kidsMaxSpeed)
        {
            ObjectSpeed.objSpeed = kidsMaxSpeed;
        }

        if (spawnTime > kidsMinSpawnTime)
        {
            spawnTime -= spawnTimeDecreaseAmount;
            spawnWait = new WaitForSeconds(spawnTime);
        }
        else if (spawnTime < kidsMinSpawnTime)
        {
            spawnTime = kidsMinSpawnTime;
            spawnWait = new WaitForSeconds(spawnTime);
        }
    }

    /// <summary>
    /// Chooses the state that follows the current one. While RainbowMode.rainbowActive is set it
    /// returns ThreatLevel1 without rolling. Otherwise one roll from 0 to 99 drives every weighted
    /// branch: roll &gt;= 25 is a 75% chance, roll &gt;= 50 is 50% and roll &gt;= 75 is 25%.
    /// </summary>
    private GameStates.States GetNextGameState()
    {
        GameStates.States newState = GameStates.States.ThreatLevel1;

        if (RainbowMode.rainbowActive == false)
        {
            randomStateDecider = Random.Range(0, 100);

            switch (GameStates.curState)
            {
                case GameStates.States.ThreatLevel1:
                    // The first-play path goes straight to the Pins bonus with a 3-second combo
                    // window.
                    if (firstPlay == true)
                    {
                        newState = GameStates.States.Pins;
                        playerStrike.SetMaxComboTime(3f);
                    }
                    else if(Score.score >= 20)
                    {
                        // From a score of 20 on, the first threat level always advances to the
                        // second.
                        newState = GameStates.States.ThreatLevel2;
                    }
                    else if (randomStateDecider >= 25)
                    {
                        newState = GameStates.States.ThreatLevel1;
                    }
                    else
                    {
                        newState = GetRandomBonusState();
                    }
                    break;
                case GameStates.States.ThreatLevel2:
                    // From 60 points the second level leads to the third 75% of the time and to a
                    // bonus otherwise; below 60 it is even odds between a random level one or two
                    // and a bonus.
                    if(Score.score >= 60)
                    {
                        if (randomStateDecider >= 25)
                        {
                            newState = GameStates.States.ThreatLevel3;
                        }
                        else
                        {
                            newState = GetRandomBonusState();
                        }
                    }
                    else if (randomStateDecider >= 50)
                    {
                        newState = GetRandomThreatLevel();
                    }
                    else
                    {
                        newState = GetRandomBonusState();
                    }
                    break;
                // Level three gives way to a bonus 75% of the time and to level one or two 25% of
                // the time; GetRandomThreatLevel never returns level three, so in this method it
                // is reached only from level two.
                case GameStates.States.ThreatLevel3:
                    if (randomStateDecider >= 75)
                    {
                        newState = GetRandomThreatLevel();
                    }
                    else
                    {
                        newState = GetRandomBonusState();
                    }
                    break;

                // Every bonus run returns to a random level one or two.
                case GameStates.States.Coins:
                    newState = GetRandomThreatLevel();
                    break;
                case GameStates.States.HopBox:
                    newState = GetRandomThreatLevel();
                    break;
                case GameStates.States.Pins:
                    newState = GetRandomThreatLevel();
                    break;
                case GameStates.States.Rainbow:
                    newState = GetRandomThreatLevel();
                    break;
            }
        }

        return newState;
    }

    /// <summary>
    /// Picks the bonus run. Before the first rainbow (bonusModeCount 0) and from 25 points it is
    /// always Pins. Otherwise Random.Range(1, 3) yields 1 or 2, so standard mode gets HopBox or
    /// Coins at even odds and kids mode always gets Coins.
    /// </summary>
    private GameStates.States GetRandomBonusState()
    {
        GameStates.States newState = GameStates.States.ThreatLevel1;
        int randomState = 0;

        if (bonusModeCount <= 0 && Score.score >= 25)
        {
            randomState = 0;
        }
        else
        {
            randomState = Random.Range(1, 3);
        }

        switch (randomState)
        {
            case 0:
                newState = GameStates.States.Pins;
                break;
            case 1:
                switch (DifficultyLevel.curLevel)
                {
                    case DifficultyLevel.Levels.Standard:
                        newState = GameStates.States.HopBox;
                        break;
                    case DifficultyLevel.Levels.Kids:
                        newState = GameStates.States.Coins;
                        break;
                }
                break;
            case 2:
                newState = GameStates.States.Coins;
                break;
        }

        return newState;
    }

    /// <summary>
    /// The integer Random.Range(0, 2) yields only 0 or 1, giving level one or two at even odds.
    /// </summary>
    private GameStates.States GetRandomThreatLevel()
    {
        GameStates.States randomThreatLevel = GameStates.States.ThreatLevel1;
        int threatDecider = Random.Range(0, 2);

        switch (threatDecider)
        {
            case 0:
                randomThreatLevel = GameStates.States.ThreatLevel1;
                break;
            case 1:
                randomThreatLevel = GameStates.States.ThreatLevel2;
                break;
        }

        return randomThreatLevel;
    }

    /// <summary>
    /// Public entry that advances curState; the spawn loops call it when a bonus run finishes.
    /// </summary>
    public void StateTransition()
    {
        GameStates.curState = GetNextGameState();
    }

    /// <summary>
    /// Sets the Rainbow state, starts RainbowModeSpawn and stops the main and hop-box loops. In
    /// standard mode it also tightens the combo window; kids mode leaves the window alone.
    /// </summary>
    public void TransitionToRainbowState()
    {
        GameStates.curState = GameStates.States.Rainbow;
        StartCoroutine(rainbowSpawn);
        StopCoroutine(spawnObject);
        StopCoroutine(hopBoxSpawn);

        // Order matters here: the first-play block below clears firstPlay, so if it ran first,
        // this check would also fire in the same call and decrease the combo time a second time.
        if (firstPlay == false && DifficultyLevel.curLevel == DifficultyLevel.Levels.Standard)
        {
            playerStrike.DecreaseMaxComboTime();
        }

        if(firstPlay == true && DifficultyLevel.curLevel == DifficultyLevel.Levels.Standard)
        {
            // On the first rainbow of a first play, the combo window is set to 1.25 seconds and
            // firstPlay is cleared, which ends the first-play path.
            if(bonusModeCount == 0)
            {
                playerStrike.SetMaxComboTime(1.25f);
                firstPlay = false;
            }
            else
            {
                playerStrike.DecreaseMaxComboTime();
            }
        }

        // Counts rainbows; from the first one on, pin streaks are shorter and the Pins bonus is no
        // longer picked.
        bonusModeCount++;
    }

    /// <summary>
    /// Main loop: one spawn per spawnWait after a 0.7-second start delay. The threat-level branches
    /// pick pins and obstacles at random but cap each streak, so maxPins pins force an obstacle and
    /// maxObstacles obstacles force a pin. The loop never leaves a threat-level state on its own;
    /// that takes a call to StateTransition or TransitionToRainbowState. Rainbow has no case here,
    /// so a tick in that state only waits.
    /// </summary>
    private IEnumerator SpawnObject()
    {
        yield return gameDelay;

        while (true)
        {
            newSpawnPoint = spawnPoints[Random.Range(0, spawnPoints.Length)];

            // Example: with bonusModeCount 0 and a roll of 9, once nine Pin calls have been made
            // the next tick spawns an obstacle and pinCount returns to 0; after a rainbow the
            // streak is only 2 to 4 pins long.
            if(bonusModeCount <= 0)
            {
                maxPins = Random.Range(8, 12);
            }
            else
            {
                maxPins = Random.Range(2, 5);
            }

            switch (GameStates.curState)
            {
                case GameStates.States.ThreatLevel1:
                    if (pinCount >= maxPins)
                    {
                        ThreatLevelOneObstacles(newSpawnPoint);
                        pinCount = 0;
                    }
                    else if (obstacleCount >= maxObstacles)
                    {
                        Pin(newSpawnPoint);
                        // Pin has already added to pinCount, so a forced pin counts toward the
                        // next forced obstacle.
                        obstacleCount = 0;
                    }
                    else if (pinCount < maxPins && obstacleCount < maxObstacles)
                    {
                        int decider = Random.Range(0, 2);
                        switch (decider)
                        {
                            case 0:
                                Pin(newSpawnPoint);
                                break;
                            case 1:
                                ThreatLevelOneObstacles(newSpawnPoint);
                                break;
                        }
                    }
                    break;
                case GameStates.States.ThreatLevel2:
                    if (pinCount >= maxPins)
                    {
                        ThreatLevelTwoObstacles(newSpawnPoint);
                        pinCount = 0;
                    }
                    else if (obstacleCount >= maxObstacles)
                    {
                        Pin(newSpawnPoint);
                        obstacleCount = 0;
                    }
                    else if (pinCount < maxPins && obstacleCount < maxObstacles)
                    {
                        int decider = Random.Range(0, 2);
                        switch(decider)
                        {
                            case 0:
                                Pin(newSpawnPoint);
                            break;
                            case 1:
                                ThreatLevelTwoObstacles(newSpawnPoint);
                            break;
                        }
                    }
                    break;
                case GameStates.States.ThreatLevel3:
                    if (pinCount >= maxPins)
                    {
                        ThreatLevelThreeObstacles(newSpawnPoint);
                        pinCount = 0;
                    }
                    else if (obstacleCount >= maxObstacles)
                    {
                        Pin(newSpawnPoint);
                        obstacleCount = 0;
                    }
                    else if (pinCount < maxPins && obstacleCount < maxObstacles)
                    {
                        int decider = Random.Range(0, 2);
                        switch(decider)
                        {
                            case 0:
                                Pin(newSpawnPoint);
                            break;
                            case 1:
                                ThreatLevelThreeObstacles(newSpawnPoint);
                            break;
                        }
                    }
                    break;
                case GameStates.States.Coins:
                    // The cap is rerolled as 5 or 6 on each tick, so a run places five or six
                    // coins; the tick that ends the run spawns nothing and transitions instead.
                    int coinMax = Random.Range(5, 7);

                    if (coinCount < coinMax)
                    {
                        pooler.SpawnCoins(newSpawnPoint);
                        coinCount++;
                    }
                    else
                    {
                        StateTransition();
                        coinCount = 0;
                    }
                    break;
                case GameStates.States.HopBox:
                    // Hands over to HopBoxSpawn and stops this loop; HopBoxSpawn restarts it, with
                    // its 0.7-second delay, when the hop-box run ends.
                    StartCoroutine(hopBoxSpawn);
                    StopCoroutine(spawnObject);
                    break;
                case GameStates.States.Pins:
                    // Runs 10 or 11 Pin calls, with the cap rerolled each tick, then transitions;
                    // pinCount is cleared as well, so these pins don't force an obstacle right
                    // afterwards.
                    int pinMax = Random.Range(10, 12);
                    if (comboPinCount < pinMax)
                    {
                        Pin(newSpawnPoint);
                        comboPinCount++;
                    }
                    else
                    {
                        StateTransition();
                        comboPinCount = 0;
                        pinCount = 0;
                    }
                    break;
            }
            yield return spawnWait;
        }
    }

    /// <summary>
    /// Spawns hop boxes at spawnPoints[0] every 0.825 seconds while the state is HopBox, with the
    /// cap rerolled as 5 to 7 on each tick, so a run has five to seven boxes. When the run ends,
    /// StateTransition moves curState off HopBox, so the while check fails after the wait and this
    /// coroutine exits.
    /// </summary>
    private IEnumerator HopBoxSpawn()
    {
        while (GameStates.curState == GameStates.States.HopBox)
        {
            int randomMax = Random.Range(5, 8);
            if (hopBoxCount < randomMax)
            {
                pooler.SpawnHopBox(spawnPoints[0]);
                hopBoxCount++;
            }
            else
            {
                StateTransition();
                StartCoroutine(spawnObject);
                hopBoxCount = 0;
            }
            yield return hopBoxWait;
        }
    }

    /// <summary>
    /// Resets the round counters, waits 1.5 seconds, then ticks at spawnWait while the state is
    /// Rainbow. Each round lasts curMaxRainbowCount ticks; after that rainbowMode.StartTransition
    /// is called and the count restarts from 0.
    /// </summary>
    private IEnumerator RainbowModeSpawn()
    {
        rainbowPinCount = 0;
        rainbowCount = 0;
        curMaxRainbowCount = Random.Range(minRainbowCount, maxRainbowCount);
        yield return rainbowStartDelay;

        while (GameStates.curState == GameStates.States.Rainbow)
        {
            Transform newSpawnPoint = spawnPoints[Random.Range(0, spawnPoints.Length)];

            if (rainbowCount < curMaxRainbowCount)
            {
                // Only ticks up to curMaxRainbowCount - 5 spawn anything, and only while
                // RainbowMode.rainbowActive is set. Example: with 20, ticks 0 to 15 can spawn, 16
                // to 19 spawn nothing, and the 21st tick calls StartTransition.
                if (rainbowCount <= (curMaxRainbowCount - 5) && RainbowMode.rainbowActive == true)
                {
                    int decider = 0;

                    // A round has at most three coin-boost pins; before that each tick is even
                    // odds between a pin and coins, and after it each tick spawns coins.
                    if (rainbowPinCount < 3)
                    {
                        decider = Random.Range(0, 2);
                    }
                    else
                    {
                        decider = 1;
                    }

                    switch (decider)
                    {
                        case 0:
                            pooler.SpawnCoinBoostPin(newSpawnPoint);
                            rainbowPinCount++;
                            break;
                        case 1:
                            pooler.SpawnCoins(newSpawnPoint);
                            break;
                    }
                }

                rainbowCount++;
            }
            else
            {
                rainbowMode.StartTransition();
                rainbowCount = 0;
            }

            yield return spawnWait;
        }
    }

    /// <summary>
    /// Spawns either one pin or a group of two at even odds. pinCount rises by one either way, so a
    /// group counts as a single pin for the streak cap.
    /// </summary>
    private void Pin(Transform newSpawnPoint)
    {
        int decider = Random.Range(0, 2);
        switch (decider)
        {
            case 0:
                pooler.SpawnPin(newSpawnPoint);
                break;
            case 1:
                StartCoroutine(SpawnPinGroup(newSpawnPoint, 2));
                break;
        }

        pinCount++;
    }

    /// <summary>
    /// Places the given number of regular pins at one point, 0.3 seconds apart, so they arrive one
    /// behind the other.
    /// </summary>
    private IEnumerator SpawnPinGroup(Transform spawnPoint, int amount)
    {
        for (int i = 0; i < amount; i++)
        {
            pooler.SpawnRegularPin(spawnPoint);
            yield return pinWait;
        }
    }

    /// <summary>
    /// Level-one picker: up to 25 points it rolls 0 to 5, and above that 0 to 6, which adds the
    /// hand. Shields and sauce bottles appear at the chosen spawn point and everything else at
    /// spawnPoints[0]. Kids mode swaps the hop box and sauce bottle for notepads, so a kids roll of
    /// 0 to 5 gives a notepad three times in six.
    /// </summary>
    private void ThreatLevelOneObstacles(Transform newSpawnPoint)
    {
        int random = 0;
        if (Score.score <= 25)
        {
            random = Random.Range(0, 6);
        }
        else
        {
            random = Random.Range(0, 7);
        }

        switch (random)
        {
            case 0:
                pooler.SpawnObstaclePair(spawnPoints[0]);
                break;
            case 1:
                pooler.SpawnDoubleObstacles(spawnPoints[0]);
                break;
            case 2:
                pooler.SpawnNotepad(spawnPoints[0]);
                break;
            case 3:
                switch(DifficultyLevel.curLevel)
                {
                    case DifficultyLevel.Levels.Standard:
                        pooler.SpawnHopBox(spawnPoints[0]);
                        break;
                    case DifficultyLevel.Levels.Kids:
                        pooler.SpawnNotepad(spawnPoints[0]);
                        break;
                }
                break;
            case 4:
                SpawnShield(newSpawnPoint);
                break;
            case 5:
                switch(DifficultyLevel.curLevel)
                {
                    case DifficultyLevel.Levels.Standard:
                        pooler.SpawnSauceBottle(newSpawnPoint);
                        break;
                    case DifficultyLevel.Levels.Kids:
                        pooler.SpawnNotepad(spawnPoints[0]);
                        break;
                }
                break;
            case 6:
                pooler.SpawnHand(spawnPoints[0]);
                break;
        }

        // Counted even when SpawnShield falls back to a pin, in which case pinCount and
        // obstacleCount both rise.
        obstacleCount++;
    }

    /// <summary>
    /// Level-two picker, rolling 0 to 6; in kids mode the hop box becomes a popcorn box and the
    /// sauce bottle becomes a notepad.
    /// </summary>
    private void ThreatLevelTwoObstacles(Transform newSpawnPoint)
    {
        int random = Random.Range(0, 7);

        switch (random)
        {
            case 0:
                pooler.SpawnDonut(spawnPoints[0]);
                break;
            case 1:
                pooler.SpawnTripleObstacle(spawnPoints[0]);
                break;
            case 2:
                switch(DifficultyLevel.curLevel)
                {
                    case DifficultyLevel.Levels.Standard:
                        pooler.SpawnHopBox(spawnPoints[0]);
                        break;
                    case DifficultyLevel.Levels.Kids:
                        pooler.SpawnPopcornBox(spawnPoints[0]);
                        break;
                }
                break;
            case 3: 
                pooler.SpawnPopcornBox(spawnPoints[0]);
                break;
            case 4:
                pooler.SpawnBigDonut(spawnPoints[0]);
                break;
            case 5:
                SpawnShield(newSpawnPoint);
                break;
            case 6:
                 switch(DifficultyLevel.curLevel)
                {
                    case DifficultyLevel.Levels.Standard:
                        pooler.SpawnSauceBottle(newSpawnPoint);
                        break;
                    case DifficultyLevel.Levels.Kids:
                        pooler.SpawnNotepad(spawnPoints[0]);
                        break;
                }
                break;
        }

        obstacleCount++;
    }

    /// <summary>
    /// Level-three picker, rolling 0 to 7; only the launch pad, bowling shoe, shield and sauce
    /// bottle use the chosen spawn point.
    /// </summary>
    private void ThreatLevelThreeObstacles(Transform newSpawnPoint)
    {
        int random = Random.Range(0, 8);

        switch (random)
        {
            case 0:
                pooler.SpawnBigDonut(spawnPoints[0]);
                break;
            case 1:
                pooler.SpawnDonut(spawnPoints[0]);
                break;
            case 2:
                pooler.SpawnTripleObstacle(spawnPoints[0]);
                break;
            case 3:
                pooler.SpawnDoubleObstacles(spawnPoints[0]);
                break;
            case 4:
                pooler.SpawnLaunchPad(newSpawnPoint);
                break;
            case 5:
                pooler.SpawnBowlingShoe(newSpawnPoint);
                int spawnRandom = Random.Range(0, 100);
                // Half the time, a shoe on a side point also gets a pin on the opposite side
                // point; skipping spawnPoints[0] keeps GetAlternativePosition from being asked for
                // a point it has no pair for.
                if (spawnRandom >= 50 && newSpawnPoint != spawnPoints[0])
                {
                    pooler.SpawnPin(GetAlternativePosition(newSpawnPoint));
                }
                break;
            case 6:
                SpawnShield(newSpawnPoint);
                break;
            case 7:
                 switch(DifficultyLevel.curLevel)
                {
                    case DifficultyLevel.Levels.Standard:
                        pooler.SpawnSauceBottle(newSpawnPoint);
                        break;
                    case DifficultyLevel.Levels.Kids:
                        pooler.SpawnNotepad(spawnPoints[0]);
                        break;
                }
                break;
        }

        obstacleCount++;
    }

    /// <summary>
    /// Swaps spawnPoints[1] and spawnPoints[2]; returns null for any other point.
    /// </summary>
    private Transform GetAlternativePosition(Transform curSpawnPoint)
    {
        Transform newTransform = null;

        if(curSpawnPoint == spawnPoints[1])
        {
            newTransform = spawnPoints[2];
        }
        else if (curSpawnPoint == spawnPoints[2])
        {
            newTransform = spawnPoints[1];
        }

        return newTransform;
    }

    /// <summary>
    /// Places the single scene shield object and falls back to a pin whenever a shield can't spawn.
    /// A shield needs canSpawnShield, enough score, no shield in use or on the field, and fewer
    /// than maxShieldCount already spawned. A successful spawn blocks further shields until the
    /// cooldown in Update re-arms canSpawnShield.
    /// </summary>
    private void SpawnShield(Transform newSpawnPoint)
    {
        if (canSpawnShield == true && Score.score >= shieldScore)
        {
            if (shield.isShieldActive == false && shieldObj.activeInHierarchy == false && shieldCount < maxShieldCount)
            {
                shieldObj.transform.position = newSpawnPoint.position;
                // The arrow is shown only while shield.isFirstShield is set.
                shieldArrow.SetActive(shield.isFirstShield);
                shieldChildObj.SetActive(true);
                shieldObj.SetActive(true);
                shieldCount++;
                canSpawnShield = false;
                shieldSpawnTimer = 0;
            }
            else
            {
                Pin(newSpawnPoint);
            }

        }
        else
        {
            Pin(newSpawnPoint);
        }
    }

    /// <summary>
    /// Does nothing until spawning has started; then it runs the difficulty timer and the shield
    /// cooldown.
    /// </summary>
    private void Update()
    {
        if (hasStarted == true)
        {
            difficultyTimer += Time.deltaTime;

            if (difficultyTimer >= difficultyTimerMax)
            {
                switch (DifficultyLevel.curLevel)
                {
                    case DifficultyLevel.Levels.Standard:
                        IncreaseDifficulty();
                        break;
                    case DifficultyLevel.Levels.Kids:
                        IncreaseKidsDifficulty();
                        break;
                }

                // The timer returns to 0 rather than having the interval subtracted, so any
                // overshoot within a frame is dropped.
                difficultyTimer = 0f;
            }

            // The cooldown runs only after at least one shield has spawned, while more are still
            // allowed, while no shield is active and while shields are blocked. It pauses during
            // an active shield and keeps its progress, since only SpawnShield sets it back to 0.
            if (shieldCount > 0 && shieldCount < maxShieldCount && shield.isShieldActive == false
                && canSpawnShield == false)
            {
                shieldSpawnTimer += Time.deltaTime;
                if (shieldSpawnTimer >= maxShieldWaitTime)
                {
                    canSpawnShield = true;
                }
            }

        }
    }
}
