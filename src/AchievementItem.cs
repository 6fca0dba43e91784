/*
 * Fills one achievement list entry from an AchievementInfo. Awake binds the child widgets, and
 * InitItem then sets the icon, the localized name and description, the completed or uncompleted
 * marker, and a "done/target" progress label. For stage-pass achievements both progress numbers
 * are first turned into level numbers.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementItem : MonoBehaviour
{
    public Text Txt_Desc;
    public Text Txt_Name;
    public Text Txt_UncompleteTip;
    public Text Txt_Progress;

    public Image Img_Icon;
    public Image Img_Uncompleted;
    public Image Img_Completed;

    AchievementUI _achievementUI;

    /// <summary>
    /// Looks up children by fixed relative paths, so a renamed or moved child makes its
    /// GetComponent call fail.
    /// </summary>
    void Awake()
    {
        Txt_Desc = transform.Find("Desc").GetComponent<Text>();
        Txt_Name = transform.Find("Name").GetComponent<Text>();
        Txt_Progress = transform.Find("layout/Progress").GetComponent<Text>();
        Img_Icon = transform.Find("Icon").GetComponent<Image>();
        Img_Completed = transform.Find("Completed").GetComponent<Image>();
        Img_Uncompleted = transform.Find("UnCompleted").GetComponent<Image>();
    }

    const string _PROGRESS_FMT = "{0}/{1}";

    public void InitItem(AchievementUI ui, Achievement.AchievementInfo info)
    {
        _achievementUI = ui;

        AchievementData mData = info.Data;
        Img_Icon.sprite = Singleton<AchieveManager>.Instance.GetAchievementIcon(mData.Icon);
        
        // Only Simplified Chinese and English are handled; any other language leaves the name and
        // description texts as they were.
        switch (Main.AppLanguage)
        {
            case EAppLanguage.SimpleChinese:
                Txt_Name.text = mData.Name_CN;
                Txt_Desc.text = mData.Desc_CN;
                break;
            case EAppLanguage.English:
                Txt_Name.text = mData.Name_EN;
                Txt_Desc.text = mData.Desc_EN;
                break;
        }

        if (info.IsCompleted)
        {
            Img_Uncompleted.enabled = false;
            Img_Completed.enabled = true;
        }
        else
        {
            Img_Uncompleted.enabled = true;
            Img_Completed.enabled = false;
        }

		int progressVal = info.Progress;
		// Caps the shown progress at the target, so Progress 7 with Param 5 displays "5/5".
		if (progressVal > mData.Param) {
			progressVal = mData.Param;
		}

		// Stage-pass progress and target are passed through GetLevelNum, so the label counts
		// levels rather than raw values.
		if (mData.mType == Achievement.EAchievementType.StagePass) {
			Txt_Progress.text = string.Format (
				_PROGRESS_FMT, Fight.FightCommon.GetLevelNum ((uint)progressVal), Fight.FightCommon.GetLevelNum ((uint)mData.Param)
			);
		} else {
            Txt_Progress.text = string.Format(_PROGRESS_FMT, progressVal, mData.Param);
        }
    }
}
