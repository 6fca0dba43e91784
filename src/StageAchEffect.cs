using System;
using UnityEngine;

/// <summary>
/// An in-match achievement effect: shown for ShowTime seconds, then hidden and done is called.
/// Two effects fit in the pause after a goal, before the next round drops the queued ones.
/// </summary>
public class StageAchEffect : MonoBehaviour
{
    public float ShowTime = 0.5f;
    private Action _done;

    public void Play(Action done)
    {
        _done = done;
        gameObject.SetActive(true);
        CancelInvoke("Finish");
        Invoke("Finish", ShowTime);
    }

    void Finish()
    {
        gameObject.SetActive(false);
        Action done = _done;
        _done = null;
        if (done != null)
        {
            done();
        }
    }
}
