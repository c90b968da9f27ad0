/*
 * Prompts the player to leave a comment. Awake registers a close button and a comment button. When
 * the comment page returns, the panel adds 50 to the stored leaderboard score, submits the total
 * and closes. Start calls setSelfGoods once with fixed arguments.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using lygame;

public class PingLunPanel : BaseUIForm
{
    private int score;
    // Use this for initialization
    private void Awake()
    {
        this.RegisterBtnEvent("imgBg/btnClose", (GameObject go) =>
            {
                this.CloseUIForm();
            });
        this.RegisterBtnEvent("imgBg/btnPingLun", (GameObject go) =>
        {
            Debug.Log("进行评论.");
            // This callback runs when the player returns from the comment page.
            LyGames.openComment(new OnJumpReturnCallback(() =>
            {
                Debug.Log("评论完成.");
                // A failed parse or an exception leaves score at 0, so the submitted value is at
                // least 50.
                try { int.TryParse(LyGameRank.getSelfRankScore(NetworkConfig.GAMEID, "all"), out score); }
                catch (Exception e) { score = 0; }
                // e.g. stored "300" submits "350".
                score += 50;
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
                // Closes right after the submission starts, without waiting for the result
                // callback.
                this.CloseUIForm();
            }));
        });
    }
    private void Init()
    {

    }

    void Start()
    {
        // Called once when the component starts, with the arguments exactly as written.
        LyGameRank.setSelfGoods(NetworkConfig.GAMEID, 4000, 1);
    }

    public override void Display()
    {
        Init();
        base.Display();
    }
}
