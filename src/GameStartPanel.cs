/*
 * Offers to start the selected game mode either directly or after a rewarded video. Both routes
 * close this form, call CloseOtherUIForm with MAIN, open GAMEHUD and send the enter-mode message.
 * The video route also sets IsLookAd, and only if the video is rewarded.
 */
using lygame;
using UnityEngine;
using UnityEngine.UI;

public class GameStartPanel : BaseUIForm
{
    public GameStartPanel()
    {

    }

    /// <summary>
    /// Registers the three button handlers; Display calls it each time the form is shown.
    /// </summary>
    private void Init()
    {
        this.RegisterBtnEvent("btnVideo", (GameObject go) =>
        {
            this.BtnVideoClick();
        });

        this.RegisterBtnEvent("btnPlay", (GameObject go) =>
        {
            BtnPlayClick();

        });

        this.RegisterBtnEvent("btnClose", (GameObject go) =>
            {
                this.CloseUIForm();
            });
    }


    public override void Display()
    {
        Init();
        base.Display();
    }

    private void BtnVideoClick()
    {
        OpenAdResultCallback openAdResultCallback = delegate (bool isSucces)
        {
            if (!isSucces)
            {
                LyGames.showToast("暂无视频广告，请稍后再试");
            }
        };

        OnAdCloseCallback onAdCloseCallback = delegate (bool isReward)
        {
            // An unrewarded close does nothing and leaves this form open.
            if (isReward)
            {
                this.CloseUIForm();
                this.CloseOtherUIForm(UIType.MAIN);
                this.OpenUIForm(UIType.GAMEHUD);
                MessageDispatcher.SendMessage("MainMenuState_EnterSelectedGameMode", 0.0f);
                Singleton<RuntimeData>.Instance.IsLookAd = true;
                // 视频看完后的回调
                // 不发奖励
            }
        };
        LyAds.openAd("start_people_size", openAdResultCallback, onAdCloseCallback);
    }

    /// <summary>
    /// GAMEHUD is opened before the enter-mode message is sent.
    /// </summary>
    private void BtnPlayClick()
    {
        this.CloseUIForm();
        this.CloseOtherUIForm(UIType.MAIN);
        this.OpenUIForm(UIType.GAMEHUD);
        MessageDispatcher.SendMessage("MainMenuState_EnterSelectedGameMode", 0.0f);
    }
}
