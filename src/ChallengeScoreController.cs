/*
 * Tracks challenge-mode scores per level id: MedalTimes maps a time to the best medal whose
 * threshold it beats, MedalCount tallies medals cumulatively, and the ChallengeScoreController
 * singleton holds best times in seconds, the current run's times and each level's version. Times
 * enter from save data through SetTimes or LoadLevelInformation, are changed by SetLevelScore,
 * ClearAllLevelScores or CheckSaveVersions, and go back through StoreLevelInformation. A stored -1
 * marks a cleared level, which GetLevelScore reports as null and CountMedals skips. Initialize
 * must run before the run-time methods, since only it creates thisChallengeRunTimes.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;


/// <summary>
/// Medal thresholds for one level, read as XML elements and compared against times in the same unit
/// as the scores passed in.
/// </summary>
public class MedalTimes
{
    [XmlElement]
    public float bronze;
    [XmlElement]
    public float silver;
    [XmlElement]
    public float gold;
    [XmlElement]
    public float platinum;
    [XmlElement]
    public float prismatic;

    /// <summary>
    /// Checks from the fastest tier down, and the first threshold strictly above the time wins;
    /// with prismatic 15, platinum 20, gold 30, silver 45, bronze 60, a time of 25 gives gold and
    /// exactly 30 gives silver. Zero or negative times, including the cleared marker -1, give none.
    /// </summary>
    public MedalType GetMedalType(float time)
    {
        if (time <= 0)
            return MedalType.none;
        if (time < this.prismatic)
            return MedalType.prismatic;
        if (time < this.platinum)
            return MedalType.platinum;
        if (time < this.gold)
            return MedalType.gold;
        if (time < this.silver)
            return MedalType.silver;
        if (time < this.bronze)
            return MedalType.bronze;
        return MedalType.none;
    }

    /// <summary>
    /// Null gives none, but unlike the float overload a negative value is not rejected and is
    /// compared against the thresholds like any other.
    /// </summary>
    public MedalType GetMedalType(float? time)
    {
        if (!time.HasValue)
            return MedalType.none;
        if (time.Value < this.prismatic)
            return MedalType.prismatic;
        if (time.Value < this.platinum)
            return MedalType.platinum;
        if (time.Value < this.gold)
            return MedalType.gold;
        if (time.Value < this.silver)
            return MedalType.silver;
        if (time.Value < this.bronze)
            return MedalType.bronze;
        return MedalType.none;
    }

    /// <summary>
    /// Counts are cumulative: a time earning a tier also adds one to every lower tier, so 25 with
    /// the thresholds above adds one each to Gold, Silver and Bronze. Null or a time not below
    /// bronze adds nothing, and negatives are not filtered here, which is why CountMedals skips
    /// them first.
    /// </summary>
    public void AddMedalCountByTime(float? time, ref MedalCount currentCount)
    {
        if (time.HasValue)
        {
            if (time.Value < this.prismatic)
            {
                currentCount.Prismatic++;
                currentCount.Platinum++;
                currentCount.Gold++;
                currentCount.Silver++;
                currentCount.Bronze++;
            }
            else if (time.Value < this.platinum)
            {
                currentCount.Platinum++;
                currentCount.Gold++;
                currentCount.Silver++;
                currentCount.Bronze++;
            }
            else if (time.Value < this.gold)
            {
                currentCount.Gold++;
                currentCount.Silver++;
                currentCount.Bronze++;
            }
            else if (time.Value < this.silver)
            {
                currentCount.Silver++;
                currentCount.Bronze++;
            }
            else if (time.Value < this.bronze)
            {
                currentCount.Bronze++;
            }
        }
    }
}

/*-----------------------------------------------------------------------------------------------------*/
public class MedalCount
{
    public int Bronze;
    public int Silver;
    public int Gold;
    public int Platinum;
    public int Prismatic;

    public override string ToString()
    {
        return "Bronze: " + Bronze + ", Silver: " + Silver + ", Gold: " + Gold + ", Platinum: " +
            Platinum + " Prismatic: " + Prismatic;
    }

    /// <summary>
    /// Sums all five counters, so one gold level contributes 3; a total of 16 gives 16 / 128 * 100
    /// = 12.5.
    /// </summary>
    public float AsPercentage()
    {
        return ((this.Bronze + this.Silver + this.Gold + this.Platinum + this.Prismatic) / 128.0f) * 100.0f;
    }
}

/*-----------------------------------------------------------------------------------------------------*/

public class ChallengeScoreController : SingletonBase<ChallengeScoreController>
{
	#region Member Variables and Properties
	
	/// <summary>
	/// Best time per level id in seconds; -1 means the score was cleared.
	/// </summary>
	private Dictionary<int, float> challengeModeTimes;
    /// <summary>
    /// Times from the current run keyed by level id; replaying a level overwrites its entry rather
    /// than adding to it.
    /// </summary>
    private Dictionary<int, float> thisChallengeRunTimes;
    /// <summary>
    /// Level version recorded when each score was set, compared against the live version in
    /// CheckSaveVersions.
    /// </summary>
    private Dictionary<int, int> challengeModeLevelVersion;

    public Dictionary<int, float> ThisChallengeRunTimes
    {
        get
        {
            return thisChallengeRunTimes;
        }
    }


	#endregion
	#region Public Methods

    public void ClearAllLevelScores()
    {
        Debug.Log("Clearing all level scores");
        string[] levels = ChallengeLevelManager.GetAllLevelSystemNames();
        foreach (string level in levels)
        {
            // The indexer set adds the entry if it is missing, so every known level ends up
            // holding -1 afterwards.
            this.challengeModeTimes[ChallengeLevelManager.GetLevelFromSysName(level).id] = -1;
        }

        // Puts the cleared times into the save data and saves them.
        this.StoreLevelInformation();
    }

    /// <summary>
    /// Replaces all best times with the save data's integer values scaled by 0.001, so 45250
    /// becomes 45.25 seconds. Calling Initialize here also resets the run times and versions.
    /// </summary>
    public void SetTimes(SaveData saveData)
    {
        if (this.challengeModeTimes == null)
            this.Initialize();

        this.challengeModeTimes.Clear();
        foreach (KeyValuePair<int, int> pair in saveData.HighScores)
        {
            this.challengeModeTimes.Add(pair.Key, (pair.Value * 0.001f));
        }
    }

    public void SaveCurrentLevelRunTime(float currentScoreInSeconds)
    {
        // Throws if Initialize has not created the run dictionary.
        ThisChallengeRunTimes[ChallengeLevelManager.GetCurrentLevelID()] = currentScoreInSeconds;
    }

    public void StoreGhostRecord(GhostPlayerManager ghostPlayerManager, float score)
    {
        // Variable is 150 to account for rubber banding.
        if ((score < 150.0f) && SteamUser.IsOnline())
        {
            Debug.Log("Got high score. Recording a ghost now...");
            // You beat a ghost! Save it for all of the world to see!
            ghostPlayerManager.WriteReplay();
        }

    }

    public void ClearThisChallengeRun()
    {
        this.thisChallengeRunTimes.Clear();
    }

    /// <summary>
    /// Sums every level time of the current run; an empty run gives TimeSpan.Zero.
    /// </summary>
    public TimeSpan GetThisRunTotalSeconds()
    {
        float timeInSeconds = 0;
        foreach (KeyValuePair<int, float> pair in thisChallengeRunTimes)
        {
            timeInSeconds += pair.Value;
        }

        return TimeSpan.FromSeconds(timeInSeconds);
    }

    public float GetThisRunTotalSecondsInFloat()
    {
        float timeInSeconds = 0;
        foreach (KeyValuePair<int, float> pair in thisChallengeRunTimes)
        {
            timeInSeconds += pair.Value;
        }

        return timeInSeconds;
    }

    /// <summary>
    /// Overwrites the stored time without comparing it with the existing best, records the level's
    /// current version, and saves immediately.
    /// </summary>
    public void SetLevelScore(int _levelID, float _timeInSeconds, bool useLeaderboad = true)
    {
        Debug.Log("New score, Beginning SetLevelScore in PlayerOptions. Setting " + _levelID + " to " + _timeInSeconds);
   
        this.challengeModeTimes[_levelID] = _timeInSeconds;
        this.challengeModeLevelVersion[_levelID] = ChallengeLevelManager.GetLevelFromID(_levelID).version;
        this.StoreLevelInformation();
   }

    void Awake()
    {
    }


    public float? GetLevelScore(int _levelID)
    {
        float? score = null;
        if (challengeModeTimes.ContainsKey(_levelID))
        {
            score = challengeModeTimes[_levelID];
            // Both a missing entry and the cleared marker -1 come back as null; other negative
            // values are returned as they are.
            if (score == -1)
                score = null;
        }
        return score;
    }

    public float? GetCurrentLevelScore()
    {
        return GetLevelScore(ChallengeLevelManager.CurrentLevelInformation.id);
    }


    public void CacheChallengeModeTimes()
    {
        string[] levelNames = ChallengeLevelManager.GetAllLevelSystemNames();

        // Must come first, because CountMedals reads the dictionary this assigns.
        this.LoadLevelInformation(levelNames);
        this.CountMedals();
    }

    public void LoadLevelInformation(string[] _levelNames)
    {
        // Replaces the dictionary references with those from the save data, discarding whatever
        // Initialize or SetTimes set.
        this.challengeModeTimes = UserSaving.GameSaveData.GetHighScoreFloats();
        this.challengeModeLevelVersion = UserSaving.GameSaveData.LevelVersions;
    }

    /// <summary>
    /// Goes through every known level, skips levels with no entry or a negative time, and adds each
    /// remaining time to a single running tally.
    /// </summary>
    public MedalCount CountMedals()
    {
        IEnumerable<ChallengeLevelStoredData> enumerable = ChallengeLevelManager.GetAllLevels();
        MedalCount currentCount = new MedalCount();
        foreach (ChallengeLevelStoredData level in enumerable)
        {
            if (challengeModeTimes.ContainsKey(level.id))
            {
                float? time = challengeModeTimes[level.id];

                // if this comes back null or if this comes back negative
                if (!time.HasValue || time.Value < 0)
                    continue;

                level.medalTimes.AddMedalCountByTime(time, ref currentCount);
            }
        }
        return currentCount;
    }

    public void StoreLevelInformation()
    {
        // Writes the float times into the save data and then persists it, so callers need only
        // change challengeModeTimes first.
        UserSaving.GameSaveData.SetHighScoresFromFloats(this.challengeModeTimes);
        UserSaving.Save();
    }

    /// <summary>
    /// Returns the time of the level group record, or TimeSpan.Zero if it hasn't been set yet.
    /// </summary>
    /// <param name="groupTitle">The level group title. IE: "hightech", "combat", etc.</param>
    public TimeSpan GetGroupRecord(string groupTitle)
    {
        // Returns a TimeSpan of the group record, or TimeSpan.Zero if the player doesn't have a record yet.
        float timeAsFloat = PlayerPrefs.GetFloat(groupTitle);
        // PlayerPrefs.GetFloat returns 0 for an unknown key, which yields TimeSpan.Zero; the clamp
        // keeps a negative stored value from producing a negative span.
        return TimeSpan.FromSeconds(Mathf.Clamp(timeAsFloat, 0, float.MaxValue));
    }

    public float GetTimeFromLevel(int _levelID)
    {
        // Throws KeyNotFoundException for an unknown level and returns a stored -1 as it is,
        // unlike GetLevelScore.
        return this.challengeModeTimes[_levelID];
    }
    #endregion
    #region Private Methods


    void Start()
    {
    }

    #endregion

    public void Initialize()
    {
        // Creates fresh empty dictionaries, so calling it again discards the current run as well
        // as all loaded scores.
        this.thisChallengeRunTimes = new Dictionary<int, float>();
        this.challengeModeTimes = new Dictionary<int, float>();
        this.challengeModeLevelVersion = new Dictionary<int, int>();
    }

    public void CheckSaveVersions()
    {
        IEnumerable<ChallengeLevelStoredData> enumerable = ChallengeLevelManager.GetAllLevels();
        foreach (ChallengeLevelStoredData level in enumerable)
        {
            // Only versions above 0 are checked, so levels with no recorded version or version 0
            // keep their score.
            if (this.challengeModeLevelVersion.ContainsKey(level.id) && this.challengeModeLevelVersion[level.id] > 0
                && level.version != this.challengeModeLevelVersion[level.id])
            {
                // Stores -1, sets the recorded version to the current one and saves once per
                // changed level; a stored version 2 against live version 3 leaves time -1 and
                // version 3.
                this.SetLevelScore(level.id, -1, false);
            }
        }
    }
}
