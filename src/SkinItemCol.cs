/*
 * One selectable skin entry in SkinPanel. When enabled, it shows or hides its child 1 by whether
 * the player owns goods SkinID, and if it is the current skin it takes the selection marker and
 * sets the preview images. A click registers the entry with SkinPanel. For an unowned skin it then
 * offers the free and ad unlock buttons; for an owned skin it selects it and announces it by
 * message. Either way it previews the skin.
 */
using UnityEngine;
using UnityEngine.UI;
using lygame;
using pb;
using DG.Tweening;

[System.Serializable]
public class SkinItemCol : MonoBehaviour
{
    public int SkinID;
    public Transform imgChoose;
    public GameObject btnFree;
    public GameObject BtnNow;
    public Image[] imgPersons;
    public SkinPanel skinPanel;

    private int IsHadSkin;
    private int UnLockNum;

    private Button btnSkinItem;

    void OnEnable()
    {
        UpdateSelfInfo();
    }

    public void UpdateSelfInfo()
    {
        // A getSelfGoods count of 0 for SkinID means not owned; any other count means owned.
        IsHadSkin = LyGameRank.getSelfGoods(NetworkConfig.GAMEID, SkinID, 0);
        if (IsHadSkin == 0)
        {
            transform.GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(1).gameObject.SetActive(false);
        }
        if (GameKernel.GetDataCenter().SkinData.CurSkinId == SkinID)
        {
            for (int i = 0; i < imgPersons.Length; i++)
            {
                imgPersons[i].sprite = GetPersonSpr(SkinID + "");
            }
            // Reparenting and zeroing localPosition centres the single shared imgChoose marker on
            // this entry.
            imgChoose.parent = transform;
            imgChoose.localPosition = Vector3.zero;
        }
    }

    void Start ()
    {
        btnSkinItem = GetComponent<Button>();
        btnSkinItem.onClick.AddListener(BtnSkinItemClick);
	}

    private void BtnSkinItemClick()
    {
        // SkinPanel's unlock buttons act on this entry and ID, so both are set before those
        // buttons are shown.
        skinPanel.skinItemCol = this;
        skinPanel.currentPanelSkinID = SkinID;

        IsHadSkin = LyGameRank.getSelfGoods(NetworkConfig.GAMEID,SkinID,0);
        UnLockNum = LyGameRank.getSelfGoods(NetworkConfig.GAMEID, 3000, 0);
        if (IsHadSkin == 0)
        {
            btnFree.SetActive(true);
            // The free button is shown but disabled while goods 3000, which BtnFreeClick spends,
            // is zero.
            if(UnLockNum == 0)
            {
                btnFree.GetComponent<Button>().interactable = false;
            }
            else
            {
                btnFree.GetComponent<Button>().interactable = true;
            }
            if (LyAds.isAdReady("skin_unlock")) 
            {
                BtnNow.SetActive(true);
            }
            else
            {
                BtnNow.SetActive(false);
            }
        }
        else
        {
            btnFree.SetActive(false);
            BtnNow.SetActive(false);
            imgChoose.parent = transform;
            imgChoose.localPosition = Vector3.zero;
            
            GameKernel.GetDataCenter().SaveCurSelectSkin(SkinID);
            MessageDispatcher.SendMessage(this, "SkinPeopleCrateSystem_SelectPlayerRole", GameKernel.GetDataCenter().SkinData.CurSkinId, 0.0f);
        }
        for (int i = 0; i < imgPersons.Length; i++)
        {
            imgPersons[i].sprite = GetPersonSpr(SkinID + "");
        }
    }

    private Sprite GetPersonSpr(string path)
    {
        // The prefab at Prefabs/UI/Icon/<id>_People must exist and carry a SpriteRenderer;
        // Resources.Load returns null otherwise and this call throws.
        return Resources.Load<GameObject>("Prefabs/UI/Icon/" + path + "_People").GetComponent<SpriteRenderer>().sprite;
    }
    
    void Update ()
    {
	}
}
