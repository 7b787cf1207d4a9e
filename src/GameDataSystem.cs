/*
 * Reads and writes the player's saved progress through a PlayerPrefsSystem: unlocked levels and
 * locks, ranks and highscores for normal and bonus levels, purchased upgrades, coin counts and the
 * chosen input device. Indexed values live in pools. Every accessor looks its pool up by the ref's
 * name, turns the index into an entry name, then gets or sets that entry. Only SetLockUnlocked,
 * CheckLevels and Save call SavePlayerPrefs, so other changes need a later Save. The current-level
 * helpers depend on CurrentLevelId and CurrentLevelIsBonus being set first.
 */
using ZalveTec.Systems;
using UnityEngine;
using ZalveTec.Utils;

public class GameDataSystem : CBSystem
{
    /// <summary>
    /// A single entry that holds the input device as its enum int value.
    /// </summary>
    public PlayerPrefsEntryRef InputDeviceRef;
    public PlayerPrefsSystem PlayerPrefsSystem;

    /// <summary>
    /// Each pool ref names a pool with one entry per index, and the pool is looked up by this name
    /// on every call.
    /// </summary>
    public PlayerPrefsPoolRef LockUnlockedPoolRef;
    public PlayerPrefsPoolRef LevelUnlockedPoolRef;
    public PlayerPrefsPoolRef LevelRankPoolRef;
    public PlayerPrefsPoolRef LevelHighscorePoolRef;

    /// <summary>
    /// Bonus levels keep rank and highscore in pools of their own, so bonus level 2 and normal
    /// level 2 never share an entry.
    /// </summary>
    public PlayerPrefsPoolRef BonusLevelRankPoolRef;
    public PlayerPrefsPoolRef BonusLevelHighscorePoolRef;

    public PlayerPrefsPoolRef MultiplierUpgradePoolRef;
    public PlayerPrefsPoolRef RocketUpgradePoolRef;

    /// <summary>
    /// The two coin counts are separate entries, and nothing here keeps them in step.
    /// </summary>
    public PlayerPrefsEntryRef CoinRef;
    public PlayerPrefsEntryRef GlobalCoinRef;

    /// <summary>
    /// These fields are set from outside, and the GetCurrent and SetCurrent methods use the level
    /// id and bonus flag to choose the entry they touch.
    /// </summary>
    [ReadOnly]
    public int CurrentGalaxy;
    [ReadOnly]
    public int CurrentLevelId;
    [ReadOnly]
    public bool CurrentLevelIsBonus = false;

    public delegate void UnlockLevelDelegate(int i);
    /// <summary>
    /// Raised after the level's flag is set, with the level index, and skipped by the null check
    /// when there are no subscribers.
    /// </summary>
    public event UnlockLevelDelegate OnUnlockLevel;

    public delegate void UnlockLockDelegate(int i);
    public event UnlockLockDelegate OnUnlockLock;

    public bool IsLevelUnlocked(int i)
    {
        PlayerPrefsPool pool = this.PlayerPrefsSystem.GetPool(this.LevelUnlockedPoolRef.name);

        string levelName = pool.GetEntryName(i);

        return this.PlayerPrefsSystem.GetBool(levelName);
    }

    public bool IsLockUnlocked(int i)
    {
        PlayerPrefsPool pool = this.PlayerPrefsSystem.GetPool(this.LockUnlockedPoolRef.name);

        string lockName = pool.GetEntryName(i);

        return this.PlayerPrefsSystem.GetBool(lockName);
    }

    /// <summary>
    /// Unlocks each still-locked level whose previous level has a rank of 1 or more, then saves
    /// once. Example: with ranks [2, 0, 0], level 1 unlocks because level 0 has rank 2, while level
    /// 2 stays locked because level 1 has rank 0.
    /// </summary>
    public void CheckLevels()
    {
        PlayerPrefsPool pool = this.PlayerPrefsSystem.GetPool(this.LevelUnlockedPoolRef.name);

        for (int i = 0; i < pool.Length; i++)
        {
            bool levelIsUnlocked = this.PlayerPrefsSystem.GetBool(pool.GetEntryName(i));

            if (!levelIsUnlocked)
            {
                int previousLevelRank = this.GetLevelRank(i - 1);

                if (previousLevelRank >= 1)
                {
                    // This raises OnUnlockLevel for each level it unlocks, before the single save
                    // below.
                    this.SetLevelUnlocked(i);
                }
            }
        }

        // SetLevelUnlocked does not save, so this one call writes every unlock made in the loop.
        this.PlayerPrefsSystem.SavePlayerPrefs();
    }

    public void CheckLocks()
    {
        
    }

    /// <summary>
    /// C# enum casts accept any int, so a stored number outside the enum comes back as an unnamed
    /// InputDevice value, and TutorialLoader's default branch covers that case.
    /// </summary>
    public InputDevice GetInputDevice()
    {
        int index = this.PlayerPrefsSystem.GetInt(this.InputDeviceRef.name);

        return (InputDevice) index;
    }

    public int GetCurrentLevelRank()
    {
        return this.GetLevelRank(this.CurrentLevelId, this.CurrentLevelIsBonus);
    }

    public float GetCurrentLevelHighscore()
    {
        return this.GetLevelHighscore(this.CurrentLevelId, this.CurrentLevelIsBonus);
    }

    /// <summary>
    /// The bonusLevel flag chooses between the normal and bonus rank pools, and the index is
    /// resolved inside the chosen pool.
    /// </summary>
    public int GetLevelRank(int i, bool bonusLevel = false)
    {
        PlayerPrefsPool levelPool;

        if (!bonusLevel)
        {
            levelPool = this.PlayerPrefsSystem.GetPool(this.LevelRankPoolRef.name);
        }
        else
        {
            levelPool = this.PlayerPrefsSystem.GetPool(this.BonusLevelRankPoolRef.name);
        }

        return this.PlayerPrefsSystem.GetInt(levelPool.GetEntryName(i));
    }

    public float GetLevelHighscore(int i, bool bonusLevel = false)
    {
        PlayerPrefsPool levelPool;

        if (!bonusLevel)
        {
            levelPool = this.PlayerPrefsSystem.GetPool(this.LevelHighscorePoolRef.name);
        }
        else
        {
            levelPool = this.PlayerPrefsSystem.GetPool(this.BonusLevelHighscorePoolRef.name);
        }

        return this.PlayerPrefsSystem.GetFloat(levelPool.GetEntryName(i));
    }

    public bool GetMultiplierUpgrade(int i)
    {
        PlayerPrefsPool pool = this.PlayerPrefsSystem.GetPool(this.MultiplierUpgradePoolRef.name);

        return this.PlayerPrefsSystem.GetBool(pool.GetEntryName(i));
    }

    public bool GetRocketUpgrade(int i)
    {
        PlayerPrefsPool pool = this.PlayerPrefsSystem.GetPool(this.RocketUpgradePoolRef.name);

        return this.PlayerPrefsSystem.GetBool(pool.GetEntryName(i));
    }

    public int GetCoinCount()
    {
        return this.PlayerPrefsSystem.GetInt(this.CoinRef.name);
    }

    public int GetGlobalCoinCount()
    {
        return this.PlayerPrefsSystem.GetInt(this.GlobalCoinRef.name);
    }

    /// <summary>
    /// This only sets the value; Save has to be called to store it.
    /// </summary>
    public void SetInputDevice(InputDevice inputDevice)
    {
        Debug.Log(inputDevice);
        this.PlayerPrefsSystem.SetInt(this.InputDeviceRef.name, (int)inputDevice);
    }

    /// <summary>
    /// Unlike SetLockUnlocked this does not save, which lets CheckLevels make all its unlocks and
    /// then write them in one call.
    /// </summary>
    public void SetLevelUnlocked(int i)
    {
        PlayerPrefsPool pool = this.PlayerPrefsSystem.GetPool(this.LevelUnlockedPoolRef.name);

        string levelName = pool.GetEntryName(i);

        this.PlayerPrefsSystem.SetBool(levelName, true);

        if (this.OnUnlockLevel != null)
        {
            this.OnUnlockLevel(i);
        }
    }

    /// <summary>
    /// Saves before raising OnUnlockLock, so handlers run after the unlock has been stored.
    /// </summary>
    public void SetLockUnlocked(int i)
    {
        PlayerPrefsPool pool = this.PlayerPrefsSystem.GetPool(this.LockUnlockedPoolRef.name);

        string lockName = pool.GetEntryName(i);

        this.PlayerPrefsSystem.SetBool(lockName, true);
        this.PlayerPrefsSystem.SavePlayerPrefs();

        if (this.OnUnlockLock != null)
        {
            this.OnUnlockLock(i);
        }
    }

    /// <summary>
    /// The rank is written as given, with no comparison to the stored value.
    /// </summary>
    public void SetCurrentLevelRank(int rank)
    {
        if (this.CurrentLevelIsBonus)
        {
            this.SetBonusLevelRank(this.CurrentLevelId, rank);
        }
        else
        {
            this.SetLevelRank(this.CurrentLevelId, rank);
        }
    }

    void SetLevelRank(int i, int rank)
    {
        PlayerPrefsPool levelPool = this.PlayerPrefsSystem.GetPool(this.LevelRankPoolRef.name);

        this.PlayerPrefsSystem.SetInt(levelPool.GetEntryName(i), rank);
    }

    void SetBonusLevelRank(int i, int rank)
    {
        PlayerPrefsPool levelPool = this.PlayerPrefsSystem.GetPool(this.BonusLevelRankPoolRef.name);

        this.PlayerPrefsSystem.SetInt(levelPool.GetEntryName(i), rank);
    }

    /// <summary>
    /// The score overwrites the stored highscore even when it is lower.
    /// </summary>
    public void SetCurrentLevelHighscore(float score)
    {
        if (this.CurrentLevelIsBonus)
        {
            this.SetBonusLevelHighscore(this.CurrentLevelId, score);
        }
        else
        {
            this.SetLevelHighscore(this.CurrentLevelId, score);
        }
    }

    void SetLevelHighscore(int i, float score)
    {
        PlayerPrefsPool levelPool = this.PlayerPrefsSystem.GetPool(this.LevelHighscorePoolRef.name);

        this.PlayerPrefsSystem.SetFloat(levelPool.GetEntryName(i), score);
    }

    void SetBonusLevelHighscore(int i, float score)
    {
        PlayerPrefsPool levelPool = this.PlayerPrefsSystem.GetPool(this.BonusLevelHighscorePoolRef.name);

        this.PlayerPrefsSystem.SetFloat(levelPool.GetEntryName(i), score);
    }

    public void SetMultiplierUpgrade(int i, bool purchased)
    {
        PlayerPrefsPool pool = this.PlayerPrefsSystem.GetPool(this.MultiplierUpgradePoolRef.name);

        this.PlayerPrefsSystem.SetBool(pool.GetEntryName(i), purchased);
    }

    public void SetRocketUpgrade(int i, bool purchased)
    {
        PlayerPrefsPool pool = this.PlayerPrefsSystem.GetPool(this.RocketUpgradePoolRef.name);

        this.PlayerPrefsSystem.SetBool(pool.GetEntryName(i), purchased);
    }

    public void SetCoinCount(int coinCount)
    {
        this.PlayerPrefsSystem.SetInt(this.CoinRef.name, coinCount);
    }

    public void SetGlobalCoinCount(int coinCount)
    {
        this.PlayerPrefsSystem.SetInt(this.GlobalCoinRef.name, coinCount);
    }

    /// <summary>
    /// Writes the changes left by setters that do not save on their own.
    /// </summary>
    public void Save()
    {
        this.PlayerPrefsSystem.SavePlayerPrefs();
    }
}
