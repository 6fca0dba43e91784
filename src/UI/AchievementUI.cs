/*
 * Each time it is shown, the screen points the shared background back button at closing itself and
 * reopening the menu. It then updates the achievement states and lays the list out through the
 * Content UIDynamic as one column.
 */
using UnityEngine;

/// <summary>
/// One AchievementItem per AchieveManager.AchieveList entry, refreshed on each show.
/// </summary>
public class AchievementUI : AchievementUIBase
{
    public const string NAME = "AchievementUI";
    private const float ROW_HEIGHT = 160f;

    protected override void OnShow(params object[] paras)
    {
        base.OnShow(paras);
        BGUI.backBtnEvnt = () => {
            UIManager.Instance.CloseGameUI(NAME, () => {
                UIManager.Instance.ShowGameUI("MenuUI");
            });
        };

        AchieveManager.Instance.RefreshAchievementState();
        var list = AchieveManager.Instance.AchieveList;
        Dyn_Content.UpdateItem = (row, i) =>
        {
            // Rows stack downward from the top: row 3 sits at y = -480.
            row.transform.localPosition = new Vector3(0f, -i * ROW_HEIGHT, 0f);
            row.GetComponent<AchievementItem>().InitItem(this, list[i]);
        };
        Dyn_Content.Init(list.Count);
    }
}
