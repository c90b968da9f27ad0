/*
 * Shows the "all" leaderboard for the current game. The first three entries fill fixed podium
 * slots, the rest scroll in a recycled grid, and the player's own name, rank, score and head
 * picture fill a footer. Display fills the footer at once and calls Inits half a second later.
 * Inits reads the list, draws the podium, sizes the grid and hands it UpdateChildrenCallback,
 * which maps each grid row back into weekRankInfos.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using lygame;
using pb;

public class RankPanel : BaseUIForm {
	public Transform grids;

	public Text txtMyName;
	public Text txtMyRank;
	public Text txtMyScore;
	public Image imgHead;

	private List<GameRankUserInfo> weekRankInfos;
	private InfinityGridLayoutGroupRank infinityGridLayoutGroupRank;
	/// <summary>
	/// Number of grid rows: the entry count minus the three podium entries, never below zero.
	/// </summary>
	private int amount = 5;

	private void Inits()
	{
		weekRankInfos = LyGameRank.getRankInfo(NetworkConfig.GAMEID, "all");
		if (weekRankInfos != null)
		{
			if (weekRankInfos.Count <= 3)
			{
				amount = 0;
			}
			else
			{
				// For example, 10 entries give 7 grid rows.
				amount = weekRankInfos.Count - 3;
			}
		}
		else
		{
			amount = 0;
		}
		print(amount + "       Grid      amount");
		UpdateQianSanRank();
		infinityGridLayoutGroupRank = grids.GetComponent<InfinityGridLayoutGroupRank>();
		// The row count is set before the fill callback is attached.
		infinityGridLayoutGroupRank.SetAmount(amount);
		infinityGridLayoutGroupRank.updateChildrenCallback = UpdateChildrenCallback;
		RegisterBtnEvent("btnClose", delegate (GameObject go) {
			CloseUIForm();
		});
	}

	public override void Display() {
		// Inits is started by name through Invoke, so renaming it stops the delayed load; the
		// footer below does not wait for it.
		Invoke("Inits", 0.5f);
		ActiveMyRankInfo();
		base.Display();
	}

	private void ActiveMyRankInfo()
	{
		GameUserInfo selfInfo = LyGameRank.getSelfInfo(NetworkConfig.GAMEID);
		txtMyName.text = selfInfo.user_name;
		// Ranks from 1 to 100 show as numbers; any other value, including 0 or a negative, shows
		// "...".
		if (LyGameRank.getSelfRankId(NetworkConfig.GAMEID, "all")<=100 && LyGameRank.getSelfRankId(NetworkConfig.GAMEID, "all") > 0) {
			txtMyRank.text = LyGameRank.getSelfRankId(NetworkConfig.GAMEID, "all") + "";
		}
		else {
			txtMyRank.text = LyGameRank.getSelfRankId(NetworkConfig.GAMEID, "all") + "";
			txtMyRank.text = "...";
		}
        // A null or empty score is shown as 0.
        if(string.IsNullOrEmpty(LyGameRank.getSelfRankScore(NetworkConfig.GAMEID, "all")))
        {
            txtMyScore.text = "0";
        }
        else
        {
            txtMyScore.text = LyGameRank.getSelfRankScore(NetworkConfig.GAMEID, "all");
        }
		imgHead.overrideSprite = GetHeadSprite("Prefabs/UI/Icon/"+LyGameRank.getSelfInfo(NetworkConfig.GAMEID).head_id);
	}

	private void UpdateChildrenCallback(int index, Transform item)
	{
		if (weekRankInfos != null)
		{
			// Row indexes skip the podium: row 0 shows entry 3 (the fourth), row 1 shows entry 4,
			// and rows past the list are left untouched.
			if (index < weekRankInfos.Count - 3)
			{
				item.GetChild(1).GetComponent<Text>().text = weekRankInfos[index+3].rank_id + "";
				item.GetChild(2).GetComponent<Text>().text = weekRankInfos[index+3].user_name;
				item.GetChild(3).GetComponent<Text>().text = weekRankInfos[index+3].score;
			}
		}
	}

	private void UpdateQianSanRank()
	{
		// Fallback scores for empty podium slots are 13 - i, which gives 13, 12 and 11.
		int sumIndex = 13;
		if (weekRankInfos != null)
		{
			for (var i = 0; i < 3; i++)
			{

				if (weekRankInfos.Count > i)
				{
					// Slot child is 2 - i, so entry 0 goes to child 2, entry 1 to child 1 and
					// entry 2 to child 0; inside a slot, child 1 is the head image, child 4 the
					// name and child 5 the score.
					transform.GetChild(0).GetChild(2 - i).GetChild(1).GetComponent<Image>().overrideSprite = GetHeadSprite("Prefabs/UI/Icon/" + weekRankInfos[i].head_id);
					transform.GetChild(0).GetChild(2 - i).GetChild(4).GetComponent<Text>().text = weekRankInfos[i].user_name;
					transform.GetChild(0).GetChild(2 - i).GetChild(5).GetComponent<Text>().text = weekRankInfos[i].score;
				}
				else
				{
					// A slot without an entry gets the womanHead picture, a fixed name with i
					// appended, and the fallback score.
					transform.GetChild(0).GetChild(2 - i).GetChild(1).GetComponent<Image>().overrideSprite = GetHeadSprite("Prefabs/UI/Icon/womanHead");
					transform.GetChild(0).GetChild(2 - i).GetChild(4).GetComponent<Text>().text = "我的名字厉害" + i;
					transform.GetChild(0).GetChild(2 - i).GetChild(5).GetComponent<Text>().text = (sumIndex - i)+"";
				}

			}
		}
		else
		{
			for (var i = 0; i < 3; i++)
			{
				transform.GetChild(0).GetChild(2 - i).GetChild(1).GetComponent<Image>().overrideSprite = GetHeadSprite("Prefabs/UI/Icon/womanHead");
				transform.GetChild(0).GetChild(2 - i).GetChild(4).GetComponent<Text>().text = "我的名字厉害" + i;
				transform.GetChild(0).GetChild(2 - i).GetChild(5).GetComponent<Text>().text = (sumIndex - i) + "";
			}
		}
	}

	private Sprite GetHeadSprite(string path)
	{
		// Resources.Load returns null when no sprite exists at the path.
		return Resources.Load<Sprite>(path);
	}

}
