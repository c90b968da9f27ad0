/*
 * Sends an AI-driven head sheep between random child waypoints of the scene object
 * "AiHeadSheepPoints" using its NavMeshAgent. Initialize looks up the agent, box collider,
 * assimilation component and child Animator once. Enter turns the agent and collider on, starts
 * assimilation, picks a first waypoint and plays the running clip. OnUpdate draws a new waypoint
 * each time the entity is within 1 unit of the current one. Exit switches the agent and collider
 * off and stops assimilation.
 */
using UnityEngine;
using UnityEngine.AI;

public class AiMoveState : StateMachine.EntityState
{
    private NavMeshAgent _navMeshAgent;
    private HeadSheepActorEntity _aiHeadSheepActorEntity;

    private Transform aiHeadSheepPoints;
    private int pointNum;
    private Transform targetPoint;
    private BoxCollider _boxCollider;
    private HeadSheepAssimilation _assimilationAct;

    private Animator _animator;

    public override void Initialize(IEntity entity)
    {
        base.Initialize(entity);
        _aiHeadSheepActorEntity = (HeadSheepActorEntity)entity;

        _navMeshAgent = GetAct<NavMeshAgent>(_aiHeadSheepActorEntity.gameObject);
        _boxCollider = GetAct<BoxCollider>(_aiHeadSheepActorEntity.gameObject);

        _assimilationAct = GetAct<HeadSheepAssimilation>(_aiHeadSheepActorEntity.gameObject);

        this._animator = _aiHeadSheepActorEntity.gameObject.GetComponentInChildren<Animator>();
    }

    public override void Enter()
    {
        base.Enter();

        _navMeshAgent.enabled = true;
        _boxCollider.enabled = true;

        _assimilationAct.Initialize(_aiHeadSheepActorEntity);

        // The waypoint root is searched by name on every Enter, so it must exist in the scene
        // whenever this state is entered.
        aiHeadSheepPoints = GameObject.Find("AiHeadSheepPoints").transform;
        // The integer Random.Range excludes its upper bound, so every child waypoint can be picked.
        pointNum = aiHeadSheepPoints.childCount;
        targetPoint = aiHeadSheepPoints.GetChild(Random.Range(0, pointNum));
        _navMeshAgent.destination = targetPoint.position;

        _animator.Play("running_002");
    }

    public override void OnUpdate()
    {
        base.OnUpdate();

        // Arrival is a straight-line check under 1 unit. A draw that picks the same child keeps
        // matching here and is drawn again on the next frame.
        if (Vector3.Distance(_aiHeadSheepActorEntity.transform.position, targetPoint.position) < 1)
        {
            targetPoint = aiHeadSheepPoints.GetChild(Random.Range(0, pointNum));
            _navMeshAgent.SetDestination(targetPoint.position);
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
