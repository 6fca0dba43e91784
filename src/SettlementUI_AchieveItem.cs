/*
 * Fills one achievement row on the settlement screen. It shows the icon, the localized achievement
 * name, and either a localized "completed" word or a "progress/target" label.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettlementUI_AchieveItem : MonoBehaviour
{
    public Text Txt_Desc;

    public Image Img_Icon;

    public Text Txt_Progress;

    void Awake()
    {
        Txt_Desc = transform.Find("Desc").GetComponent<Text>();
        Img_Icon = transform.Find("Icon").GetComponent<Image>();
        Txt_Progress = transform.Find("BG/GameObject/Progress").GetComponent<Text>();
    }

    public void InitItem(Achievement.AchievementInfo info)
    {

        AchievementData mData = info.Data;

        Img_Icon.sprite = Singleton<AchieveManager>.Instance.GetAchievementIcon(mData.Icon);

        // Reaching or passing the target counts as complete: 5 of 5 shows the word, and 3 of 5
        // shows "3/5".
        if (info.Progress >= mData.Param)
        {

            // Stays empty for languages other than Chinese and English, which leaves the progress
            // label blank.
            string finish = string.Empty;
            switch (Main.AppLanguage)
            {
                case EAppLanguage.SimpleChinese:
                    finish = "完成";
                    break;
                case EAppLanguage.English:
                    finish = "Completed";
                    break;
            }
            Txt_Progress.text = finish;
        }
        else
        {
            Txt_Progress.text = string.Format("{0}/{1}", info.Progress, mData.Param);
        }

        // The Txt_Desc text is filled with the achievement's localized name.
        switch (Main.AppLanguage)
        {
            case EAppLanguage.SimpleChinese:
                Txt_Desc.text = mData.Name_CN;
                break;
            case EAppLanguage.English:
                Txt_Desc.text = mData.Name_EN;
                break;
        }
    }

}
