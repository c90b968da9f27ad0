/*
 * Holds the live match state: the local player's head sheep, the other head sheep, and a ranking
 * of all of them. StartSortingRankInfoList builds one rank record per other sheep, appends the
 * local player's record last, and starts a one-second looping timer. Each tick copies flock counts
 * and death flags from the entities and re-sorts. EndSortingRankInfoList stops the timer, sorts
 * once more and adds the rank bonuses. RecordFlockDeath stamps a death order and a killer on a
 * record and sends kill messages. Start must run before the sort or RecordFlockDeath, because both
 * read lists it creates.
 */
using System.Collections.Generic;
using lygame;
using Timers;
using UnityEngine;
using UnityEngine.Events;

public class RuntimeData : Singleton<RuntimeData>
{
    public bool IsLookAd;
    public int LocalPlayerKillCount { get; private set; }
    public InGameRankInfo PlayerInGameRankInfo { get; private set; }
    public List<InGameRankInfo> SortedRankInfoList { get; private set; }
    public bool IsPlayerDead { get; private set; }

    /// <summary>
    /// Bonus by final position: index 0 is first place. CalculateFinalScore indexes this list by
    /// position, so it needs at least as many entries as there are ranked records; here there are
    /// ten.
    /// </summary>
    public List<int> RankScoreBonusRule = new List<int>()
    {
        5, 4, 3, 2, 2, 1, 1, 0, -1, -2
    };

    public HeadSheepActorEntity PlayerHeadSheepActorEntity;

    public List<HeadSheepActorEntity> OtherHeadSheepActorEntities = new List<HeadSheepActorEntity>();

    /// <summary>
    /// A reused buffer holding the killer and victim records sent with "Active_KillRobotInfo". The
    /// same list instance is sent every time and is cleared on the next death.
    /// </summary>
    private List<InGameRankInfo> players = new List<InGameRankInfo>();

    public GameUserInfo LocalUserInfo
    {
        get
        {
            return LyGameRank.getSelfInfo(NetworkConfig.GAMEID);
        }
    }

    public override void OnSingletonInit()
    {
    }

    /// <summary>
    /// Code 1 gives true and code 2 gives false; any other code is a coin flip, because the int
    /// Random.Range excludes its maximum and so returns only 1 or 2.
    /// </summary>
    private bool GetSexInfo(int sexCode = 0)
    {
        if (sexCode == 1)
        {
            return true;
        }

        if (sexCode == 2)
        {
            return false;
        }

        int result = UnityEngine.Random.Range(1, 3);
        if (result == 1)
        {
            return true;
        }

        return false;
    }
    
    /// <summary>
    /// Linear search by name that returns the first match, or null when no record has that name.
    /// </summary>
    private InGameRankInfo FindInGameRankInfo(string playerName)
    {
        for (int i = 0; i < SortedRankInfoList.Count; i++)
        {
            if (SortedRankInfoList[i].PlayerName == playerName)
            {
                return SortedRankInfoList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Pairs records with entities by index: _rawRankInfoList[i] must belong to
    /// OtherHeadSheepActorEntities[i], and the last entry must be the local player's record.
    /// </summary>
    private void AcquireFlockData()
    {
        PlayerInGameRankInfo.FlockNum = PlayerHeadSheepActorEntity.FlockNum;
        PlayerInGameRankInfo.IsDead = PlayerHeadSheepActorEntity.IsDie;

        for (int i = 0; i < OtherHeadSheepActorEntities.Count; i++)
        {
            _rawRankInfoList[i].FlockNum = OtherHeadSheepActorEntities[i].FlockNum;
            _rawRankInfoList[i].IsDead = OtherHeadSheepActorEntities[i].IsDie;
        }

        // That last entry is the same object as PlayerInGameRankInfo, so these writes keep the
        // values set above.
        _rawRankInfoList[_rawRankInfoList.Count - 1].FlockNum = PlayerInGameRankInfo.FlockNum;
        _rawRankInfoList[_rawRankInfoList.Count - 1].IsDead = PlayerInGameRankInfo.IsDead;

        // A fresh list of the same record objects, so sorting it leaves the raw order intact,
        // while field changes are shared by both lists.
        SortedRankInfoList = new List<InGameRankInfo>(_rawRankInfoList);
        for (int i = 0; i < SortedRankInfoList.Count; i++)
        {
            if (SortedRankInfoList[i].PlayerName == PlayerInGameRankInfo.PlayerName)
            {
                // The player's record is shared, so this reads the rank from the previous sort;
                // before any sort it is still 0.
                PlayerInGameRankInfo.RankNum = SortedRankInfoList[i].RankNum;
                break;
            }
        }
    }
    
    /// <summary>
    /// Two bubble-sort passes. The first orders records by flock count, highest first. The second
    /// moves living records (DeathOrder 0) ahead of dead ones and puts later deaths ahead of
    /// earlier ones, while living records keep their flock order. Example: A alive with 50, B dead
    /// first, C dead second gives A, C, B.
    /// </summary>
    private void SortInGameRankInfoList()
    {
        AcquireFlockData();

        bool wasSorted = false;

        do
        {
            wasSorted = false;
            for (int i = 0; i < SortedRankInfoList.Count - 1; i++)
            {
                if (SortedRankInfoList[i].FlockNum < SortedRankInfoList[i + 1].FlockNum)
                {
                    InGameRankInfo temp = SortedRankInfoList[i];
                    SortedRankInfoList[i] = SortedRankInfoList[i + 1];
                    SortedRankInfoList[i + 1] = temp;
                    wasSorted = true;
                }
            }
        } while (wasSorted);

        do
        {
            wasSorted = false;
            for (int i = 0; i < SortedRankInfoList.Count - 1; i++)
            {
                // The first branch puts a later death ahead of an earlier one; the second lifts a
                // living record above a dead one. Two zeros never swap.
                if (SortedRankInfoList[i].DeathOrder < SortedRankInfoList[i + 1].DeathOrder && SortedRankInfoList[i].DeathOrder > 0)
                {
                    InGameRankInfo temp = SortedRankInfoList[i];
                    SortedRankInfoList[i] = SortedRankInfoList[i + 1];
                    SortedRankInfoList[i + 1] = temp;
                    wasSorted = true;
                }
                else if (SortedRankInfoList[i].DeathOrder > SortedRankInfoList[i + 1].DeathOrder
                        && SortedRankInfoList[i + 1].DeathOrder == 0)
                {
                    InGameRankInfo temp = SortedRankInfoList[i];
                    SortedRankInfoList[i] = SortedRankInfoList[i + 1];
                    SortedRankInfoList[i + 1] = temp;
                    wasSorted = true;
                }
            }
        } while (wasSorted);

        for (int i = 0; i < SortedRankInfoList.Count; i++)
        {
            // Ranks are 1-based positions in the sorted list.
            SortedRankInfoList[i].RankNum = i + 1;
        }

        MessageDispatcher.SendMessage("Update_PlayingPanelAllPlayerInfo");
    }

    private void CalculateFinalScore()
    {
        for (int i = 0; i < SortedRankInfoList.Count; i++)
        {
            // Example: second place holding 120 sheep gets 120 + 4 = 124.
            SortedRankInfoList[i].RankScore = SortedRankInfoList[i].FlockNum + RankScoreBonusRule[i];
            SortedRankInfoList[i].RankBonusScore = RankScoreBonusRule[i];
        }
        
        for (int i = 0; i < SortedRankInfoList.Count; i++)
        {
            if (SortedRankInfoList[i].PlayerName == PlayerInGameRankInfo.PlayerName)
            {
                PlayerInGameRankInfo.RankNum = SortedRankInfoList[i].RankNum;
                PlayerInGameRankInfo.RankScore = SortedRankInfoList[i].RankScore;
                PlayerInGameRankInfo.RankBonusScore = SortedRankInfoList[i].RankBonusScore;
                break;
            }
        }
    }

    private int _flockDeathCount;
    private List<InGameRankInfo> _rawRankInfoList;
    private List<string> _flockDeathList;

    /// <summary>
    /// The lists stay null until StartSortingRankInfoList rebuilds them.
    /// </summary>
    private void ResetInGameData()
    {
        LocalPlayerKillCount = 0;
        _flockDeathCount = 0;

        PlayerInGameRankInfo = null;
        _rawRankInfoList = null;
        _flockDeathList = null;
        SortedRankInfoList = null;
        IsPlayerDead = false;
    }
    
    public void StartSortingRankInfoList()
    {
        ResetInGameData();

        // Only the local player takes sex from account info; the other sheep are assigned one at
        // random.
        PlayerInGameRankInfo = new InGameRankInfo()
        {
            PlayerName = PlayerHeadSheepActorEntity.SheepName,
            Sex = GetSexInfo(LocalUserInfo.sex),
            TeamColor_Hex = PlayerHeadSheepActorEntity.ObjectData.IndicatorColor,
            PlayerEntity = PlayerHeadSheepActorEntity,
            IsLocalPlayer = true,
            DeathOrder = 0
        };
        
        _rawRankInfoList = new List<InGameRankInfo>();
        for (int i = 0; i < OtherHeadSheepActorEntities.Count; i++)
        {
            _rawRankInfoList.Add(new InGameRankInfo()
            {
                PlayerName = OtherHeadSheepActorEntities[i].SheepName,
                Sex = GetSexInfo(),
                TeamColor_Hex = OtherHeadSheepActorEntities[i].ObjectData.IndicatorColor,
                PlayerEntity = OtherHeadSheepActorEntities[i],
                IsLocalPlayer = false,
                DeathOrder = 0
            });
        }
        
        // Appended last, as AcquireFlockData's index pairing requires.
        _rawRankInfoList.Add(PlayerInGameRankInfo);

        SortedRankInfoList = new List<InGameRankInfo>();
        _flockDeathList = new List<string>();
        
        // Fills the counts once; the sorted list is still in raw order and ranks are 0 until the
        // first tick.
        AcquireFlockData();

        // Clears any earlier timer so that a restart does not leave two loops sorting.
        if (_recordRankInfoTimer != null)
        {
            MonoSingleton<TimersManager>.Instance.ClearTimer(_recordRankInfoTimer.Delegate());
            _recordRankInfoTimer = null;
        }

        _recordRankInfoTimer = MonoSingleton<TimersManager>.Instance.SetLoopableTimer(this, 1f, SortInGameRankInfoList);

        MessageDispatcher.SendMessage("Update_PlayingPanelAllPlayerInfo");
        Debug.Log("#RuntimeData#Local Player Info: #" + PlayerInGameRankInfo.RankNum + " FlockNum = " + PlayerInGameRankInfo.FlockNum);
    }

    public void EndSortingRankInfoList()
    {
        // Needs a timer set by StartSortingRankInfoList.
        MonoSingleton<TimersManager>.Instance.ClearTimer(_recordRankInfoTimer.Delegate());
        _recordRankInfoTimer = null;
        SortInGameRankInfoList();
        CalculateFinalScore();
    }

    private Timers.Timer _recordRankInfoTimer;
    
    public void RecordFlockDeath(string playerName, string killerName)
    {
        // The counter rises on every call, so the first death gets order 1, and a name that
        // matches no record still uses up a number.
        _flockDeathCount++;
        for (int i = 0; i < SortedRankInfoList.Count; i++)
        {
            if (SortedRankInfoList[i].PlayerName == playerName)
            {
                SortedRankInfoList[i].DeathOrder = _flockDeathCount;
                SortedRankInfoList[i].KillerRankInfo = FindInGameRankInfo(killerName);

                // When the local player dies, the player is flagged dead and no kill message is
                // sent.
                if (playerName == PlayerInGameRankInfo.PlayerName)
                {
                    PlayerInGameRankInfo.DeathOrder = _flockDeathCount;
                    PlayerInGameRankInfo.KillerRankInfo = FindInGameRankInfo(killerName);

                    IsPlayerDead = true;
                }
                else
                {
                    players.Clear();
                    players.Add(FindInGameRankInfo(killerName));
                    players.Add(FindInGameRankInfo(playerName));

                    // Kills made by the local player also raise and broadcast
                    // LocalPlayerKillCount.
                    if (killerName == PlayerInGameRankInfo.PlayerName)
                    {
                        Singleton<RuntimeData>.Instance.AddLocalPlayerKillCount();
                    }
                    
                    MessageDispatcher.SendMessage(this, "Active_KillRobotInfo", players);
                }
                
                break;
            }
        }

        Debug.Log("#RuntimeData#Death #" + _flockDeathCount + " : " + playerName);
    }

    public void AddLocalPlayerKillCount()
    {
        // Each call adds one kill and sends the new total with "Update_LocalPlayerKillNum".
        LocalPlayerKillCount++;
        Debug.Log(LocalPlayerKillCount + "             LocalPlayerKillCount");
        MessageDispatcher.SendMessage(this, "Update_LocalPlayerKillNum",LocalPlayerKillCount);
    }

    public void StopAllFlockEntity()
    {
        PlayerHeadSheepActorEntity.StopHeadSheepActorEntity();
        for (int i = 0; i < OtherHeadSheepActorEntities.Count; i++)
        {
            OtherHeadSheepActorEntities[i].StopHeadSheepActorEntity();
        }
    }
    
    public void DestroyAllFlockEntity()
    {
        PlayerHeadSheepActorEntity.DestoryAllSheepActorEntity();
        for (int i = 0; i < OtherHeadSheepActorEntities.Count; i++)
        {
            OtherHeadSheepActorEntities[i].DestoryAllSheepActorEntity();
        }
    }
}

public class InGameRankInfo
{
    public int RankNum;
    public int FlockNum;
    public int RankScore;
    public int RankBonusScore;
    public string PlayerName;
    public bool Sex;
    public bool IsDead;
    public InGameRankInfo KillerRankInfo;
    public int DeathOrder;
    public bool IsLocalPlayer;
    public string TeamColor_Hex;
    public HeadSheepActorEntity PlayerEntity;
}
