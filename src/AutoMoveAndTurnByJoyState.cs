/*
 * Player control for a head sheep: the entity always walks forward, and the joystick only steers
 * it. Initialize copies Speed and Acceleration from ObjectData into the NavMeshAgent and into the
 * forward speed. Enter creates the input prefab, subscribes OnMove to the joystick, enables the
 * collider and starts assimilation. OnMove stores the stick heading in the entity's
 * LookQuaternion, which FollowHeadSheepState reads to steer followers, and turns the entity
 * partway toward it. Exit destroys the input object and stops assimilation.
 */
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// 自动移动，摇杆调整朝向
/// </summary>
public class AutoMoveAndTurnByJoyState : StateMachine.EntityState
{
    private Animator _animator;

    private GameObject _playerInput;
    private ETCJoystick _etcJoystick;

    private HeadSheepActorEntity _headSheepActorEntity;
    public NavMeshAgent OwnerAgent;
    private HeadSheepAssimilation _assimilationAct;
    private BoxCollider _boxCollider;

    private Vector3 _movePoint = Vector3.zero;

    private int _distance = 3;
    private float _moveSpeed = 4.5f;
    private float _rotateSpeed = 9.9f;

    public override void Initialize(IEntity entity)
    {
        base.Initialize(entity);
        _headSheepActorEntity = (HeadSheepActorEntity)entity;
        OwnerAgent = _headSheepActorEntity.GetComponent<NavMeshAgent>();
        OwnerAgent.speed = _headSheepActorEntity.ObjectData.Speed;
        OwnerAgent.acceleration = _headSheepActorEntity.ObjectData.Acceleration;
        _assimilationAct = GetAct<HeadSheepAssimilation>(_headSheepActorEntity.gameObject);
        _boxCollider = GetAct<BoxCollider>(_headSheepActorEntity.gameObject);

        this._animator = _headSheepActorEntity.gameObject.GetComponentInChildren<Animator>();
        _moveSpeed = _headSheepActorEntity.ObjectData.Speed;
    }

    public override void Enter()
    {
        base.Enter();
        OwnerAgent.enabled = true;

        // Unity's overloaded == treats a destroyed object as null. Because Exit destroys the
        // instance, each Enter after an Exit instantiates a new prefab and looks the joystick up
        // again.
        if (_playerInput == null)
        {
            _playerInput = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/InputControl/PlayerInput"));
            _etcJoystick = ETCInput.GetControlJoystick("PlayerJoyStick");
        }
        _playerInput.SetActive(true);
        _etcJoystick.onMove.AddListener(OnMove);

        _boxCollider.enabled = true;
        _assimilationAct.Initialize(_headSheepActorEntity);

        _animator.Play("running_002");
    }

    public override void OnUpdate()
    {
        base.OnUpdate();

        // Translate works in local space by default, so the entity moves along its current facing.
        // At speed 4.5 and 60 fps that is 0.075 units per frame.
        _headSheepActorEntity.transform.Translate(Vector3.forward * Time.deltaTime * _moveSpeed);
    }

    public void OnMove(Vector2 dir)
    {
        // The stick's x and y map onto world x and z, so the heading stays flat on the ground
        // plane.
        _movePoint = new Vector3(dir.x, 0, dir.y).normalized;
        _headSheepActorEntity.LookQuaternion = Quaternion.LookRotation(_movePoint, Vector3.up);
        // The turn closes 9.9 × deltaTime of the remaining angle per call, about 16.5% at 60 fps.
        // It only moves on while onMove keeps firing.
        _headSheepActorEntity.transform.rotation = Quaternion.Slerp(_headSheepActorEntity.transform.rotation, _headSheepActorEntity.LookQuaternion, _rotateSpeed * Time.deltaTime);
    }

    public override void Exit()
    {
        base.Exit();
        OwnerAgent.enabled = false;
        Object.Destroy(_playerInput);
        _boxCollider.enabled = false;

        _assimilationAct.UnInitialize();
    }
}
