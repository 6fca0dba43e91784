using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stage select: one LevelItem per stage level (id over 1000), refreshed on each show.
/// </summary>
public class LevelUI : LevelUIBase
{
    public const string NAME = "LevelUI";
    private const float ROW_HEIGHT = 150f;
    private List<LevelItem> _items = new List<LevelItem>();

    protected override void OnShow(params object[] paras)
    {
        base.OnShow(paras);
        BGUI.backBtnEvnt = () => {
            UIManager.Instance.CloseGameUI(NAME, () => {
                UIManager.Instance.ShowGameUI("MenuUI");
            });
        };

        var rows = Singleton<ConfigManager>.Instance.LevelData.GetDataList();
        int count = 0;
        for (int i = 0; i < rows.Count; i++)
        {
            if (rows[i].ID <= 1000)
            {
                continue;
            }
            if (count == _items.Count)
            {
                var item = CommonFunction.InstantiateObject<LevelItem>(Gobj_LevelItem, Gobj_Content.transform);
                item.transform.localPosition = new Vector3(0f, -count * ROW_HEIGHT, 0f);
                _items.Add(item);
            }
            // Activated before InitItem: the clone finds its children in Awake.
            _items[count].gameObject.SetActive(true);
            _items[count].InitItem(rows[i]);
            count++;
        }
    }
}
