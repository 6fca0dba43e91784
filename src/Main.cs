/*
 * Entry point of the app. Awake sets the language before other components run Start, Start
 * initializes every manager in order and enters WelcomeState, and each Update drives the
 * Scheduler, the state machine and the Escape key.
 */
using UnityEngine;
public enum EAppLanguage
{
    English,
    SimpleChinese,
    France,
    Germany,
    Italia,
    Spain,
    Russia,
    Brazilian,
};

public class Main : MonoSingleton<Main>
{
    public static EAppLanguage AppLanguage;

    public Assets.Script.Common.StateMachine.StateMachine StateMachine = new Assets.Script.Common.StateMachine.StateMachine();

    void Awake()
    {
        // Set in Awake, so LocalizationBase.Start in the scene's other objects already reads
        // English.
        AppLanguage = EAppLanguage.English;
    }

    void Start()
    {
        //数据
        Initialize();

        ChangeState("WelcomeState");

        Application.targetFrameRate = 60;

        LocalRecord.Level_Unlock(1001);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Initialize()
    {
        IntializeStates();

        MonoSingleton<SoundManager>.Instance.Initialize();

        Singleton<MessageCenter>.Instance.Initialize();

        //UI
        Singleton<UIManager>.Instance.Initialize();

        // Config tables load before FightManager, SkinManager and the achievement managers
        // initialize.
        Singleton<ConfigManager>.Instance.LoadConfig();
        
        Singleton<ShakePhone>.Instance.Initialize();

        Singleton<FightManager>.Instance.Initialize();

        Singleton<Fight.SkinManager>.Instance.Initialize();


        Singleton<AchieveManager>.Instance.Initialize();
        Singleton<StageAchieveManager>.Instance.Initialize();

        MonoSingleton<AdjustManager>.Instance.Initialize();
        MonoSingleton<GameAnalyticsManager>.Instance.Initialize();
    }

    public void IntializeStates()
    {
        StateMachine.AddState("WelcomeState", new WelcomeState());
        StateMachine.AddState("MenuState", new MenuState());
        StateMachine.AddState("FightState", new FightState());
    }

    void Update()
    {
        // The Scheduler runs first, calling registered updaters such as PropContainer.Update, then
        // the current state updates.
        Scheduler.Instance.Update();

        StateMachine.Update();

        // Escape, which is also the Android back key, opens the quit dialog.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Singleton<UIManager>.Instance.ShowGameUI("QuitGameUI");    
        }
    }

    public void ChangeState(string newStateName)
    {
        StateMachine.ChangeState(newStateName);
    }

    public void InitGameState()
    {

    }

    public void UnInitGmaeState()
    {

    }

    void OnDestory()
    {

    }

    public void OnApplicationPause(bool isPause)
    {

    }

    public void OnApplicationQuit()
    {
        // PlayerPrefs values set by SkinManager and ShakePhone are written to disk here.
        PlayerPrefs.Save();
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    void Uninitialize()
    {
    }
}
