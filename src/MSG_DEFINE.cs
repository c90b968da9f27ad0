/// <summary>
/// Holds string constants that serve as message keys, grouped by area: scene loading, main menu,
/// brawl mode, common pause and resume, camera, crate role selection, UI show, hide and panel
/// updates, and level actors. A sender and a listener match on the string value, not the field
/// name. Most values equal their names, but CommonState_PauseGame's does not, so code should
/// reference the constant rather than retype its text. Every value here is distinct, and a new key
/// needs an unused value to avoid colliding with these. Because they are const, their values are
/// compiled into each using assembly.
/// </summary>
public class MSG_DEFINE
{
    public const string MsgSceneReadyLoadNextScene = "MsgSceneReadyLoadNextScene";
    public const string MsgSceneActiveSceneChanged = "MsgSceneActiveSceneChanged";
    public const string MsgSceneNextSceneLoadComplete = "MsgSceneNextSceneLoadComplete";

    //Main menu
    public const string MainMenuState_EnterSelectedGameMode = "MainMenuState_EnterSelectedGameMode";

    public const string BrawlModeEntityState_BackToMainMenu = "BrawlModeEntityState_BackToMainMenu";
    public const string BrawlModeEntityState_EndGameMode = "BrawlModeEntityState_EndGameMode";
    public const string BrawlModeEntityState_RestartGameMode = "BrawlModeEntityState_RestartGameMode";
    public const string BrawlModeEndEntityState_BackToMainMenu = "BrawlModeEndEntityState_BackToMainMenu";
    public const string BrawlModeEndEntityState_RestartGameMode = "BrawlModeEndEntityState_RestartGameMode";
    

    //Common
    public const string CommonState_PauseGame = "CommonState_GamePaused";
    public const string CommonState_ResumeGame = "CommonState_ResumeGame";

    public const string CameraCtrl_ZoomOnFlock = "CameraCtrl_ZoomOnFlock";

    public const string SkinPeopleCrateSystem_SelectPlayerRole = "SkinPeopleCrateSystem_SelectPlayerRole";
    public const string SkinPeopleCrateSystem_StartPlayerRole = "SkinPeopleCrateSystem_StartPlayerRole";

    //----UI-----
    public const string Msg_UI_Show = "Msg_UI_Show";
    public const string Msg_UI_Hide = "Msg_UI_Hide";
    public const string Msg_UI_Destory = "Msg_UI_Destory";

    public const string Update_PlayingPanelTimeText = "Update_PlayingPanelTimeText";
    //for update the all player information in playing panel
    public const string Update_PlayingPanelAllPlayerInfo = "Update_PlayingPanelAllPlayerInfo";
    //for update the local player information in playing panel
    public const string Update_LocalPlayerKillNum = "Update_LocalPlayerKillNum";
    public const string Active_KillRobotInfo = "Active_KillRobotInfo";
    
    
    //Level
    public const string Msg_LevelActor_Add = "Msg_LevelActor_Add";
    public const string Msg_LevelActor_Remove = "Msg_LevelActor_Remove";


}
