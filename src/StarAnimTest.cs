/*
 * Plays a three-star reveal. The IMGUI button at the top left hides every star, shows star one at
 * once, and shows stars two and three one and two intervals later. Each star fades in over 0.1
 * seconds while shrinking from triple size and sliding from the first to the second point of its
 * position array, both over timer1 seconds. Stars needs at least three entries, or Show3 throws.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StarAnimTest : MonoBehaviour
{
    public Image[] Stars;
    public float interval = 0.2f;

    public float timer1 = 0.2f;

    public Vector2[] starPos1 = new Vector2[]
    {
        new Vector2(-117, 331),
        new Vector2(-117, 261),
        new Vector2(-73, 175)
    };

    public Vector2[] starPos2 = new Vector2[]
    {
        new Vector2(0, 360),
        new Vector2(0, 290),
        new Vector2(0, 175)
    };

    public Vector2[] starPos3 = new Vector2[]
    {
        new Vector2(117, 331),
        new Vector2(117, 261),
        new Vector2(73, 175)
    };

    private void Awake()
    {
    }

    private void Start()
    {
    }

    private void OnEnable()
    {
    }

    private void OnGUI()
    {
        if(GUI.Button(new Rect(0, 0, 100, 100), string.Empty))
        {
            for(int i = 0; i < Stars.Length; i++)
                Stars[i].enabled = false;
            Show1();
           // Invoke finds Show2 and Show3 by name at run time, so renaming them stops them firing
           // without a compile error. With interval 0.2, they start at 0.2 s and 0.4 s.
           Invoke("Show2", interval);
            Invoke("Show3", interval * 2);
        }
    }

    public void Show1()
    {
        ShowStarAnim(Stars[0], starPos1);
    }
    public void Show2()
    {
        ShowStarAnim(Stars[1], starPos2);
    }
    public void Show3()
    {
        ShowStarAnim(Stars[2], starPos3);
    }
    public void ShowStarAnim(Image star, Vector2[] pos)
    {
        star.enabled = true;

        RectTransform rt = star.rectTransform;
        star.color = new Color(1, 1, 1, 0f);
        star.DOFade(1.0f, 0.1f);

        rt.anchoredPosition = pos[0];
        rt.localScale = Vector3.one * 3;
        rt.DOLocalMove(pos[1], timer1).SetEase(Ease.InCirc);

        rt.DOScale(1, timer1).SetEase(Ease.InCirc);
    }
}
