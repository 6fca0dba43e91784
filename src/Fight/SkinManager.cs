/*
 * Keeps the chosen ball skin and loads table prefabs for a fight. Initialize finds the ball's
 * SpriteRenderer under the scene root object FightRoot and reads the saved sprite name from
 * PlayerPrefs; SaveBallSkin stores a new name, and SetBallSprite applies it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fight
{
    /// <summary>
    /// 皮肤管理器
    /// </summary>
    public class SkinManager:Singleton<SkinManager>
    {
        #region Field

        const string BALL_SKIN_KEY = "BALL_SKIN_KEY";

        /// <summary>
        /// 当前选中的球的皮肤
        /// </summary>
        public string BallSpriteName { get; private set; }

        /// <summary>
        /// 当前选中的皮肤
        /// </summary>
        public string TableName { get; private set; }
        /// <summary>
        /// 球的皮肤
        /// </summary>
        SpriteRenderer _ballSprite;
        #endregion

        #region Init
        /// <summary>
        /// 初始化方法
        /// </summary>
        public void Initialize()
        {
            // A root object named FightRoot with a child named ball must exist when Main
            // initializes, or Find returns null and this line throws.
            var fight = GameObject.Find("/FightRoot").transform;
            _ballSprite = fight.Find("ball").GetComponent<SpriteRenderer>();

            LoadValues();
        }

        /// <summary>
        /// 存储球的皮肤
        /// </summary>
        public void SaveBallSkin(string name)
        {
            // The choice is stored but not shown yet; SetBallSprite swaps the sprite.
            BallSpriteName = name;

            PlayerPrefs.SetString(BALL_SKIN_KEY, name);
        }

        /// <summary>
        /// 加载所有皮肤
        /// </summary>
        void LoadValues()
        {
            //球的皮肤
            BallSpriteName = PlayerPrefs.GetString(BALL_SKIN_KEY);
            // A missing key reads back as an empty string, so a fixed default name is used until a
            // skin is saved.
            if (string.IsNullOrEmpty(BallSpriteName))
            {
                BallSpriteName = "qiu1";
            }
        }
        #endregion

        #region Operation
        /// <summary>
        /// 设置球体的皮肤
        /// </summary>
        public void SetBallSprite()
        {
            // Comparing names avoids reloading a sprite that already matches; the renderer must
            // already hold a sprite.
            if(_ballSprite.sprite.name != BallSpriteName)
            {
                _ballSprite.sprite = MonoSingleton<ResourceManager>.Instance.LoadSprite(BallSpriteName);
            }
        }

        /// <summary>
        /// 加载桌面
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public TableControl LoadTable(string tableName)
        {
            TableName = tableName;

            var tablePrefab = MonoSingleton<ResourceManager>.Instance.Load<GameObject>(string.Format("Prefabs/Fight/{0}", TableName));
            // The table is created with no parent; GetComponent returns null if the prefab has no
            // TableControl.
            var tableObj = CommonFunction.InstantiateGameObject(tablePrefab, null);
            return tableObj.GetComponent<TableControl>();
        }
        #endregion
    }
}
