/*
 * Draws a countdown ring. ShowAnim(timer) stores the total time and the remaining time, and Update
 * subtracts frame time from the remaining time and sets the image fill to remaining divided by
 * total. Once less than a third of the time is left, the light image starts blinking, and the
 * blinking speeds up as time runs on. At zero, or when CloseAnim is called, the blinking stops,
 * alpha goes back to 1 and the root object is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class FightUI_TimerAnim : MonoBehaviour
{
    public GameObject animRoot;
    /// <summary>
    /// Half period of one blink: the blink phase runs from 0 to twice this value (0.4 s) and then
    /// wraps.
    /// </summary>
    float _twinkleTimer = 0.2f;

    public Image animLight;
    public Image animImg;

    float _cdFactor;
    float _cdTimer;
    bool _startAnim = false;

    bool _startTwinkle = false;
    float _twinkleFactor;
    float _twinkleIncrease;

    void Update()
    {
        if (!_startAnim)
            return;

        _cdFactor -= Time.deltaTime;
        if(_cdFactor <= 0)
        {
            _cdFactor = 0;
        }

        SetFillAmount();

        if (!_startTwinkle)
            return;

        // The extra increment grows every frame by deltaTime/_cdTimer/50, so blinks get faster the
        // longer the twinkle runs.
        _twinkleFactor += Time.deltaTime + _twinkleIncrease;
        _twinkleIncrease += Time.deltaTime / _cdTimer / 50;
        SetAlpha();
    }

    void SetFillAmount()
    {
        // Example: timer 9 with 3 s left gives fill 0.333; the twinkle begins once the remaining
        // time drops below 3.
        animImg.fillAmount = _cdFactor / _cdTimer;

        if (!_startTwinkle && _cdFactor < _cdTimer / 3)
            StartTwinkle();

        if (_cdFactor <= 0)
            FinishAnim();
    }

    /// <summary>
    /// Resets both times, draws a full ring, clears any earlier twinkle and shows the root before
    /// Update starts counting down.
    /// </summary>
    public void ShowAnim(float timer)
    {
        _cdTimer = timer;
        _cdFactor = timer;

        SetFillAmount();
        StopTwinkle();
        ShowObj(true);
        _startAnim = true;
    }

    public void CloseAnim()
    {
        FinishAnim();
    }

    void FinishAnim()
    {

        _startAnim = false;
        StopTwinkle();
        ShowObj(false);
    }

    void StartTwinkle()
    {
        _startTwinkle = true;
        _twinkleFactor = _twinkleTimer;
        _twinkleIncrease = 0;
    }

    void StopTwinkle()
    {
        _startTwinkle = false;
        SetImgAlpha(1f);
    }

    void ShowObj(bool show)
    {
        animRoot.SetActive(show);
    }

    void SetAlpha()
    {
        // Triangle wave: tmp rises from 0 to 0.2 and falls back, so ratio ranges over 0 to 0.5 and
        // alpha over 0.5 to 1; a phase of 0.3 gives tmp 0.1, ratio 0.25 and alpha 0.75.
        if(_twinkleFactor >= _twinkleTimer * 2)
        {
            _twinkleFactor = 0;
        }

        float tmp = _twinkleFactor;
        if(_twinkleFactor > _twinkleTimer)
        {
            tmp = _twinkleTimer * 2f - _twinkleFactor;
        }

        float ratio = tmp / _twinkleTimer / 2;
        SetImgAlpha(0.5f + ratio);
    }

    void SetImgAlpha(float a)
    {
        Color tmp = animLight.color;
        tmp.a = a;
        animLight.color = tmp;
    }

}
