/*
 * One button on the level select screen. Awake binds the children and wires the click. InitItem
 * shows the level number and uses the stored score for both the star count and the background
 * sprite. A click sets up a stage fight for this level, closes LevelUI and then switches to the
 * fight state.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelItem : MonoBehaviour
{
    [HideInInspector]
    public Image Img_bg;
    [HideInInspector]
    public UIButton Btn_bg;
    [HideInInspector]
    public Image Img_Star1;
    [HideInInspector]
    public Image Img_Star2;
    [HideInInspector]
    public Image Img_Star3;
    [HideInInspector]
    public Text Txt_LvName;
    [HideInInspector]
    public Image Img_lock;

    /// <summary>
    /// Background sprites chosen by SetLock: bgPass for a level with a positive score, bgUnlock
    /// otherwise; bgLock is not assigned by the code shown.
    /// </summary>
    public Sprite bgPass;
    public Sprite bgUnlock;
    public Sprite bgLock;

    public LevelData Data;

    public Image[] Stars;

    void Awake()
    {
        Img_bg = transform.Find("bg").GetComponent<Image>();
        Btn_bg = transform.Find("bg").GetComponent<UIButton>();
        Img_Star1 = transform.Find("Star1").GetComponent<Image>();
        Img_Star2 = transform.Find("Star2").GetComponent<Image>();
        Img_Star3 = transform.Find("Star3").GetComponent<Image>();
        Txt_LvName = transform.Find("LvName").GetComponent<Text>();
        Img_lock = transform.Find("lock").GetComponent<Image>();

        Btn_bg.onClick.AddListener(ClickLv);

        // Array order is the fill order SetStar uses, left to right.
        Stars = new Image[3] { Img_Star1, Img_Star2, Img_Star3 };

    }

    public void InitItem(LevelData data)
    {
        Data = data;
        Txt_LvName.text = Fight.FightCommon.GetLevelNum(data.ID).ToString();
        // The same stored score feeds both calls: a negative score means unplayed, 0 means played
        // without stars, and a positive score is the star count.
        SetStar(LocalRecord.Level_GetScore(Data.ID));
        SetLock(LocalRecord.Level_GetScore(Data.ID));
    }

    /// <summary>
    /// Every branch hides the lock icon and leaves the button clickable; only the background
    /// changes: a negative score or 0 shows bgUnlock, and a positive score shows bgPass.
    /// </summary>
    public void SetLock(int num)
    {

        if(num < 0)
        {
            Img_lock.enabled = false;
            Img_bg.sprite = bgUnlock;
            Btn_bg.interactable = true;
        }
        else
        {
            Img_lock.enabled = false;
            Btn_bg.interactable = true;
            if(num == 0)
            {
                Img_bg.sprite = bgUnlock;
            }
            else
            {
                Img_bg.sprite = bgPass;
            }
        }
    }

    /// <summary>
    /// Colours the first num stars white and the rest black, with negative input counted as zero;
    /// num 2 lights stars 1 and 2 and blacks out star 3.
    /// </summary>
    public void SetStar(int num)
    {
        if(num < 0)
            num = 0;

        for (int i = 0; i < num; i++)
        {
            Stars[i].color = Color.white;
        }

        for (int i = num; i < 3; i++)
        {
            Stars[i].color = Color.black;
        }
    }

    void ClickLv()
    {
        // Game type and level ID are set before the close, so the fight state finds them when the
        // callback switches states after LevelUI has closed.
        Singleton<FightManager>.Instance.SetGameType(Fight.EGameType.Stage);
        Singleton<FightManager>.Instance.CurLevelID = Data.ID;
        Singleton<UIManager>.Instance.CloseGameUI("LevelUI", () => {
            MonoSingleton<Main>.Instance.ChangeState("FightState");
        });
    }
}
