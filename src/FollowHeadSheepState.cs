/*
 * Follower behaviour that moves a flock sheep by moving its transform rather than by navigation.
 * For the first 2 seconds after Enter a timer keeps the sheep facing the head sheep's TargetGo.
 * After that it slerps toward the head sheep's LookQuaternion and picks a forward or backward
 * speed. The speed depends on where the sheep sits relative to the head's facing and on its
 * distance from TargetGo. Enter and Exit switch the agent, sphere collider, assimilation component
 * and look timer on and off.
 */
using UnityEngine;
using UnityEngine.AI;
using Timers;

public class FollowHeadSheepState : StateMachine.EntityState
{
    private Animation _animation;

    private SphereCollider _sphereCollider;
    private AssimilationAct _assimilationAct;

    private NavMeshAgent _navMeshAgent;

    private SheepActorEntity _sheepActorEntity;

    private Quaternion _newQuaternion;
    private float _curAngle;
    private bool _isDoTweening;

    private Vector3 _movePoint = Vector3.zero;

    private int _distance = 3;
    private float _moveSpeed = 4.5f;
    private float _rotateSpeed = 8f;
    private float timeee;
    private bool _isLookAt = true;
    private float _angle = 135f;
    private float _doTweeningTime = 2f;

    private bool isLookAt = true;
    private Timer _lookAtTimer;

    private bool isAA = true;
    private float times = 0.5f;

    public override void Initialize(IEntity entity)
    {
        base.Initialize(entity);
        _sheepActorEntity = (SheepActorEntity)entity;

        _navMeshAgent = GetAct<NavMeshAgent>(_sheepActorEntity.gameObject);
        _assimilationAct = GetAct<AssimilationAct>(_sheepActorEntity.gameObject);
        _sphereCollider = GetAct<SphereCollider>(_sheepActorEntity.gameObject);
        this._animation = _sheepActorEntity.gameObject.GetComponentInChildren<Animation>();
    }

    public override void Enter()
    {
        base.Enter();
        _navMeshAgent.enabled = true;
        _sphereCollider.enabled = true;

        _assimilationAct.Initialize(_sheepActorEntity);
        _animation.Play("run");

        // Vector3.Angle returns 0 to 180 degrees between the head-to-sheep vector and the head's
        // forward. 0 means straight ahead of the head, 180 directly behind it. Below 150 the sheep
        // faces TargetGo; otherwise it takes the head's heading at once.
        _curAngle = Vector3.Angle(_sheepActorEntity.transform.position - _sheepActorEntity.HeadSheepActorEntity.transform.position, _sheepActorEntity.HeadSheepActorEntity.transform.forward);
        if (_curAngle < 150)
        {
            _sheepActorEntity.transform.LookAt(_sheepActorEntity.HeadSheepActorEntity.TargetGo.transform.position);
        }
        else
        {
            _sheepActorEntity.transform.rotation = _sheepActorEntity.HeadSheepActorEntity.LookQuaternion;
        }

        // For the first 2 seconds of each entry the follower keeps looking at the leader's target,
        // and after that it copies the leader's heading.
        isLookAt = true;
        // The timer handle is kept so that Exit can clear it if the state is left before the 2
        // seconds run out.
        _lookAtTimer = MonoSingleton<TimersManager>.Instance.SetTimer(this, 2f, () =>
        {
            this.StopLookAt();
        });
    }

    private void StopLookAt()
    {
        this.isLookAt = false;
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        _curAngle = Vector3.Angle(_sheepActorEntity.transform.position - _sheepActorEntity.HeadSheepActorEntity.transform.position, _sheepActorEntity.HeadSheepActorEntity.transform.forward);

        if (isLookAt)
        {
            _sheepActorEntity.transform.LookAt(_sheepActorEntity.HeadSheepActorEntity.TargetGo.transform.position);
        }
        else
        {
            _newQuaternion = _sheepActorEntity.HeadSheepActorEntity.LookQuaternion;
            // t = 8 × deltaTime, about 0.133 at 60 fps, so the sheep eases into the head's heading
            // over several frames.
            _sheepActorEntity.transform.rotation = Quaternion.Slerp(_sheepActorEntity.transform.rotation, _newQuaternion, _rotateSpeed * Time.deltaTime);

            // Speed rules: below 90° (ahead of the head) the sheep backs off at -7 when more than
            // 5 units from TargetGo, otherwise at -4. From 90° to under 150° it stops. From 150°
            // (behind) it moves at 7 when more than 15 units away, otherwise at 5. Example: 170°
            // and 20 units away gives 7.
            if (_curAngle < 150)
            {
                _moveSpeed = 0;

                if (_curAngle < 90)
                {
                    if (Vector3.Distance(_sheepActorEntity.HeadSheepActorEntity.TargetGo.transform.position, _sheepActorEntity.transform.position) > 5)
                    {
                        _moveSpeed = -7;
                    }
                    else
                    {
                        _moveSpeed = -4;
                    }
                }
            }
            else
            {
                if (Vector3.Distance(_sheepActorEntity.HeadSheepActorEntity.TargetGo.transform.position, _sheepActorEntity.transform.position) > 15)
                {
                    _moveSpeed = 7;
                }
                else
                {
                    _moveSpeed = 5;
                }
            }
        }

        // A negative speed moves the sheep along its local back direction.
        _sheepActorEntity.transform.Translate(Vector3.forward * Time.deltaTime * _moveSpeed);
    }

    /// <summary>
    /// OnMove makes the same turn toward the head's heading as the branch above, without the speed
    /// rules.
    /// </summary>
    public void OnMove()
    {
        _newQuaternion = _sheepActorEntity.HeadSheepActorEntity.LookQuaternion;
        _sheepActorEntity.transform.rotation = Quaternion.Slerp(_sheepActorEntity.transform.rotation, _newQuaternion, _rotateSpeed * Time.deltaTime);
    }

    public override void Exit()
    {
        base.Exit();

        MonoSingleton<TimersManager>.Instance.ClearTimer(_lookAtTimer.Delegate());
        _navMeshAgent.enabled = false;
        _sphereCollider.enabled = false;
        _assimilationAct.UnInitialize();
    }
}
