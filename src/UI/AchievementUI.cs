using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One AchievementItem per AchieveManager.AchieveList entry, refreshed on each show.
/// </summary>
public class AchievementUI : AchievementUIBase
{
    public const string NAME = "AchievementUI";
    private const float ROW_HEIGHT = 160f;
    private List<AchievementItem> _items = new List<AchievementItem>();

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
        for (int i = 0; i < list.Count; i++)
        {
            if (i == _items.Count)
            {
                var item = CommonFunction.InstantiateObject<AchievementItem>(Gobj_AchievementItem, Gobj_Content.transform);
                item.transform.localPosition = new Vector3(0f, -i * ROW_HEIGHT, 0f);
                _items.Add(item);
            }
            // Activated before InitItem: the clone finds its children in Awake.
            _items[i].gameObject.SetActive(true);
            _items[i].InitItem(this, list[i]);
        }
    }
}
