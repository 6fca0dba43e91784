/// <summary>
/// Game moments that can trigger an achievement check, from fight start to a goal.
/// </summary>
public enum EAchievementTrigger
{
    FightStart,
    FightOver,
    RoundBegin,
    RoundEnd,
    HitBall,
    Goal
}
