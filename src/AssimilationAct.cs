using UnityEngine;

/// <summary>
/// Converts sheep its own sheep touches: a leader or follower converts any free sheep, and a sheep
/// of another flock when its own flock is the larger. A free sheep has no leader and converts
/// nothing.
/// </summary>
public class AssimilationAct : MonoBehaviour
{
    private SheepActorEntity _entity;
    private bool _isStarted;

    /// <summary>
    /// Starts converting on behalf of the given sheep.
    /// </summary>
    public virtual void Initialize(SheepActorEntity entity)
    {
        _entity = entity;
        _isStarted = true;
    }

    /// <summary>
    /// Stops converting.
    /// </summary>
    public virtual void UnInitialize()
    {
        _isStarted = false;
    }

    protected virtual void OnTriggerEnter(Collider other)
    {
        if (!_isStarted)
        {
            return;
        }

        SheepActorEntity otherEntity = other.GetComponent<SheepActorEntity>();
        if (otherEntity == null || otherEntity.IsRecycling)
        {
            return;
        }

        HeadSheepActorEntity ownLeader = GetLeader(_entity);
        HeadSheepActorEntity otherLeader = GetLeader(otherEntity);
        if (ownLeader == null || ownLeader == otherLeader)
        {
            return;
        }

        if (otherEntity.SheepType == SheepType.FreeSheep || ownLeader.FlockNum > otherLeader.FlockNum)
        {
            otherEntity.AssimilationHeadSheepActorEntity = ownLeader;
            otherEntity.IsRecycling = true;
            otherEntity.InternalEntityMachine.ChangeState<DestorySelfState>();
        }
    }

    /// <summary>
    /// A leader is its own leader, a follower has its flock's leader, a free sheep has none.
    /// </summary>
    private static HeadSheepActorEntity GetLeader(SheepActorEntity sheep)
    {
        switch (sheep.SheepType)
        {
            case SheepType.HeadSheep:
                return (HeadSheepActorEntity)sheep;
            case SheepType.FlockSheep:
                return sheep.HeadSheepActorEntity;
            default:
                return null;
        }
    }
}
