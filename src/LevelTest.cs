/*
 * On-screen debug buttons that start a fight on LevelID in single or multi mode, closing MenuUI
 * first and then entering the fight state.
 */
using UnityEngine;
using Fight;

public class LevelTest : MonoBehaviour
{
	/// <summary>
	/// Level passed to FightManager by both buttons.
	/// </summary>
	public uint LevelID = 0;

	void OnGUI()
	{
		if (GUI.Button(new Rect(10, 10, 100, 50), "Enter 1P"))
		{
            Singleton<FightManager>.Instance.SetGameType(EGameType.Single);

            Singleton<FightManager>.Instance.CurLevelID = LevelID;
            Singleton<UIManager>.Instance.CloseGameUI("MenuUI", () =>{
                MonoSingleton<Main>.Instance.ChangeState("FightState");
            });
		}

		if (GUI.Button(new Rect(10, 200, 100, 50), "Enter 2P"))
		{
			// Same sequence as the 1P button; only the game type differs.
			Singleton<FightManager>.Instance.SetGameType(EGameType.Multi);

            Singleton<FightManager>.Instance.CurLevelID = LevelID;
			Singleton<UIManager>.Instance.CloseGameUI("MenuUI", () =>{
                MonoSingleton<Main>.Instance.ChangeState("FightState");
            });
		}
	}
}
