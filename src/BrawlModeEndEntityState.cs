/*
 * Runs the end-of-round state for brawl mode. On entering, it shows a result form chosen by
 * whether the player died, and it may add a second form depending on an SDK rank query. While
 * active, it listens for two dispatcher messages: one moves the machine to the main menu and the
 * other starts a new brawl round. Exit removes those listeners and destroys all flock and
 * People1000 entities, so leaving this state clears the previous round's actors.
 */
using DataBase;
using StateMachine;
using UnityEngine;

/// <summary>
/// 混战模式状态
/// </summary>
public class BrawlModeEndEntityState : EntityState
{
    public override void Initialize(IEntity entity)
    {
        base.Initialize(entity);
    }

    public override void Enter()
    {
        base.Enter();
        
        Debug.Log("#ModeEndEntityState#Entering ModeEnd State...");
        // Paired with UnRegisterEvents in Exit; the message names in the two methods must stay
        // identical.
        RegisterEvents();
        Debug.Log("#ModeEndEntityState#Opening GameEnd Menu...");
        
        // IsPlayerDead is read from the shared RuntimeData, so it must be set before the machine
        // switches into this state.
        if (Singleton<RuntimeData>.Instance.IsPlayerDead)
        { // 玩家死亡显示对应界面
            UIManager.Instance.ShowUIForms(1009);
        }
        else
        { // 玩家胜利显示对应界面
            UIManager.Instance.ShowUIForms(1008);
        }
        // The extra form opens only when getSelfGoods returns exactly 0 for the arguments 4000 and
        // 0 and isComment() is true; it can appear on top of either result form.
        if (lygame.LyGameRank.getSelfGoods(NetworkConfig.GAMEID, 4000, 0) == 0 && lygame.LyGames.isComment())
        {
            UIManager.Instance.ShowUIForms(1015);
        }
    }

    private void RegisterEvents()
    {
        MessageDispatcher.AddListener("BrawlModeEndEntityState_BackToMainMenu", BackToMainMenu);
        MessageDispatcher.AddListener("BrawlModeEndEntityState_RestartGameMode", RestartGameMode);
    }

    private void UnRegisterEvents()
    {
        MessageDispatcher.RemoveListener("BrawlModeEndEntityState_BackToMainMenu", BackToMainMenu);
        MessageDispatcher.RemoveListener("BrawlModeEndEntityState_RestartGameMode", RestartGameMode);
    }

    private void BackToMainMenu(IMessage message)
    { 
        Machine.ChangeState<MainMenuEntityState>();
    }

    private void RestartGameMode(IMessage message)
    {
        // Re-entering BrawlModeEntityState starts a fresh 180-second countdown and new NPC
        // spawning in its Enter.
        Machine.ChangeState<BrawlModeEntityState>();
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
        // The round's actors are destroyed here, not on the game-over path, so they stay in the
        // scene while the result forms are shown.
        Singleton<RuntimeData>.Instance.DestroyAllFlockEntity();
        Context<People1000Entity, PlayerCharacterDefine, People1000Context>.Instance.DestroyAllEntities();
    }
}
