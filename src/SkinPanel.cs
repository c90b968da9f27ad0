/*
 * Skin unlocking panel. Each Display recomputes the player's best score, turns every full 50
 * points not yet counted into goods 3000, and shows progress toward the next multiple of 50. The
 * free button spends one goods 3000 to unlock the skin last clicked in a SkinItemCol; the video
 * button unlocks it after a rewarded "skin_unlock" ad. Both paths mark the skin owned, select it,
 * save it and send the same selection message.
 */
using UnityEngine;
using UnityEngine.UI;
using lygame;
using pb;

public class SkinPanel : BaseUIForm {
    public int currentPanelSkinID;

    /// <summary>
    /// Set by SkinItemCol on click; both unlock paths call its UpdateSelfInfo, so an entry must be
    /// clicked first.
    /// </summary>
    public SkinItemCol skinItemCol;

    public Text txtCount;
    public Text txtScore;
    public Image imgSld;

    GameObject btnFree;
    GameObject btnNow;
    int maxScore;
    static OpenAdResultCallback gp;
    void Awake()
    {
        btnFree = GetUIObj("imgBg/btnGrids/btnFree");
        btnNow = GetUIObj("imgBg/btnGrids/btnNow");
        RegisterBtnEvent("btnClose",delegate(GameObject go) {
            CloseUIForm();
        });

        RegisterBtnEvent("imgBg/btnGrids/btnFree",delegate(GameObject go) {
            BtnFreeClick();
        });

        RegisterBtnEvent("imgBg/btnGrids/btnNow", delegate (GameObject go) {
            BtnNowVideoClick();
        });
    }

    private void BtnFreeClick()
    {
        // Acts only when the skin is still unowned and at least one goods 3000 is held; otherwise
        // the click does nothing.
        if (LyGameRank.getSelfGoods(NetworkConfig.GAMEID,currentPanelSkinID,0) == 0 &&
            LyGameRank.getSelfGoods(NetworkConfig.GAMEID, 3000, 0) > 0)
        {
            // The skin is granted only if spending one goods 3000 succeeds.
            if (LyGameRank.useSelfGoods(NetworkConfig.GAMEID, 3000, 1, 0))
            {
                print("解锁成功,购买次数减一");
                LyGameRank.setSelfGoods(NetworkConfig.GAMEID, currentPanelSkinID, 1);
                GameKernel.GetDataCenter().SkinData.CurSkinId = currentPanelSkinID;
                btnFree.SetActive(false);
                btnNow.SetActive(false);
                skinItemCol.UpdateSelfInfo();
                txtCount.text = LyGameRank.getSelfGoods(NetworkConfig.GAMEID, 3000, 0) + "次";
                GameKernel.GetDataCenter().SaveCurSelectSkin(currentPanelSkinID);
                MessageDispatcher.SendMessage(this, "SkinPeopleCrateSystem_SelectPlayerRole", GameKernel.GetDataCenter().SkinData.CurSkinId, 0.0f);
            }
            else
            {
                print("解锁失败");
            }
        }
        else
        {

        }
    }

    private void BtnNowVideoClick()
    {
        OpenAdResultCallback callback = delegate (bool isSucces) 
        {
            // This callback only reports whether the ad opened; a failure shows a toast and grants
            // nothing.
            if (isSucces)
            {
            }
            else
            {
                LyGames.showToast("暂无视频广告，请稍后再试");
            }
        };
        OnAdCloseCallback closeBlock = delegate (bool isReward) 
        {
            // The skin is granted only when the ad closes with a reward.
            if (isReward)
            {
                LyGameRank.setSelfGoods(NetworkConfig.GAMEID, currentPanelSkinID, 1);
                GameKernel.GetDataCenter().SkinData.CurSkinId = currentPanelSkinID;
                btnFree.SetActive(false);
                btnNow.SetActive(false);
                skinItemCol.UpdateSelfInfo();

                GameKernel.GetDataCenter().SaveCurSelectSkin(currentPanelSkinID);
                MessageDispatcher.SendMessage(this, "SkinPeopleCrateSystem_SelectPlayerRole", GameKernel.GetDataCenter().SkinData.CurSkinId, 0.0f);
            }
        };

        LyAds.openAd("skin_unlock",callback,closeBlock);

    }

    void Init()
    {
        if (LyGameRank.getSelfRankScore(NetworkConfig.GAMEID, "all") == null)
        {
            maxScore = 0;
        }
        else
        {
            // A score that fails to parse leaves maxScore at 0.
            int.TryParse(LyGameRank.getSelfRankScore(NetworkConfig.GAMEID, "all"),out maxScore);
        }
        if (maxScore >= 50)
        {
            // Goods 5000 holds the score already converted. Example: maxScore 175 with 50 stored
            // gives (175 - 50) / 50 = 2 new tokens and stores 150; the next Display gives (175 -
            // 150) / 50 = 0.
            int unlockCount = (maxScore - LyGameRank.getSelfGoods(NetworkConfig.GAMEID, 5000, 0))/50;
            if (unlockCount > 0 && maxScore > LyGameRank.getSelfGoods(NetworkConfig.GAMEID,5000,0))
            {
                // The stored value is rounded down to a multiple of 50, so leftover points (25 in
                // the example) count toward the next token.
                LyGameRank.setSelfGoods(NetworkConfig.GAMEID, 5000, maxScore / 50 * 50);
            }
            LyGameRank.addSelfGoods(NetworkConfig.GAMEID, 3000, unlockCount, 0);
        }
        else
        {
            // Below 50, the token count is reset to zero.
            LyGameRank.setSelfGoods(NetworkConfig.GAMEID, 3000, 0);
        }
        // The target is the next multiple of 50 above the score: 175 shows 175/200 with fill
        // 0.875, and 200 shows 200/250.
        txtScore.text = maxScore + "/" + ((maxScore/50 + 1)*50);
        imgSld.fillAmount = (float)maxScore / ((maxScore/50 + 1) * 50);
        txtCount.text = LyGameRank.getSelfGoods(NetworkConfig.GAMEID, 3000, 0) + "次";
        // Both unlock buttons start hidden; SkinItemCol shows them when an unowned skin is
        // clicked.
        btnFree.SetActive(false);
        btnNow.SetActive(false);
    }

    public override void Display()
    {
        Init();
        base.Display();
    }
}
