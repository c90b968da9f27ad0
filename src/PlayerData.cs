/*
 * Serializable player record holding a name, best score, best flock size and a comment-reward
 * flag.
 */
using System;
[Serializable]
public class PlayerData
{
    public string userName = "玩家";
    public int highestScore = 0;
    public int highestFlockNum = 0;
    public bool isPingLunEnd = false;  // false:未评论 或者评论获得为获得 true:评论成功获取钥匙
    
}
