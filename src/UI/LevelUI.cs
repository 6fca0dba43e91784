/*
 * On each show it points the background back button at the menu. It then keeps only the stage rows
 * of the level config and lays them out through the Content UIDynamic, 150 units apart.
 */
using UnityEngine;

/// <summary>
/// Stage select: one LevelItem per stage level (id over 1000), refreshed on each show.
/// </summary>
public class LevelUI : LevelUIBase
{
    public const string NAME = "LevelUI";
    private const float ROW_HEIGHT = 150f;

    protected override void OnShow(params object[] paras)
    {
        base.OnShow(paras);
        BGUI.backBtnEvnt = () => {
            UIManager.Instance.CloseGameUI(NAME, () => {
                UIManager.Instance.ShowGameUI("MenuUI");
            });
        };

        // An ID of exactly 1000 is left out.
        var stages = Singleton<ConfigManager>.Instance.LevelData.GetDataList().FindAll(row => row.ID > 1000);
        Dyn_Content.UpdateItem = (row, i) =>
        {
            row.transform.localPosition = new Vector3(0f, -i * ROW_HEIGHT, 0f);
            row.GetComponent<LevelItem>().InitItem(stages[i]);
        };
        Dyn_Content.Init(stages.Count);
    }
}
