/*
 * Settings dialog where the player edits name and sex; the chosen sex sets the head picture and
 * moves a marker onto the picked button. Display re-finds every UI element by path and the
 * MainPanel by tag, then loads the player's stored info into the controls. On close, the edited
 * info is submitted to LyGameRank and the name is also saved locally; a successful submit
 * refreshes MainPanel.
 */
using UnityEngine;
using UnityEngine.UI;
using lygame;
using pb;

public class SetPanel : BaseUIForm {
    Transform btnMan;
    Transform btnWoman;
    Transform imgChooseSex;

    Text txtMan;
    Text txtWoman;
    InputField nameInputField;

    Slider sldYinYue;
    Slider sldYinXiao;

    Image imgHead;

    GameUserInfo gameUserInfo;

    MainPanel mainPanel;

    private void Inits() {
        gameUserInfo = LyGameRank.getSelfInfo(NetworkConfig.GAMEID);
        mainPanel = GameObject.FindGameObjectWithTag("MainPanel").GetComponent<MainPanel>();

        imgHead = GetUIObj("imgBg/Image/imgHead").GetComponent<Image>();
        nameInputField = GetUIObj("imgBg/TextName/nameInputField").GetComponent<InputField>();
        btnMan = GetUIObj("imgBg/TextSex/btnMan").transform;
        btnWoman = GetUIObj("imgBg/TextSex/btnWoman").transform;
        txtMan = GetUIObj("imgBg/TextSex/txtMan").GetComponent<Text>();
        txtWoman = GetUIObj("imgBg/TextSex/txtWoman").GetComponent<Text>();
        imgChooseSex = GetUIObj("imgBg/TextSex/imgChooseSex").transform;

        sldYinYue = GetUIObj("imgBg/TextYinYue/sldYinYue").GetComponent<Slider>();
        sldYinXiao = GetUIObj("imgBg/TextYinXiao/sldYinXiao").GetComponent<Slider>();

        RegisterBtnEvent("imgBg/TextSex/btnMan", delegate (GameObject go) {
            BtnManClick();
        });

        RegisterBtnEvent("imgBg/TextSex/btnWoman", delegate (GameObject go) {
            BtnWomanClick();
        });

        // The form closes first, then the submit reads the input field and marker, then the name
        // is stored in the data center.
        RegisterBtnEvent("imgBg/btnClose", delegate (GameObject go) {
            CloseUIForm();
            SaveToSdk();
            GameKernel.GetDataCenter().SavePlayerNameData(nameInputField.text);
        });
    }

    public override void Display() {
        // Inits must run before ActiveMyInfo, which reads gameUserInfo and the UI objects found
        // there.
        Inits();
        ActiveMyInfo();
        base.Display();
    }

    public override void Hiding() {
        base.Hiding();
    }

    private void ActiveMyInfo()
    {
        // Only sex 1 selects the man side; any other value, including 0, selects the woman side.
        if(gameUserInfo.sex == 1)
        {
            BtnManClick();
        }
        else
        {
            BtnWomanClick();
        }
        nameInputField.text = gameUserInfo.user_name;
    }

    private void BtnManClick()
    {
        imgHead.overrideSprite = GetHeadSprite("Prefabs/UI/Icon/manHead");
        // The marker's position is the only record of the chosen sex; SaveToSdk reads it back.
        imgChooseSex.position = btnMan.position;
        // The chosen label turns RGB 255,209,56 and the other 17,153,142; BtnWomanClick swaps the
        // two.
        txtMan.color = new Color(255f/255f,209f/255f,56f/255f,1);
        txtWoman.color = new Color(17f/255f,153f/255f,142f/255,1);
    }

    private void BtnWomanClick()
    {
        imgHead.overrideSprite = GetHeadSprite("Prefabs/UI/Icon/womanHead");
        imgChooseSex.position = btnWoman.position;
        txtMan.color = new Color(17f / 255, 153f / 255, 142f / 255, 1);
        txtWoman.color = new Color(255f / 255, 209f / 255, 56f / 255, 1);
    }

    private void SaveToSdk()
    {
        GameUserInfo submitInfo = gameUserInfo;
        submitInfo.user_name = nameInputField.text;
        // Unity's Vector3 == compares within a small tolerance, so a marker on btnMan counts as
        // male and anywhere else counts as female.
        if(imgChooseSex.position == btnMan.position)
        {
            submitInfo.sex = (int)SexType.EXEC_TYPE_MALE;
            // head_id is the sprite name under Prefabs/UI/Icon, the same folder RankPanel loads
            // head pictures from.
            submitInfo.head_id = "manHead";
        }
        else
        {
            submitInfo.sex = (int)SexType.EXEC_TYPE_FEMALE;
            submitInfo.head_id = "womanHead";
        }
        LyGameRank.submitUserInfo(NetworkConfig.GAMEID, submitInfo, (int retcode) =>
        {
            // Only retcode 0 counts as success; any other code is just logged, with no toast and
            // no MainPanel refresh.
            if (retcode == 0)
            {
				mainPanel.Init();
                Debug.Log("submit USER INFO SUCCESS");
                LyGames.showToast("设置成功");
            }
            else
            {
                Debug.Log("submit USER INFO NOT SUCCESS!!!!");
            }
        });
    }

    private Sprite GetHeadSprite(string path)
    {
        return Resources.Load<Sprite>(path);
    }

}
