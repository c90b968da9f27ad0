/*
 * Runs one timed brawl round. Enter shows the HUD, starts NPC sheep spawning, starts a one-second
 * looping countdown from 180, sends the player-role start message, resets the camera zoom, starts
 * rank sorting and plays the main camera's music. Every countdown change is broadcast for the HUD
 * through the CurrentPlayTime setter. When the count reaches zero or an end message arrives, the
 * timer is cleared, flock actors are stopped and spawning ends as the machine moves to the end
 * state; the main-menu path destroys everything instead. Exit unregisters the listeners, ends rank
 * sorting and stops the music.
 */
using DataBase;
using StateMachine;
using Timers;
using UnityEngine;

/// <summary>
/// 混战模式状态
/// </summary>
public class BrawlModeEntityState : EntityState
{
    /// <summary>
    /// Round length in seconds, because the countdown ticks once per second: 180 ticks take the
    /// display from 180 to 0.
    /// </summary>
    private const int TotalPlayTime = 180;
    private Timer _countDownTimer;

    private int _currentPlayTime;

    /// <summary>
    /// The setter broadcasts every change, so both the reset to TotalPlayTime and each decrement
    /// refresh the playing panel text.
    /// </summary>
    public int CurrentPlayTime
    {
        get { return _currentPlayTime; }
        set
        {
            _currentPlayTime = value;
            
            MessageDispatcher.SendMessage(this, 
                "Update_PlayingPanelTimeText", 
                _currentPlayTime);
        }
    }
    /// <summary>
    /// Created once in Initialize and reused across rounds; Enter re-initializes it and restarts
    /// spawning each time.
    /// </summary>
    private CreateFreeSheepGeneratorSystem _createFreeSheepGeneratorSystem;
    /// <summary>
    /// Looked up on each Enter from the object tagged MainCamera; Exit stops this same source.
    /// </summary>
    private AudioSource _mainCameraAudio;

    public override void Initialize(IEntity entity)
    {
        base.Initialize(entity);
        _createFreeSheepGeneratorSystem = new CreateFreeSheepGeneratorSystem();
    }

    public override void Enter()
    {
        base.Enter();
        
        Debug.Log("#BrawlModeEntityState#Entering BrawlMode State...");
        RegisterEvents();
        UIManager.Instance.ShowUIForms(UIType.GAMEHUD);
        InitializeSceneNpc();
        StartPlayTimeCountDown();
        MessageDispatcher.SendMessage(
            "SkinPeopleCrateSystem_StartPlayerRole", 
            0);
        
        CameraCtrl.Instance.ResetCameraZoom();

        Singleton<RuntimeData>.Instance.StartSortingRankInfoList();

        // 【背景音乐】
        _mainCameraAudio = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>();
        _mainCameraAudio.Play();

        // IsLookAd is consumed once: it is cleared before the bonus is granted, so the next round
        // starts without it. The loop adds 10 flock sheep at the player head entity's transform.
        if (Singleton<RuntimeData>.Instance.IsLookAd)
        {
            Singleton<RuntimeData>.Instance.IsLookAd = false;
            for (int i = 0; i < 10; i++)
            {
                Singleton<RuntimeData>.Instance.PlayerHeadSheepActorEntity.CreateFlockSheepActorEntity(
                    Singleton<RuntimeData>.Instance.PlayerHeadSheepActorEntity.GetTrInfo());
            }
        }
    }

    private void RegisterEvents()
    {
        MessageDispatcher.AddListener("CommonState_GamePaused", PauseGameMode);
        MessageDispatcher.AddListener("CommonState_ResumeGame", ResumeGameMode);
        MessageDispatcher.AddListener("BrawlModeEntityState_EndGameMode", EndGameMode);
        MessageDispatcher.AddListener("BrawlModeEntityState_BackToMainMenu", BackToMainMenu, true);
        MessageDispatcher.AddListener("BrawlModeEntityState_RestartGameMode", BackToMainMenu, true);
    }

    /// <summary>
    /// Mirrors RegisterEvents name for name and flag for flag.
    /// </summary>
    private void UnRegisterEvents()
    {
        MessageDispatcher.RemoveListener("CommonState_GamePaused", PauseGameMode);
        MessageDispatcher.RemoveListener("CommonState_ResumeGame", ResumeGameMode);
        MessageDispatcher.RemoveListener("BrawlModeEntityState_EndGameMode", EndGameMode);
        MessageDispatcher.RemoveListener("BrawlModeEntityState_BackToMainMenu", BackToMainMenu, true);
        MessageDispatcher.RemoveListener("BrawlModeEntityState_RestartGameMode", BackToMainMenu, true);
    }

    private void InitializeSceneNpc()
    {
        Debug.Log("#BrawlModeEntityState#Initializing Scene Npc...");
        _createFreeSheepGeneratorSystem.Initialize();
        _createFreeSheepGeneratorSystem.StartSpawnNpc();
    }

    private void StartPlayTimeCountDown()
    {
        // A timer left over from an earlier round is cleared first, so two loops never decrement
        // the same counter.
        if (_countDownTimer != null)
        {
            MonoSingleton<TimersManager>.Instance.ClearTimer(_countDownTimer.Delegate());
            _countDownTimer = null;
        }
        
        CurrentPlayTime = TotalPlayTime;

        // Example: after the reset to 180, each 1-second tick lowers the value by one; the 180th
        // tick brings it to 0, which calls EndGameMode.
        _countDownTimer =
            MonoSingleton<TimersManager>.Instance.SetLoopableTimer(this,
                1,
                delegate()
                {
                    CurrentPlayTime--;
                    if (CurrentPlayTime <= 0)
                    {
                        EndGameMode();
                    }
                });
    }

    private void PauseGameMode(IMessage message)
    { 
        // Pausing freezes Unity's global time scale, which halts scaled time for the whole game,
        // not just for this state.
        Time.timeScale = 0; 
    }

    private void ResumeGameMode(IMessage message)
    { 
        Time.timeScale = 1; 
    }

    private void EndGameMode(IMessage message= null)
    {
        Machine.ChangeState<BrawlModeEndEntityState>();
        // After the state switch, the countdown is cleared and the field is nulled, so the next
        // StartPlayTimeCountDown finds no old timer.
        MonoSingleton<TimersManager>.Instance.ClearTimer(_countDownTimer.Delegate());
        _countDownTimer = null;
        
        // 停止剩余NPC行动
        Singleton<RuntimeData>.Instance.StopAllFlockEntity();
        // Spawning stops but the existing entities stay in the scene; BrawlModeEndEntityState
        // destroys them in its Exit.
        _createFreeSheepGeneratorSystem.StopSpawnNpc();
    }

    private void BackToMainMenu(IMessage message)
    {
        // Restores normal time in case the round was paused, since the main menu would otherwise
        // run at a time scale of 0.
        Time.timeScale = 1;
        Machine.ChangeState<MainMenuEntityState>();
        MonoSingleton<TimersManager>.Instance.ClearTimer(_countDownTimer.Delegate());
        _countDownTimer = null;
        Singleton<RuntimeData>.Instance.DestroyAllFlockEntity();
        _createFreeSheepGeneratorSystem.StopSpawnNpc();
        // Unlike EndGameMode, this path destroys the flock and People1000 entities immediately,
        // because no end state follows.
        Context<People1000Entity, PlayerCharacterDefine, People1000Context>.Instance.DestroyAllEntities();
    }

    public override void OnFixedUpdate()
    {
        base.OnFixedUpdate();
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
    }

    public override void OnLateUpdate()
    {
        base.OnLateUpdate();
    }

    public override void Exit()
    {
        base.Exit();
        UnRegisterEvents();
        // Pairs with StartSortingRankInfoList in Enter.
        Singleton<RuntimeData>.Instance.EndSortingRankInfoList();

        // 【背景音乐】
        _mainCameraAudio.Stop();
    }
}
