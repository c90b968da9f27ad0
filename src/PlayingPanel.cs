/*
 * Drives the in-match HUD. While the panel is shown, dispatcher messages update the countdown, the
 * kill count, the top-three ranking and a temporary kill banner. Each physics step moves
 * per-player head icons and name labels over their players. Display adds the four listeners and
 * Hiding removes them, cancels the banner timer and pauses the countdown pulse. Player data comes
 * from RuntimeData.Instance.SortedRankInfoList, whose order must match the order of the icon and
 * label children.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;






public class PlayingPanel : BaseUIForm
{
    Text txtTime;   //游戏时间显示
    Text txtKillNum;    //击杀人数
    Text txtMyRank; //我的全局排名
    Text txtMyPersonNum;    //我的人数
    Text txtMyName; //我的名字
    Transform imgAllPlayerInfo; //游戏界面人员情况
    Transform PlayerIcons;  //人物头顶icon(包括json+entity)
    Transform txtPlayerNames;
    Camera _TagUICamera;
    int offset_width = 60;
    int offset_height = 30;
    public GameObject killInfo; //左下角击杀信息
    InGameRankInfo inGameRankInfo;
    Timers.Timer timer; //隐藏左下角信息计时器
    Tweener tweener;    //时间条tweener

    // Use this for initialization
    void Awake()
    {
        // FindGameObjectWithTag returns null if nothing carries the tag, so an object tagged
        // _TagUICamera must exist before this panel wakes.
        _TagUICamera = GameObject.FindGameObjectWithTag("_TagUICamera").GetComponent<Camera>();

        txtPlayerNames = GetUIObj("txtPlayerNames").transform;

        PlayerIcons = GetUIObj("PlayerIcons").transform;
        
        

        txtMyRank = GetUIObj("imgMyInfo/txtMyRank").GetComponent<Text>();
        txtMyPersonNum = GetUIObj("imgMyInfo/txtMyPersonNum").GetComponent<Text>();
        txtMyName = GetUIObj("imgMyInfo/txtMyName").GetComponent<Text>();

        imgAllPlayerInfo = GetUIObj("imgAllPlayerInfo").transform;

        txtTime = GetUIObj("imgTimeBg/txtTime").GetComponent<Text>();
        txtKillNum = GetUIObj("imgKillBg/txtKillNum").GetComponent<Text>();

        RegisterBtnEvent("btnPause", (go) => BtnPauseClick());

        // Pulse for the countdown box scales the time text's parent to 1.2 in 0.3 s and back,
        // forever. Autokill is off so the tween survives being paused and replayed, and it stays
        // paused until the countdown reaches 10.
        tweener = txtTime.transform.parent.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.3f);
        tweener.SetAutoKill(false);
        tweener.SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        tweener.Pause();
    }
    void Start()
    {

    }

    public override void Display()
    {
        // Listeners are added on every Display and removed in Hiding, so messages only reach a
        // visible panel.
        MessageDispatcher.AddListener("Update_PlayingPanelTimeText",UpdateTxtTime, true);
        MessageDispatcher.AddListener("Update_PlayingPanelAllPlayerInfo", UpdatePlayingRank, true);
        MessageDispatcher.AddListener("Update_LocalPlayerKillNum", UpdateMyKillNum, true);
        MessageDispatcher.AddListener("Active_KillRobotInfo", ActiveKillRobotInfo, true);
        base.Display();
    }

    public override void Hiding() {
        MessageDispatcher.RemoveListener("Update_PlayingPanelTimeText", UpdateTxtTime);
        MessageDispatcher.RemoveListener("Update_PlayingPanelAllPlayerInfo", UpdatePlayingRank, true);
        MessageDispatcher.RemoveListener("Update_LocalPlayerKillNum", UpdateMyKillNum, true);
        MessageDispatcher.RemoveListener("Active_KillRobotInfo", ActiveKillRobotInfo, true);
        // Cancels any pending banner hide and hides the banner now, so neither the banner nor its
        // timer outlives the panel's visible period.
        MonoSingleton<Timers.TimersManager>.Instance.ClearTimer(HideKillRobotInfo);
        HideKillRobotInfo();
        tweener.Pause();
        base.Hiding();
    }

    // Update is called once per frame
    void Update()
    {}

    /// <summary>
    /// Shows the kill banner for the two players in message.Data, which needs at least two entries.
    /// Entry 0 fills children 0 (head) and 1 (name), and entry 1 fills children 2 and 3. After the
    /// first call, each new kill clears the pending hide and starts a fresh 3 s timer, so the
    /// banner stays up 3 s after the latest kill.
    /// </summary>
    void ActiveKillRobotInfo(IMessage message)
    { 
        if(timer != null)
        {
            killInfo.SetActive(false);
            MonoSingleton<Timers.TimersManager>.Instance.ClearTimer(HideKillRobotInfo);
            MonoSingleton<Timers.TimersManager>.Instance.SetTimer(this, 3f, HideKillRobotInfo);
        }
        else
        {
            timer = MonoSingleton<Timers.TimersManager>.Instance.SetTimer(this, 3f, HideKillRobotInfo);
        }
        killInfo.SetActive(true);
        List<InGameRankInfo> inGameRankInfoList = (List<InGameRankInfo>)message.Data;
        if (inGameRankInfoList[0].Sex)
        {
            killInfo.transform.GetChild(0).GetComponent<Image>().overrideSprite = GetHeadImg("manHead");
        }
        else
        {
            killInfo.transform.GetChild(0).GetComponent<Image>().overrideSprite = GetHeadImg("womanHead");
        }
        killInfo.transform.GetChild(1).GetComponent<Text>().text = inGameRankInfoList[0].PlayerName;
        if(inGameRankInfoList[1].Sex)
        {
            killInfo.transform.GetChild(2).GetComponent<Image>().overrideSprite = GetHeadImg("manHead");

        }
        else
        {
            killInfo.transform.GetChild(2).GetComponent<Image>().overrideSprite = GetHeadImg("womanHead");
        }
        killInfo.transform.GetChild(3).GetComponent<Text>().text = inGameRankInfoList[1].PlayerName;
    }

    void HideKillRobotInfo()
    {
        killInfo.SetActive(false);
    }

    void BtnPauseClick()
    {
        OpenUIForm(1011);
        MessageDispatcher.SendMessage("CommonState_GamePaused", 0f);
    }

    void FixedUpdate()
    {
        // Icons are repositioned in FixedUpdate, so they move at the physics rate rather than once
        // per rendered frame.
        PlayerIconFollow();
    }

    void UpdateMyKillNum(IMessage message)
    {
        txtKillNum.text = message.Data + string.Empty;
    }

    /// <summary>
    /// Data must be a boxed int of seconds, or the cast throws. For 75, minute is 1 and second is
    /// 15, shown as 01:15 by the d2 format.
    /// </summary>
    void UpdateTxtTime(IMessage message)
    {
        // Only the exact value 10 starts the pulse, so a countdown that skips 10 never starts it.
        if ((int)message.Data == 10)
        {
            tweener.Play();
        }

        int minute = (int)message.Data / 60;

        int second = (int)message.Data % 60;

        if ((int)message.Data > 10)
            txtTime.text = string.Format("{0:d2}:{1:d2}", minute, second);
        else
            txtTime.text = string.Format("{0:d2}:{1:d2}", minute, second);
    }

    Sprite GetHeadImg(string path)
    {
        // Loads from a Resources folder. A missing sprite yields null, and the Image then shows
        // its normal sprite.
        return Resources.Load<Sprite>("Prefabs/UI/Icon/" + path);
    }

    /// <summary>
    /// 更新玩家界面信息(排名 玩家数 名字)
    /// </summary>
    void UpdatePlayingRank(IMessage message)
    {
        // Fills the three leader rows, so SortedRankInfoList needs at least three entries or the
        // indexer throws. Child 1 takes the team colour, child 2 the count with an x prefix, and
        // child 3 the name.
        for (int i = 0; i < 3; i++)
        {
            imgAllPlayerInfo.GetChild(i).GetChild(1).GetComponent<Image>().color = ColorFormat.HexToRGB(RuntimeData.Instance.SortedRankInfoList[i].TeamColor_Hex);
            imgAllPlayerInfo.GetChild(i).GetChild(2).GetComponent<Text>().text = "x" + RuntimeData.Instance.SortedRankInfoList[i].FlockNum;
            imgAllPlayerInfo.GetChild(i).GetChild(3).GetComponent<Text>().text = RuntimeData.Instance.SortedRankInfoList[i].PlayerName;
        }

        txtMyRank.text = RuntimeData.Instance.PlayerInGameRankInfo.RankNum + "th";
        txtMyPersonNum.text = "x" + RuntimeData.Instance.PlayerInGameRankInfo.FlockNum;
        txtMyName.text = RuntimeData.Instance.PlayerInGameRankInfo.PlayerName;
        txtKillNum.text = RuntimeData.Instance.LocalPlayerKillCount + string.Empty;
    }

    /// <summary>
    /// Pairs the i-th child of PlayerIcons and of txtPlayerNames with the i-th list entry. Children
    /// past the list's end are hidden. Dead players hide their child but still use up an index,
    /// which keeps the pairing aligned. Nothing happens while the list is null.
    /// </summary>
    void PlayerIconFollow()
    {
        int index = 0;
        if (RuntimeData.Instance.SortedRankInfoList != null)
        {
            foreach (Transform item in PlayerIcons)
            {
                if (index >= RuntimeData.Instance.SortedRankInfoList.Count)
                {
                    item.gameObject.SetActive(false);
                    continue;
                }
                else
                {
                    if(RuntimeData.Instance.SortedRankInfoList[index].IsDead)
                    {
                        item.gameObject.SetActive(false);
                    }
                    else
                    {
                        item.gameObject.SetActive(true);
                        item.GetChild(0).GetComponent<Image>().color = ColorFormat.HexToRGB(RuntimeData.Instance.SortedRankInfoList[index].TeamColor_Hex);
                    
                        // The anchor point is 5 world units above the entity and is projected with
                        // Camera.main; the name labels use 2 units below it.
                        Vector3 screenPos = Camera.main.WorldToScreenPoint(RuntimeData.Instance.SortedRankInfoList[index].PlayerEntity.transform.position + new Vector3(0, 5, 0));

                        item.GetChild(2).GetComponent<Text>().text = RuntimeData.Instance.SortedRankInfoList[index].FlockNum + string.Empty;

                        Vector3 worldPosition;

                        // Converts the screen point onto the icon's RectTransform plane through
                        // the UI camera; if the conversion fails, the icon keeps its previous
                        // position.
                        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(item.GetComponent<RectTransform>(),screenPos, _TagUICamera, out worldPosition))
                            item.transform.position = worldPosition;

                        screenPos = item.transform.GetComponent<RectTransform>().anchoredPosition;
                        // An angle over 90 degrees means the player is behind the camera. Negating
                        // x and y moves the icon back to the player's side, and the clamping below
                        // then pins it to an edge.
                        if (Vector3.Angle(Camera.main.transform.forward, RuntimeData.Instance.SortedRankInfoList[index].PlayerEntity.transform.position - Camera.main.transform.position) > 90)
                        {
                            screenPos.x = -screenPos.x;
                            screenPos.y = -screenPos.y;
                        }

                        // Clamps x to 60..1020, a fixed 1080-wide range that does not depend on
                        // screen width.
                        screenPos.x = Mathf.Clamp(screenPos.x,offset_width ,1080 - offset_width);
                    
                        int screenHeight;
                        // The height bound is the larger of Screen.height and 1920. At 2400 pixels
                        // y is clamped to 30..2370; at 1080 pixels, to 30..1890.
                        if (Screen.height > 1920)
                        {
                            screenHeight = Screen.height;
                        }
                        else
                        {
                            screenHeight = 1920;
                        }

                        screenPos.y = Mathf.Clamp(screenPos.y,offset_height,screenHeight - offset_height);

                        item.transform.GetComponent<RectTransform>().anchoredPosition = screenPos;


                    }
                    index++;
                }
            }

            index = 0;

            foreach (Transform item in txtPlayerNames)
            {
                if (index >= RuntimeData.Instance.SortedRankInfoList.Count)
                {
                    item.gameObject.SetActive(false);
                    continue;
                }
                else
                {
                    if (RuntimeData.Instance.SortedRankInfoList[index].IsDead)
                    {
                        item.gameObject.SetActive(false);
                    }
                    else
                    {
                        item.gameObject.SetActive(true);
                        Vector3 screenPos = Camera.main.WorldToScreenPoint(RuntimeData.Instance.SortedRankInfoList[index].PlayerEntity.transform.position + new Vector3(0, -2, 0));


                        Vector3 worldPosition;

                        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(item.GetComponent<RectTransform>(), screenPos, _TagUICamera, out worldPosition))
                            item.transform.position = worldPosition;



                        // Rich text colours the name. A TeamColor_Hex of FF0000 gives
                        // <color=#FF0000>Name</color>, so the hex must be stored without a leading
                        // #.
                        item.GetComponent<Text>().text = "<color=#" + RuntimeData.Instance.SortedRankInfoList[index].TeamColor_Hex + ">"
                            + RuntimeData.Instance.SortedRankInfoList[index].PlayerName + "</color>";
                    }
                    index++;
                }
            }
        }
    }
}
