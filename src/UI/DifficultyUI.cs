/*
 * Each difficulty button starts a single-player match against the computer. It sets the game type
 * and level, logs the choice to analytics, and switches the main state to the fight once this
 * screen has closed. Showing the screen points the background back button at the menu.
 */
using UnityEngine;
using Fight;

/// <summary>
/// Picks the computer's difficulty for a single game: level 101 + difficulty.
/// </summary>
public class DifficultyUI : DifficultyUIBase
{
    public const string NAME = "DifficultyUI";

    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        Btn_Easy.onClick.AddListener(() => BtnEvnt_Play(EGameDifficulty.Easy));
        Btn_Normal.onClick.AddListener(() => BtnEvnt_Play(EGameDifficulty.Normal));
        Btn_Difficult.onClick.AddListener(() => BtnEvnt_Play(EGameDifficulty.Difficult));
        Btn_Crazy.onClick.AddListener(() => BtnEvnt_Play(EGameDifficulty.Crazy));
    }

    protected override void OnShow(params object[] paras)
    {
        base.OnShow(paras);
        BGUI.backBtnEvnt = () => {
            UIManager.Instance.CloseGameUI(NAME, () => {
                UIManager.Instance.ShowGameUI("MenuUI");
            });
        };
    }

    private void BtnEvnt_Play(EGameDifficulty difficulty)
    {
        FightManager.Instance.SetGameType(EGameType.Single);
        // The level adds the enum's numeric value to 101, so it depends on the values given in
        // EGameDifficulty.
        FightManager.Instance.CurLevelID = 101 + (uint)difficulty;
        GameAnalyticsManager.Instance.PlayWithComputer(difficulty);
        UIManager.Instance.CloseGameUI(NAME, () => {
            Main.Instance.ChangeState("FightState");
        });
    }
}
