using UnityEngine;
using lygame;

/// <summary>
/// 续局面板
/// </summary>
public class PausePanel : BaseUIForm
{

    /// <summary>
    /// Button paths are relative to this form; renaming a child under imgBg silently leaves that
    /// button without a handler.
    /// </summary>
    void Awake()
    {
        RegisterBtnEvent("imgBg/btnContinue", (go) => BtnContinueClick());
        RegisterBtnEvent("imgBg/btnReplay", (go) => BtnReplayClick());
        RegisterBtnEvent("imgBg/btnBackMainPage", (go) => BtnBackMainPageClick());
    }
    static OpenAdResultCallback gv;

    void Init()
    {
        LyAds.openAd("pause", (isSuccess) => {
            if (isSuccess)
            {
            }
        }, null);
    }
    /// <summary>
    /// The pause ad is requested on every Display, so each pause can show a new ad.
    /// </summary>
    public override void Display()
    {
        Init();
        base.Display();
    }
    private void BtnContinueClick()
    {
        MessageDispatcher.SendMessage("CommonState_ResumeGame", 0f);
        CloseUIForm();
    }

    private void BtnReplayClick()
    {
        // The restart message is sent before the panels close and loading opens; the loading panel
        // reads isStartNewGame, so that flag must be set before OpenUIForm(UIType.LOADING).
        MessageDispatcher.SendMessage("BrawlModeEntityState_RestartGameMode",0f);
        CloseUIForm();
        CloseOtherUIForm(UIType.GAMEHUD);
        LoadingPanel.isStartNewGame = true;
        OpenUIForm(UIType.LOADING);
    }

    void BtnBackMainPageClick()
    { 
        // The HUD and this form are closed before the main menu is opened.
        MessageDispatcher.SendMessage("BrawlModeEntityState_BackToMainMenu",0f);
        CloseOtherUIForm(UIType.GAMEHUD);
        CloseUIForm();
        OpenUIForm(UIType.MAIN);
    }
}
