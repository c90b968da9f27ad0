/*
 * Keeps a flock sheep trailing its head sheep by pointing its NavMeshAgent at the head sheep's
 * current position. Enter sets a first destination at once. OnUpdate refreshes it after a random
 * wait of roughly 0.3 to 0.8 seconds. Exit disables the agent and collider and stops
 * FlockSheepAssimilation.
 */
using UnityEngine;
using UnityEngine.AI;
using Timers;

public class FollowHeadSheepNavMeshState : StateMachine.EntityState
{
    private BoxCollider _boxCollider;
    private FlockSheepAssimilation _assimilationAct;

    private NavMeshAgent _navMeshAgent;

    private SheepActorEntity _sheepActorEntity;

    private Animator _animator;

    private float time;

    private float IntervalTime = 0.3f;

    public override void Initialize(IEntity entity)
    {
        base.Initialize(entity);
        _sheepActorEntity = (SheepActorEntity)entity;

        _navMeshAgent = GetAct<NavMeshAgent>(_sheepActorEntity.gameObject);
        _assimilationAct = GetAct<FlockSheepAssimilation>(_sheepActorEntity.gameObject);
        _boxCollider = GetAct<BoxCollider>(_sheepActorEntity.gameObject);

        _navMeshAgent.speed = _sheepActorEntity.ObjectData.Speed;
        _navMeshAgent.acceleration = _sheepActorEntity.ObjectData.Acceleration;

        _animator = _sheepActorEntity.gameObject.GetComponentInChildren<Animator>();
    }

    public override void Enter()
    {
        base.Enter();
        _navMeshAgent.enabled = true;
        _boxCollider.enabled = true;

        _assimilationAct.Initialize(_sheepActorEntity);

        _navMeshAgent.SetDestination(_sheepActorEntity.HeadSheepActorEntity.transform.position);//获取的是Owner的位置
    }

    public override void OnUpdate()
    {
        base.OnUpdate();

        // The threshold is drawn again on every waiting frame, so the value that counts is the one
        // drawn on the frame before time passes it. Example: time is 0.55 and the last draw was
        // 0.42, so the next frame re-targets and resets time to 0.
        if (time > IntervalTime)
        {
            _navMeshAgent.SetDestination(_sheepActorEntity.HeadSheepActorEntity.transform.position);//只需要确定Owner的位置
            time = 0;
        }
        else
        {
            time += Time.deltaTime;
            IntervalTime = UnityEngine.Random.Range(0.3f, 0.8f);
        }
    }

    public override void Exit()
    {
        base.Exit();

        _navMeshAgent.enabled = false;
        _boxCollider.enabled = false;

        _assimilationAct.UnInitialize();
    }
}
