/*
 * Loading screen that fills a bar from 0 to 100 over loadTime seconds, then continues the flow.
 * Display tweens the int progress with DOTween and sets a timer for the same duration, so LoadEnd
 * fires about when the bar reaches 100. Update redraws the bar and text every frame. The static
 * isStartNewGame flag, set by the calling panel before opening this form, picks the message
 * LoadEnd sends.
 */
using DG.Tweening;
using Timers;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 开始游戏的LoadingPanel
/// </summary>
public class LoadingPanel : BaseUIForm
{
    private int progress = 0;
    private float loadTime = 3;
    /// <summary>
    /// Static so other panels can set it before opening this form; true enters a new mode and false
    /// restarts the current one.
    /// </summary>
    public static bool isStartNewGame = false;

    Text txtProgress;
    Image imgProgress;

    public LoadingPanel()
    {
    }

    // 初始化组件
    void Awake()
    {
        txtProgress = GetUIObj("txtProgress").GetComponent<Text>();
        imgProgress = GetUIObj("imgBar").GetComponent<Image>();
    }


    public override void Display()
    {
        base.Display();

        // Reset so each display starts the bar at zero.
        progress = 0;

        DOTween.To(() => progress, x => progress = x, 100, loadTime);

        MonoSingleton<TimersManager>.Instance.SetTimer(this, loadTime, LoadEnd);
    }

    private void Update()
    {
        // e.g. progress 42 gives a fillAmount of 0.42 and shows 42%.
        imgProgress.fillAmount = progress / 100f;
        txtProgress.text = "正在加载" + progress + "%···";
    }

    /// <summary>
    /// 读取完毕的响应事件
    /// </summary>
    void LoadEnd()
    {
        // Both branches then call CloseOtherUIForm with MAIN; only the message differs.
        CloseUIForm();

        if (isStartNewGame)
        {
            // 开始新游戏
            MessageDispatcher.SendMessage("MainMenuState_EnterSelectedGameMode", 0.0f);
            CloseOtherUIForm(UIType.MAIN);
        }
        else
        {
            // 再来一次
            MessageDispatcher.SendMessage("BrawlModeEndEntityState_RestartGameMode", 0.0f);
            CloseOtherUIForm(UIType.MAIN);
        }
    }

    public override void Hiding()
    {
        // Clears the pending timer so LoadEnd cannot fire after the form is hidden.
        MonoSingleton<TimersManager>.Instance.ClearTimer(LoadEnd);
        base.Hiding();
    }
}
