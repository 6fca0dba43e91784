/*
 * Swaps a button's sprites for the current language. Start fetches the UIButton before base.Start,
 * because base.Start calls ChangeLanguage, which uses it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Localization
{
    public class LocalizationBtn : LocalizationBase
    {
        private UIButton _btn;

        public bool useNaticeSize=false;

        [System.Serializable]
        public class LBData
        {
            public EAppLanguage language;

            public Sprite normal;
            public Sprite highlighted;
            public Sprite pressed;
            public Sprite disabled;
        }

        public LBData[] Datas;

        protected override void Start()
        {
            _btn = GetComponent<UIButton>();

            base.Start();
        }

        public LBData GetLanguageData(EAppLanguage language)
        {
            for (int i = 0; i < Datas.Length; i++)
            {
                if (Datas[i].language == language)
                {
                    return Datas[i];
                }
            }
            // An unlisted language falls back to the first entry; Datas must hold at least one
            // entry or this throws.
            return Datas[0];
        }

        public override void ChangeLanguage(EAppLanguage language)
        {
            var data = GetLanguageData(language);


            _btn.image.sprite = data.normal;
            // A new SpriteState replaces the whole set, so all three state sprites come from the
            // same language entry.
            _btn.spriteState = new SpriteState
            {
                highlightedSprite = data.highlighted,
                pressedSprite = data.pressed,
                disabledSprite = data.disabled
            };

            if (useNaticeSize)
            {
                _btn.image.SetNativeSize();
            }
        }
    }
}
