/*
 * Main menu: wires the menu buttons, shows the best score and animates two promotion buttons.
 * Awake caches the promo buttons, then calls CheckSDKButtonStatus, which fetches promo data and
 * downloads each icon in a coroutine. Awake also opens the banner ad and starts two endlessly
 * pulsing scale tweens. Display refreshes the score text through Init. Starting a game goes
 * through the HINT form when the start_people_size video is cached, and straight into play
 * otherwise.
 */
using DG.Tweening;
using lygame;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainPanel : BaseUIForm
{
    /// <summary>
    /// Refilled by CheckSDKButtonStatus; null means no promo for that slot, and its button is
    /// hidden.
    /// </summary>
    private IPromoteAppData iPromoteAppData_1 = null;
    private IPromoteAppData iPromoteAppData_2 = null;

    Button promoButton_1;
    Button promoButton_2;
    Text txtMaxScore;
    Text txtPlayerName;

    /// <summary>
    /// Pulse tweens for the two promo buttons.
    /// </summary>
    private Tween tweener1;
    private Tween tweener2;

    public MainPanel()
    {

    }

    private void Awake()
    {
        // The fields must be set before CheckSDKButtonStatus and the tweens use them.
        promoButton_1 = GetUIObj("promoButton_1").GetComponent<Button>();
        promoButton_2 = GetUIObj("promoButton_2").GetComponent<Button>();

        this.RegisterBtnEvent("btnSet", (GameObject go) =>
        {
            this.OpenUIForm(UIType.SET);
        });

        this.RegisterBtnEvent("btnSet", (GameObject go) =>
        {
            this.OpenUIForm(UIType.SET);
        });

        this.RegisterBtnEvent("btnRank", (GameObject go) =>
        {
            this.OpenUIForm(UIType.RANK);
        });

        this.RegisterBtnEvent("btnHelp", (GameObject go) =>
        {
            this.OpenUIForm(UIType.HELP);
        });

        this.RegisterBtnEvent("btnSkin", (GameObject go) =>
        {
            this.OpenUIForm(UIType.SKIN);
        });

        this.RegisterBtnEvent("btnPlayGame", (GameObject go) =>
        {
            BtnStartGameClick();
        });

        // Runs after the promo buttons are cached, because it hides or updates them.
        this.CheckSDKButtonStatus();

        RegisterBtnEvent("promoButton_1", (GameObject go) =>
        {
            Dictionary<string, string> args = new Dictionary<string, string>();
            // After open() runs, the promo data is fetched again and the icons reloaded, so a
            // button may change or hide after a click.
            if (this.iPromoteAppData_1.open())
            {
                args.Add("success", "1");
            }
            else
            {
                args.Add("success", "0");
            }
            CheckSDKButtonStatus();
        });

        RegisterBtnEvent("promoButton_2", (GameObject go) =>
        {
            Dictionary<string, string> args = new Dictionary<string, string>();
            if (this.iPromoteAppData_2.open())
            {
                args.Add("success", "1");
            }
            else
            {
                args.Add("success", "0");
            }
            CheckSDKButtonStatus();
        });

        // 盘房显示
        LyAds.openAd("banner", (bool isSuccess) =>
        {
            if (isSuccess)
            {
                // 观看成功
            }
            else
            {
                // 广告未准备好或者激励视频未看完
            }
        }, null);
        
        // Scales to 1.2 over 0.3 seconds and back, looping forever with -1 and Yoyo;
        // SetAutoKill(false) keeps the tween alive after it completes.
        tweener1 = promoButton_1.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.3f);
        tweener1.SetAutoKill(false);
        tweener1.SetEase(Ease.Linear);
        // 设置循环播放
        tweener1.SetLoops(-1, LoopType.Yoyo);

        tweener2 = promoButton_2.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.3f);
        tweener2.SetAutoKill(false);
        tweener2.SetEase(Ease.Linear);
        // 设置循环播放
        tweener2.SetLoops(-1, LoopType.Yoyo);
    }

    public void Init()
    {
        // Looked up on every Display; shows the stored score string exactly as returned, without
        // parsing.
        txtMaxScore = GetUIObj("Image/txtMaxScore").GetComponent<Text>();
        txtMaxScore.text = LyGameRank.getSelfRankScore(NetworkConfig.GAMEID, "all");
        txtPlayerName = GetUIObj("txtPlayerName").GetComponent<Text>();
        txtPlayerName.text = string.Empty;
    }

    public override void Display()
    {
        Init();
        base.Display();
    }

    public override void Hiding()
    {
        base.Hiding();
    }
    /// <summary>
    /// 开始游戏按钮点击
    /// </summary>
    private void BtnStartGameClick()
    {
        // With a cached video the HINT form opens and this panel stays open; otherwise play starts
        // at once and IsLookAd is reset to false.
        if (LyAds.isAdReady("start_people_size"))
        {
            OpenUIForm(UIType.HINT);
        }
        else
        {
            CloseUIForm();
            this.OpenUIForm(UIType.GAMEHUD);
            MessageDispatcher.SendMessage("MainMenuState_EnterSelectedGameMode", 0.0f);
            Singleton<RuntimeData>.Instance.IsLookAd = false;
        }
    }

    /// <summary>
    /// Each slot with data gets an icon download; each slot without data has its button hidden.
    /// </summary>
    private void CheckSDKButtonStatus()
    {
        this.iPromoteAppData_1 = LyGames.fetchPromotAppData("1");
        this.iPromoteAppData_2 = LyGames.fetchPromotAppData("2");

        // 盘房图标
        LyGames.getWhShareIconPath();
        // 盘房展示的icon路径

        if (iPromoteAppData_1 != null)
        {
            string url = iPromoteAppData_1.getIconPath();
            StartCoroutine(CheckSDKButtonCoroutine(promoButton_1, url));
        }
        else
        {
            this.promoButton_1.gameObject.SetActive(false);
        }

        if (iPromoteAppData_2 != null)
        {
            string url = iPromoteAppData_2.getIconPath();
            StartCoroutine(CheckSDKButtonCoroutine(promoButton_2, url));
        }
        else
        {
            this.promoButton_2.gameObject.SetActive(false);
        }
    }

    //协同本地读取数据
    IEnumerator CheckSDKButtonCoroutine(Button button, string url)
    {
        // Shows a button that an earlier check hid, before its icon arrives.
        if (!button.gameObject.activeInHierarchy)
        {
            button.gameObject.SetActive(true);
        }

        WWW targetFile = new WWW(url);

        // Waits one frame at a time until the download finishes; a failed download leaves the
        // button's old image.
        yield return new WaitUntil(()
            => targetFile.isDone == true);

        if (!string.IsNullOrEmpty(targetFile.error))
        {
            targetFile.Dispose();
            yield break;
        }

        // The texture is read before Dispose, which releases the request.
        Texture2D iconTexture = targetFile.texture;
        targetFile.Dispose();
        // The sprite covers the whole texture with a centred pivot, and SetNativeSize sizes the
        // Image to the texture, e.g. 128x128 pixels for a 128x128 icon.
        Sprite iconSprite = Sprite.Create(iconTexture, new Rect(0, 0, iconTexture.width, iconTexture.height), new Vector2(0.5f, 0.5f));

        Image iconImage = button.GetComponent<Image>();
        iconImage.sprite = iconSprite;
        iconImage.SetNativeSize();
    }
}
