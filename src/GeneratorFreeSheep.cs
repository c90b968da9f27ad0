/*
 * Spawns free sheep entities at this object's position and rotation: a burst of
 * FreeSheepStartUpNum on Awake, then one every IntervalTime seconds from a looping timer. The
 * IsEnable setter pauses or resumes that timer, and Awake leaves it paused, so periodic spawning
 * runs only after something enables it. Pressing T destroys all People1000 entities.
 */
using DataBase;
using Timers;
using UnityEngine;
using UnityEngine.Events;

public class GeneratorFreeSheep : MonoBehaviour {
    [SerializeField]
    private bool _isEnable;

    public bool IsEnable
    {
        get { return _isEnable; }
        set
        {
            _isEnable = value;
            // Timer must already exist when this setter runs; Awake assigns it before setting
            // IsEnable.
            Timer.SetPaused(!_isEnable);
        }
    }
    
    public Timer Timer;
    public int FreeSheepStartUpNum = 40;
    public float IntervalTime=5;
    private void Awake()
    {
        // With the default of 40, Awake creates 40 enabled sheep immediately, whatever the value
        // of IsEnable.
        for (int i = 0; i < FreeSheepStartUpNum; i++)
        {
            CreateFreeSheep();
        }

        Timer =
        MonoSingleton<TimersManager>.Instance.SetLoopableTimer(this,
            IntervalTime,
            CreateFreeSheep);

        IsEnable = false;
    }

    public void CreateFreeSheep()
    {
        var freeSheep = Context<People1000Entity, PlayerCharacterDefine, People1000Context>.Instance.CreateEntity(
            transform.position,
            transform.rotation.eulerAngles);
        freeSheep.IsEnable = true;
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
            Context<People1000Entity, PlayerCharacterDefine, People1000Context>.Instance.DestroyAllEntities();
        }

    }
}
