/*
 * Shows the results after the local player is killed: the killer's head, name and flock count, and
 * the player's own row. Display runs Init first, because Init sets up the state that ActiveMyInfo
 * reads. Init submits the stored score plus this round's bonus, closes GAMEHUD through
 * CloseOtherUIForm and opens the jd_death interstitial. The Awake buttons restart through
 * LoadingPanel, with the video-gated restart setting IsLookAd, or send the back-to-main-menu
 * message.
 */
using DG.Tweening;
using lygame;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 玩家被杀死
/// </summary>
public class KillGameOverPanel : BaseUIForm
{
    /// <summary>
    /// Seconds; nothing reads it.
    /// </summary>
    public float JiShiTime = 3f;

    /// <summary>
    /// These public fields are serialized and set in the Inspector; Init fills the head and text
    /// fields with the killer's data.
    /// </summary>
    public Button btnBack;
    public Image imgHead;
    public Text txtEnemyName;
    public Text txtPersonNum;

    private GameUserInfo gameUserInfo;
    /// <summary>
    /// 玩家信息
    /// </summary>
    private InGameRankInfo _myRankInfos;
    /// <summary>
    /// 机器人信息
    /// </summary>
    private InGameRankInfo robotGameInfo;
    /// <summary>
    /// Set by Init to the parsed stored score plus the clamped bonus.
    /// </summary>
    private int score;
    /// <summary>
    /// Handlers are registered once per instance, not on each Display.
    /// </summary>
    private void Awake()
    {
        this.RegisterBtnEvent("imgBg/btnGrid/btnAgain", (GameObject go) =>
        {
            this.BtnAgainClick();
        });

        this.RegisterBtnEvent("imgBg/btnGrid/btnPerfectAgain", (GameObject go) =>
        {
            BtnPerfectAgainClick();
        });

        this.RegisterBtnEvent("imgBg/btnBack", (GameObject go) =>
        {
            this.BtnBackClick();
        });

    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    private void Init()
    {
        // 初始化这一局的人数奖励
        if (Singleton<RuntimeData>.Instance.PlayerInGameRankInfo.RankBonusScore < 0)
        {
            // Clamped so the bonus added below is never negative.
            Singleton<RuntimeData>.Instance.PlayerInGameRankInfo.RankBonusScore = 0;
        }
        // A parse failure or an exception leaves score at 0, so only the bonus is submitted in
        // that case.
        try { int.TryParse(LyGameRank.getSelfRankScore(NetworkConfig.GAMEID, "all"), out score); }
        catch (Exception e) { score = 0; }
        score += Singleton<RuntimeData>.Instance.PlayerInGameRankInfo.RankBonusScore;
        // Only return codes 0, -1 and 1 are logged.
        LyGameRank.submitRankScore(NetworkConfig.GAMEID, score + string.Empty, (int retCode) =>
        {
            if (retCode == 0)
            {
                Debug.Log("StackingUp: Submit score SUCCESS!");
            }
            else if (retCode == -1)
            {
                Debug.Log("StackingUp: Submit score NETWORK ERROR!");
            }
            else if (retCode == 1)
            {
                Debug.Log("StackingUp: Submit score SUBMIT RANK SCORE ERROR!");
            }
        });

        // 隐藏复活按钮
        this.GetUIObj("imgBg/btnGrid/btnPerfectAgain").SetActive(false);
        // 关闭之前界面的界面
        CloseOtherUIForm(UIType.GAMEHUD);

        // The profile's head_id is read later by ActiveMyInfo.
        gameUserInfo = LyGameRank.getSelfInfo(NetworkConfig.GAMEID);

        this._myRankInfos = Singleton<RuntimeData>.Instance.PlayerInGameRankInfo;
        // The next lines read KillerRankInfo fields without a null check, so it must be set before
        // this form displays.
        robotGameInfo = _myRankInfos.KillerRankInfo;

        // 判断是否有缓存视频
        if (LyAds.isAdReady("game_reborn"))
        {
            // Shown only when the game_reborn video is cached.
            this.GetUIObj("imgBg/btnGrid/btnPerfectAgain").SetActive(true);
        }
        else
        {
            this.GetUIObj("imgBg/btnGrid/btnPerfectAgain").SetActive(false);
        }

        // Sex true selects the manHead sprite and false selects womanHead.
        if (robotGameInfo.Sex)
        {
            this.imgHead.overrideSprite = this.GetHeadImg("manHead");
        }
        else
        {
            this.imgHead.overrideSprite = this.GetHeadImg("womanHead");
        }
        txtEnemyName.text = robotGameInfo.PlayerName;
        txtPersonNum.text = "x" + robotGameInfo.FlockNum;

        // 插屏
        LyAds.openAd("jd_death", (bool isSuccess) =>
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
    }
    public override void Display()
    {
        // Must run before ActiveMyInfo, which reads _myRankInfos and gameUserInfo set here.
        Init();

        // 显示数据
        this.ActiveMyInfo();

        base.Display();
    }

    public override void Hiding()
    {
        base.Hiding();
    }

    /// <summary>
    /// 再来一次按钮点击
    /// </summary>
    private void BtnAgainClick()
    {
        this.CloseUIForm();
        // A false flag makes LoadingPanel send the restart message when loading ends.
        LoadingPanel.isStartNewGame = false;
        this.OpenUIForm(UIType.LOADING);
    }
    private void BtnPerfectAgainClick()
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
            if (isReward)
            {
                // Only a rewarded close restarts; IsLookAd records that a video was watched.
                this.CloseUIForm();
                LoadingPanel.isStartNewGame = false;
                this.OpenUIForm(UIType.LOADING);
                Singleton<RuntimeData>.Instance.IsLookAd = true;
                // 视频看完后的回调
                // 不发奖励
            }
        };
        LyAds.openAd("finish_people_size", openAdResultCallback, onAdCloseCallback);
    }
    /// <summary>
    /// 初始化玩家数据
    /// </summary>
    private void ActiveMyInfo()
    {
        // The me row's layout differs from GameOverPanel's gameOverMe: child 0/0 is the rank text
        // and 0/1 the head image.
        this.GetUIObj("imgBg/me").transform.GetChild(0).GetChild(0).GetComponent<Text>().text = this._myRankInfos.RankNum + "";
        this.GetUIObj("imgBg/me").transform.GetChild(0).GetChild(1).GetComponent<Image>().overrideSprite = GetHeadImg(gameUserInfo.head_id);
        this.GetUIObj("imgBg/me").transform.GetChild(1).GetComponent<Text>().text = this._myRankInfos.PlayerName;
        // Shows the bonus after Init's clamp, so it is never negative; child 5 is blanked.
        this.GetUIObj("imgBg/me").transform.GetChild(4).GetComponent<Text>().text = "" + this._myRankInfos.RankBonusScore;
        this.GetUIObj("imgBg/me").transform.GetChild(5).GetComponent<Text>().text = "";
    }
    /// <summary>
    /// 激活返回按钮
    /// </summary>
    private void ActiveBackBtn()
    {
        // Makes the back button visible through the serialized field.
        this.btnBack.gameObject.SetActive(true);
    }
    /// <summary>
    /// 按下返回按钮
    /// </summary>
    private void BtnBackClick()
    {
        CloseUIForm();
        // Closes this form and sends the back-to-main-menu message.
        MessageDispatcher.SendMessage("BrawlModeEndEntityState_BackToMainMenu", 0.0f);
    }

    private Sprite GetHeadImg(string path)
    {
        // Sprite names come from Prefabs/UI/Icon; a missing name gives null.
        return Resources.Load<Sprite>("Prefabs/UI/Icon/" + path);
    }
}
