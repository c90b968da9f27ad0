/*
 * Shows the end-of-round results list, submits the player's score and offers replay options.
 * Display runs Init, then closes the GAMEHUD form. Init adds this round's bonus to the stored
 * leaderboard score and submits the total, then opens the jd_finish interstitial. It then rebuilds
 * one row per entry of RuntimeData's sorted list, choosing a prefab by place and by whether the
 * entry is the local player. The button handlers from Awake either restart through LoadingPanel
 * with isStartNewGame false, or return to the main menu by message.
 */
using DG.Tweening;
using lygame;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏主菜单结算
/// </summary>
public class GameOverPanel : BaseUIForm
{
    /// <summary>
    /// 排行榜信息集合
    /// </summary>
    List<InGameRankInfo> _rankInfos;

    /// <summary>
    /// 玩家信息
    /// </summary>
    private GameUserInfo gameUserInfo;
    /// <summary>
    /// Filled by Init with the stored leaderboard total plus this round's bonus, and submitted as a
    /// string.
    /// </summary>
    private int score;
    /// <summary>
    /// 初始化他数据
    /// </summary>
    private void Init()
    {
        // 初始化这一局的人数奖励
        if (Singleton<RuntimeData>.Instance.PlayerInGameRankInfo.RankBonusScore < 0)
        {
            // A negative bonus is clamped to zero before it is added, so a round never lowers the
            // submitted total.
            Singleton<RuntimeData>.Instance.PlayerInGameRankInfo.RankBonusScore = 0;
        }
        // A string that fails to parse leaves score at 0 through TryParse, and an exception from
        // the call also gives 0; e.g. stored "120" with a bonus of 30 submits "150".
        try { int.TryParse(LyGameRank.getSelfRankScore(NetworkConfig.GAMEID, "all"), out score); }
        catch (Exception e) { score = 0; }
        score += Singleton<RuntimeData>.Instance.PlayerInGameRankInfo.RankBonusScore;
        // The callback runs when the submission answers; only codes 0, -1 and 1 are logged, and
        // any other code passes without output.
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
        // 插屏
        LyAds.openAd("jd_finish", (bool isSuccess) =>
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

        // 隐藏复活按钮
        this.GetUIObj("imgBg/btnGrid/btnPerfectAgain").SetActive(false);

        // The button is hidden first and shown again only when the finish_people_size video is
        // already cached, which is the video its click opens.
        if (LyAds.isAdReady("finish_people_size"))
        {
            // 进入界面已经有缓存视频/如果开启广告
            this.GetUIObj("imgBg/btnGrid/btnPerfectAgain").SetActive(true);
        }
        else
        {
            // 进入界面没有缓存视频
            this.GetUIObj("imgBg/btnGrid/btnPerfectAgain").SetActive(false);
        }

        // The own profile is fetched for its head_id, which is used as a sprite name for the local
        // player's row.
        gameUserInfo = LyGameRank.getSelfInfo(NetworkConfig.GAMEID);

        // 获取当前玩家的排名集合
        _rankInfos = Singleton<RuntimeData>.Instance.SortedRankInfoList;
        // 销毁之前的孩子
        foreach (Transform child in transform.Find("imgBg").GetChild(0))
        {
            // Removes rows from an earlier display; Unity's Destroy takes effect at the end of the
            // frame, so old and new rows share the parent until then.
            Destroy(child.gameObject);
        }
        GameObject go = null;
        // i is the 1-based place in the sorted list; e.g. with five entries and the local player
        // third, places 1 and 2 get the first and second prefabs, place 3 gets gameOverMe, and
        // places 4 and 5 get gameOverOther.
        for (int i = 1; i <= _rankInfos.Count; i++)
        {
            // 判断是否是本地玩家
            if (this._rankInfos[i - 1].IsLocalPlayer)
            {
                // The local player gets the gameOverMe row at any place; the child indices below
                // must match that prefab's hierarchy, with head image at 0/0 and rank text at 0/1.
                go = Instantiate(this.ResourceObj("gameOverMe"), transform.Find("imgBg").GetChild(0));
                go.transform.GetChild(0).GetChild(0).GetComponent<Image>().overrideSprite = this.GetHeadImg(gameUserInfo.head_id);
                go.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = this._rankInfos[i - 1].RankNum + "";
                go.transform.GetChild(1).GetComponent<Text>().text = this._rankInfos[i - 1].PlayerName;
                go.transform.GetChild(3).GetComponent<Text>().text = "x" + this._rankInfos[i - 1].FlockNum;
                go.transform.GetChild(4).GetComponent<Text>().text = "" + this._rankInfos[i - 1].RankBonusScore;
            }
            else
            {
                // Negative bonuses of other entries are clamped in place, which changes the
                // entries in the shared sorted list itself.
                if (_rankInfos[i - 1].RankBonusScore < 0)
                {
                    this._rankInfos[i - 1].RankBonusScore = 0;
                }
                switch (i)
                {
                    case 1:
                        go = Instantiate(this.ResourceObj("gameOverFirst"), transform.Find("imgBg").GetChild(0));
                        // The medal prefabs show no rank number, as the prefab marks the place;
                        // children 1, 3, 5 and 6 hold the head, name, flock count and bonus.
                        go.transform.GetChild(3).GetComponent<Text>().text = _rankInfos[i - 1].PlayerName;
                        go.transform.GetChild(5).GetComponent<Text>().text = "x" + _rankInfos[i - 1].FlockNum;
                        go.transform.GetChild(6).GetComponent<Text>().text = "" + this._rankInfos[i - 1].RankBonusScore;
                        print(this._rankInfos[i - 1].Sex);
                        // Sex true selects the manHead sprite and false selects womanHead.
                        if (this._rankInfos[i - 1].Sex)
                        {
                            go.transform.GetChild(1).GetComponent<Image>().overrideSprite = this.GetHeadImg("manHead");
                        }
                        else
                        {
                            go.transform.GetChild(1).GetComponent<Image>().overrideSprite = this.GetHeadImg("womanHead");
                        }
                        break;
                    case 2:
                        go = Instantiate(this.ResourceObj("gameOverSecond"), transform.Find("imgBg").GetChild(0));
                        go.transform.GetChild(3).GetComponent<Text>().text = this._rankInfos[i - 1].PlayerName;
                        go.transform.GetChild(5).GetComponent<Text>().text = "x" + this._rankInfos[i - 1].FlockNum;
                        go.transform.GetChild(6).GetComponent<Text>().text = "" + this._rankInfos[i - 1].RankBonusScore;
                        if (this._rankInfos[i - 1].Sex)
                        {
                            go.transform.GetChild(1).GetComponent<Image>().overrideSprite = this.GetHeadImg("manHead");
                        }
                        else
                        {
                            go.transform.GetChild(1).GetComponent<Image>().overrideSprite = this.GetHeadImg("womanHead");
                        }
                        break;
                    case 3:
                        go = Instantiate(this.ResourceObj("gameOverThird"), transform.Find("imgBg").GetChild(0));
                        go.transform.GetChild(3).GetComponent<Text>().text = this._rankInfos[i - 1].PlayerName;
                        go.transform.GetChild(5).GetComponent<Text>().text = "x" + this._rankInfos[i - 1].FlockNum;
                        go.transform.GetChild(6).GetComponent<Text>().text = "" + this._rankInfos[i - 1].RankBonusScore;
                        if (this._rankInfos[i - 1].Sex)
                        {
                            go.transform.GetChild(1).GetComponent<Image>().overrideSprite = this.GetHeadImg("manHead");
                        }
                        else
                        {
                            go.transform.GetChild(1).GetComponent<Image>().overrideSprite = this.GetHeadImg("womanHead");
                        }
                        break;
                    default:
                        go = Instantiate(this.ResourceObj("gameOverOther"), transform.Find("imgBg").GetChild(0));
                        // Places past three use the generic row, which shows RankNum in child 1.
                        go.transform.GetChild(1).GetComponent<Text>().text = this._rankInfos[i - 1].RankNum + "";
                        go.transform.GetChild(2).GetComponent<Text>().text = this._rankInfos[i - 1].PlayerName;
                        go.transform.GetChild(4).GetComponent<Text>().text = "x" + this._rankInfos[i - 1].FlockNum;
                        go.transform.GetChild(5).GetComponent<Text>().text = this._rankInfos[i - 1].RankBonusScore + "";
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Init runs before base.Display, so the rows and buttons are set up before the base display
    /// runs.
    /// </summary>
    public override void Display()
    {
        Init();
        // 关闭游戏界面
        UIManager.Instance.CloseUIForms(UIType.GAMEHUD);
        base.Display();
    }

    /// <summary>
    /// The handlers are registered once per instance here, not on each Display.
    /// </summary>
    private void Awake()
    {
        this.RegisterBtnEvent("imgBg/btnGrid/btnAgain", (GameObject go) =>
        {
            CloseUIForm();
            // A false flag makes LoadingPanel.LoadEnd send the restart message instead of entering
            // a new game mode.
            LoadingPanel.isStartNewGame = false;
            OpenUIForm(UIType.LOADING);
        });

        this.RegisterBtnEvent("imgBg/btnGrid/btnPerfectAgain", (GameObject go) =>
        {
            BtnPerfectAgainClick();
        });

        this.RegisterBtnEvent("imgBg/btnBack", (GameObject go) =>
        {
            CloseUIForm();
            // Closes the results and sends the back-to-main-menu message.
            MessageDispatcher.SendMessage("BrawlModeEndEntityState_BackToMainMenu", 0.0f);
        });
    }

    private void BtnPerfectAgainClick()
    {
        // A false result from opening the video shows a toast asking the player to try again
        // later.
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
                // Only a rewarded close restarts, using the same steps as btnAgain plus setting
                // IsLookAd to true; an unrewarded close leaves this panel open.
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
    /// 激活返回按钮
    /// </summary>
    private void ActiveBackBtn()
    {
        // Makes the back button visible.
        this.GetUIObj("imgBg/btnBack").SetActive(true);
    }


    private GameObject ResourceObj(string path)
    {
        // Resources.Load returns null when no prefab exists at the path, and Instantiate then
        // throws.
        return Resources.Load<GameObject>("Prefabs/UI/GameOver/" + path);
    }

    private Sprite GetHeadImg(string path)
    {
        // A missing sprite yields null, and an Image whose overrideSprite is null shows its own
        // sprite.
        return Resources.Load<Sprite>("Prefabs/UI/Icon/" + path);
    }
}
