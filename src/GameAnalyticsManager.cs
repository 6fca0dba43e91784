/*
 * Turns game moments into GameAnalytics events: design events for play modes and UI actions, and
 * progression events that mark a stage's start, failure or completion. Progression events are
 * keyed by the level number as text. Initialize must run before any event is sent, and it turns on
 * manual session handling, so starting and ending sessions is left to the caller.
 */
using GameAnalyticsSDK;
using UnityEngine;


public class GameAnalyticsManager : MonoSingleton<GameAnalyticsManager>
{
    public void Initialize()
    {
        GameAnalytics.Initialize();
        GameAnalytics.SetEnabledManualSessionHandling(true);
    }

    //A new stage start
    public void StageStart(uint lvID)
    {
        GameAnalytics.NewDesignEvent("Game:StageMode", 1f);
        // The level id is converted to its decimal text, so level 3 is reported as progression
        // "3"; StageFailed and StageComplete use the same key, so the three events for a level
        // line up.
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, lvID.ToString());
    }

    //Stage over
    public void StageFailed(uint lvID, int my_score)
    {
        // my_score is sent as the score of the fail event.
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, lvID.ToString(), my_score);
    }

    //Stage Complete
    public void StageComplete(uint lvID, int ai_score)
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, lvID.ToString(), ai_score);
    }

    //pruchase NO AD
    public void PurchaseNoAD()
    {
        GameAnalytics.NewDesignEvent("Purchase:NoAD", 1f);
    }

    //Play With Computer
    public void PlayWithComputer(Fight.EGameDifficulty difficulty)
    {
        // Builds one event id per difficulty from the enum name, and sends it without a value,
        // unlike the other design events, which pass 1.
        GameAnalytics.NewDesignEvent(string.Format("Game:DifficultyMode:{0}", difficulty.ToString()));
    }

    //Play With Other
    public void PlayWithOther()
    {
        GameAnalytics.NewDesignEvent("Game:TwoPlayersMode", 1f);
    }

    //Open Achievement UI
    public void OpenAchievement()
    {
        GameAnalytics.NewDesignEvent("Func:OpenAchievementUI", 1f);
    }

    //Open Change Puck UI
    public void OpenChangePuck()
    {
        GameAnalytics.NewDesignEvent("Func:OpenChangePuckUI", 1f);
    }

    //Change Puck
    public void ChangePuck(string skin)
    {
        // The skin name is appended after a space, so each skin gets its own event id.
        GameAnalytics.NewDesignEvent("Func:ChangePuck " + skin, 1f);
    }

    //Show Revive Ad Button
    public void ShowRevivalADBtn()
    {
        GameAnalytics.NewDesignEvent("Func:ShowRevivalADBtn", 1f);
    }

    //Click revival Ad btn.
    public void ClickRevivalADBtn()
    {
        GameAnalytics.NewDesignEvent("Func:ClickRevivalADBtn", 1f);
    }

    //Time for a player to clear a stage
    public void TimeForWinTheStage(float time)
    {
        // The event value carries the elapsed time instead of a count of 1.
        GameAnalytics.NewDesignEvent("Game:TimeForWinTheStage", time);
    }

    public void ClickStageBtn()
    {
        GameAnalytics.NewDesignEvent("Func:ClickStageBtn", 1f);
    }
}
