/*
 * Sets up the app's scene-level state machine and the SDK services around it. AddStates forces
 * portrait orientation, registers AppStartState and MainSceneState, and runs the SDK setup only
 * when the signature check passes; otherwise it shows a toast. AppStartState creates the game
 * kernel and moves straight to MainSceneState, which builds the game control and skin systems and
 * drives the control system from its Update. The rank setup registers a default guest profile and
 * starts two rank updates, retrying through a coroutine when either fails.
 */
using System;
using System.Collections;
using DataBase;
using lygame;
using StateMachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

/// <summary>
/// 游戏场景状态机
/// </summary>
public class GameSceneMachine:SceneMachineBehaviour
{
    public override void Initialize()
    {
        base.Initialize();

        // Keeps this object across scene loads, so the machine survives the scene changes its
        // states make.
        DontDestroyOnLoad(this);
    }

    public override void AddStates()
    {
        Screen.orientation = ScreenOrientation.Portrait;
        AddState<AppStartState>();
        AddState<MainSceneState>();
        // States are registered before the signature check, so the machine exists even when Init
        // is skipped.
        SetInitialState<AppStartState>();
        //验签
        if (LyGames.checkSignature())
        {
            Debug.Log("Check Signature: Valid");
            Init();
        }
        else
        {
            LyGames.showToast("签名无效");
        }
    }
    
    void Init()
    {

        // The SDK is initialised before any ad or rank call below.
        SdkLoader.init();

        // LuDi ad splash
        LyAds.openAd("sysplash", delegate(bool isSuccess)
        {
            if (isSuccess)
            {
                //客户端开屏广告显示成功

            }
            else
            {
                //客户端开屏广告显示失败

            }
        }, null);

        // luDi on awaken
        LyGames.setOnAwakenListener(delegate () {
            // A new splash ad is requested each time the awaken listener fires.
            OpenAdResultCallback callback = delegate (bool isSuccess) {
                if (isSuccess)
                {
                    //客户端开屏广告显示成功

                }
                else
                {
                    //客户端开屏广告显示失败

                }
            };
            LyAds.openAd("awaken", callback);

        });

        // luDi game rank
        InitUserAndRank();

    }

    /// <summary>
    /// Set while a leaderboard retry waits, so that further failures do not schedule another.
    /// </summary>
    private bool _isRankInfoRetryPending;

    private void InitUserAndRank()
    {
        // The guest name is a fixed prefix plus Random.Range(1000, 9999); the int overload
        // excludes the upper bound, so the number runs from 1000 to 9998.
        GameUserInfo user_info = new GameUserInfo()
        {
            user_name = "\u6E38\u5BA2" + UnityEngine.Random.Range(1000,9999),
            sex = 1,
            head_id = "manHead"
        };
        LyGameRank.setDefaultUserInfo(NetworkConfig.GAMEID, user_info);
        LyGameRank.setDefaultGoodsNum(NetworkConfig.GAMEID, 2001, 1);
        // A non-zero retCode means failure and reruns the whole setup after 60 s; if both updates
        // fail, one retry is scheduled.
        LyGameRank.updateRankInfo(NetworkConfig.GAMEID, "all", delegate (int retCode)
        {
            Debug.Log("UpdateRankInfo retCode: " + retCode);
            if (retCode != 0)
            {
                StartCoroutine(UpdateRankInfoDelay());
            }
        });
        // The second board uses a literal id instead of NetworkConfig.GAMEID; its failures share
        // the same retry flag as the first.
        LyGameRank.updateRankInfo("sdels", "all", delegate (int retCode)
        {
            Debug.Log("UpdateRankInfo retCode: " + retCode);
            if (retCode != 0)
            {
                StartCoroutine(UpdateRankInfoDelay());
            }
        });
    }

    /// <summary>
    /// There is no retry limit: failures keep rescheduling every 60 seconds, one retry at a time.
    /// </summary>
    private IEnumerator UpdateRankInfoDelay()
    {
        if (_isRankInfoRetryPending) yield break;
        _isRankInfoRetryPending = true;
        //WaitForSeconds
        yield return new WaitForSeconds(60);
        _isRankInfoRetryPending = false;
        // The retry reruns the whole setup, including a new random guest name and both rank
        // updates.
        InitUserAndRank();
    }
}


/// <summary>
/// 程序其实状态
/// </summary>
public class AppStartState : SceneState
{
    public override void Initialize()
    {
        base.Initialize();
        SceneName = "AppStart";
    }
    public override string SceneName { get; protected set; }
    
    public override void Enter()
    {
        base.Enter();
        
        // Creates the kernel on each Enter, then leaves at once for the main scene.
        GameKernel.Create();
        
        //进入主游戏场景
        Machine.ChangeState<MainSceneState>();
    }
}


/// <summary>
/// 主场景状态机
/// </summary>
public class MainSceneState : SceneState
{
    private GameControlSystem _gameControlSystem;
    private SkinPeopleCreateSystem _skinPeopleCreateSystem;

    public override void Initialize()
    {
        base.Initialize();
        SceneName = "MainScene";
        _gameControlSystem = new GameControlSystem();
        _skinPeopleCreateSystem = new SkinPeopleCreateSystem();
    }

    public override string SceneName { get; protected set; }

    
    public override void Enter()
    {
        base.Enter();
        _skinPeopleCreateSystem.Initialize();
        _gameControlSystem.Initialize();
        // Only the control system gets per-frame updates, forwarded from Update below; it is
        // enabled after its Initialize.
        _gameControlSystem.IsEnable = true;
    }
    
    public override void Update()
    {
        base.Update();
        _gameControlSystem.OnUpdate();
    }
    
    public override void FixedUpdate()
    {
        base.FixedUpdate();
    }
}

/// <summary>
/// 主场景状态机
/// </summary>
public class MainSceneState_deprecated : SceneState
{
    private GameControlSystem _gameControlSystem;

    public override void Initialize()
    {
        base.Initialize();
        SceneName = "MainScene";
        _gameControlSystem = new GameControlSystem();
    }

    public override string SceneName { get; protected set; }

    
    public override void Enter()
    {
        base.Enter();
        // Unlike MainSceneState, this variant creates no skin system, leaves IsEnable untouched
        // and forwards no updates.
        _gameControlSystem.Initialize();
    }

    public override void Update()
    {
        base.Update();
    }
    
    public override void FixedUpdate()
    {
        base.FixedUpdate();
    }
}
