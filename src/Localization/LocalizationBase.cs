/*
 * Base for components that apply Main.AppLanguage once in Start; subclasses override
 * ChangeLanguage.
 */
using UnityEngine;

namespace Localization
{
    public class LocalizationBase : MonoBehaviour
    {
        protected virtual void Start()
        {
            ChangeLanguage(Main.AppLanguage);
        }

        public virtual void ChangeLanguage(EAppLanguage language)
        {

        }
    }
}
