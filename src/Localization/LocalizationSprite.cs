/*
 * Sets a SpriteRenderer's sprite for the current language; the renderer is fetched before
 * base.Start, which applies Main.AppLanguage.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Localization
{
    [RequireComponent(typeof(SpriteRenderer))]
    public class LocalizationSprite : LocalizationBase
    {
        private SpriteRenderer _img;

        [System.Serializable]
        public class LIData
        {
            public EAppLanguage language;

            public Sprite sprite;
        }

        public LIData[] Datas;

        protected override void Start()
        {
            // RequireComponent keeps a SpriteRenderer on this object, so the lookup finds one.
            _img = GetComponent<SpriteRenderer>();

            base.Start();
        }

        public LIData GetLanguageData(EAppLanguage language)
        {
            for (int i = 0; i < Datas.Length; i++)
            {
                if (Datas[i].language == language)
                {
                    return Datas[i];
                }
            }
            // An unlisted language gets the first entry, and an empty Datas array throws.
            return Datas[0];
        }

        public override void ChangeLanguage(EAppLanguage language)
        {
            LIData data = GetLanguageData(language);
            _img.sprite = data.sprite;
        }
    }
}
