/*
 * Sets an Image's sprite for the current language and, when useNaticeSize is set, resizes it to
 * the sprite's native size; the Image is fetched before base.Start applies the language.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Localization
{
    [RequireComponent(typeof(Image))]
    public class LocalizationImage : LocalizationBase
    {
        private Image _img;

        public bool useNaticeSize = false;

        [System.Serializable]
        public class LIData
        {
            public EAppLanguage language;

            public Sprite sprite;
        }

        public LIData[] Datas;

        protected override void Start()
        {
            _img = GetComponent<Image>();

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
            // An unlisted language falls back to the first entry, so Datas needs at least one
            // entry.
            return Datas[0];
        }

        public override void ChangeLanguage(EAppLanguage language)
        {
            LIData data = GetLanguageData(language);
            _img.sprite = data.sprite;

            if (useNaticeSize)
            {
                _img.SetNativeSize();
            }
        }
    }
}
