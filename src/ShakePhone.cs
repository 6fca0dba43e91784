/*
 * Holds the vibration and particle settings, read from PlayerPrefs as 1 or 0 and stored back the
 * same way; a missing key means on. Shake vibrates the device only while vibration is on.
 */
using UnityEngine;

public class ShakePhone : Singleton<ShakePhone>
{
    public const string ShakePhoneKey = "ShakePhoneKey";

    public const string NeedParticleKey = "NeedParticleKey";

    public bool NeedShake = true;

    public bool NeedParticle = true;

    public void Initialize()
    {
        InitShake();

        InitParticle();
    }

    void InitShake()
    {
        if (PlayerPrefs.HasKey(ShakePhoneKey))
        {
            // Any stored value other than 1 reads as off.
            NeedShake = PlayerPrefs.GetInt(ShakePhoneKey) == 1;
        }
        else
        {
            NeedShake = true;
        }
    }

    void InitParticle()
    {
        if (PlayerPrefs.HasKey(NeedParticleKey))
        {
            NeedParticle = PlayerPrefs.GetInt(NeedParticleKey) == 1;
        }
        else
        {
            NeedParticle = true;
        }
    }

    public void Shake()
    {
        if (NeedShake)
        {
            Handheld.Vibrate();
        }
    }

    public void SetNeedShake(bool needShake)
    {
        NeedShake = needShake;
        // Not saved to disk here; Main.OnApplicationQuit calls PlayerPrefs.Save.
        PlayerPrefs.SetInt(ShakePhoneKey, NeedShake ? 1 : 0);
    }

    public void SetNeedParticle(bool needParticle)
    {
        NeedParticle = needParticle;
        PlayerPrefs.SetInt(NeedParticleKey, NeedParticle ? 1 : 0);
    }
}
