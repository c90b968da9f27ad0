/*
 * Wandering for a free sheep. It walks forward along its own facing at ObjectData.Speed and turns
 * to a new random yaw at random intervals. Enter enables the NavMeshAgent and box collider, starts
 * FreeSheepAssimilation and gives the sheep a random starting heading; Exit reverses the first
 * three steps. Movement comes from moving the transform directly, not from agent destinations.
 */
using Timers;
using UnityEngine;
using UnityEngine.AI;

public class FindTargetPointAndMoveState : StateMachine.EntityState
{
    private BoxCollider _boxCollider;
    private FreeSheepAssimilation _assimilationAct;

    private NavMeshAgent _navMeshAgent;

    private SheepActorEntity _sheepActorEntity;

    private float _moveSpeed = 2f;

    private int _changeRotationTime;
    private Animator _animator;

    private float elapsedTime;
    /// <summary>
    /// Neither elapsedTime nor nextTurnTime is reset on Enter, so the turn schedule carries over
    /// across exits and re-entries. The first turn comes after 5 seconds of accumulated time.
    /// </summary>
    private float nextTurnTime = 5f;

    public override void Initialize(IEntity entity)
    {
        _sheepActorEntity = (SheepActorEntity)entity;

        _navMeshAgent = GetAct<NavMeshAgent>(_sheepActorEntity.gameObject);
        _boxCollider = GetAct<BoxCollider>(_sheepActorEntity.gameObject);
        _assimilationAct = GetAct<FreeSheepAssimilation>(_sheepActorEntity.gameObject);

        _animator = _sheepActorEntity.gameObject.GetComponentInChildren<Animator>();

        _moveSpeed = _sheepActorEntity.ObjectData.Speed;
        _navMeshAgent.speed = _sheepActorEntity.ObjectData.Speed;
    }

    public override void Enter()
    {
        _navMeshAgent.enabled = true;
        _boxCollider.enabled = true;

        _assimilationAct.Initialize(_sheepActorEntity);
        // The integer overload gives whole degrees from 0 to 359.
        _sheepActorEntity.transform.rotation = Quaternion.Euler(0, Random.Range(0, 360), 0);
    }

    public void ArriveTargetPoint()
    {
        int pointCount = PointPath.Instance.PointList.Count;
        int pointIndex = UnityEngine.Random.Range(0, pointCount - 1);
    }

    public override void OnUpdate()
    {
        elapsedTime += Time.deltaTime;
        // nextTurnTime is an absolute deadline on the running clock, so the next turn comes 5 to 9
        // seconds after this one, since the integer Range excludes 10.
        if (elapsedTime>nextTurnTime)
        {
            // Example: when elapsedTime is 5.02 and the draw is 7, the next turn is due at 12.02.
            nextTurnTime = Random.Range(5, 10);
            nextTurnTime += elapsedTime;
            this.ChangeMoveRotate();
        }
       
        // Translate is in local space, so the sheep moves along whatever yaw was last chosen.
        _sheepActorEntity.transform.Translate(Vector3.forward * Time.deltaTime * _moveSpeed);
    }

    private void ChangeMoveRotate()
    {
        _sheepActorEntity.transform.rotation = Quaternion.Euler(0, Random.Range(0,360), 0);
    }

    public override void Exit()
    {
        _navMeshAgent.enabled = false;
        _boxCollider.enabled = false;

        _assimilationAct.UnInitialize();
    }
}
