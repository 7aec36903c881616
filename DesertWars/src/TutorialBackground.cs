/*
 * Dims the screen behind a tutorial highlight and shows a bouncing pointer arrow. FadeIn and
 * FadeOut animate the dimming image's alpha with coroutines, and the end of FadeOut hides the
 * background through Gui. The ShowArrow methods place and rotate the arrow, and Update bounces the
 * arrow sprite every frame.
 */
using System.Collections;
using DraviBex.UI;
using UnityDI;
using DesertWars;
using UnityEngine;
using UnityEngine.UI;

public class TutorialBackground : MonoBehaviour
{
    [SerializeField]
    private Image image;

    [SerializeField]
    private Transform arrow;

    [SerializeField]
    private RectTransform arrowSprite;

    [Dependency]
    private Gui _gui;

    private float timer;


    void Awake()
    {
        ContainerHolder.Container.BuildUp(this);
    }

    public void FadeIn()
    {
        var color = image.color;
        color.a = 0f;
        image.color = color;
        // Stopping all coroutines cancels a running fade-out, which would otherwise hide the
        // background partway through.
        StopAllCoroutines();
        StartCoroutine(FadeInRoutine());
    }

    IEnumerator FadeInRoutine()
    {
        var color = image.color;
        while (color.a < 0.5f)
        {
            yield return null;

            // Rises by deltaTime / 1.5 per frame toward 0.5 alpha, so a fade from 0 takes 0.75 s.
            color.a = Mathf.MoveTowards(color.a, 0.5f, Time.deltaTime / 1.5f);
            image.color = color;
        }
    }

    public void FadeOut()
    {
        StopAllCoroutines();
        StartCoroutine(FadeOutRoutine());
    }

    IEnumerator FadeOutRoutine()
    {
        var color = image.color;
        while (color.a > 0f)
        {
            yield return null;

            // Falls by deltaTime × 1.5 per frame, so fading from 0.5 to 0 takes about 0.33 s.
            color.a = Mathf.MoveTowards(color.a, 0f, Time.deltaTime * 1.5f);
            image.color = color;
        }

        _gui.Hide<TutorialBackground>();
    }

    public void ShowArrowTop(Vector3 pos)
    {
        arrow.gameObject.SetActive(true);

        arrow.localPosition = pos;
        arrow.localRotation = Quaternion.Euler(0, 0, 0);

        // Resetting the timer starts each new arrow at the top of its bounce.
        timer = 0f;
    }

    public void ShowArrowRight(Vector3 pos)
    {
        arrow.gameObject.SetActive(true);

        arrow.localPosition = pos;
        arrow.localRotation = Quaternion.Euler(0, 0, -90);

        timer = 0f;
    }

    public void HideArrow()
    {
        arrow.gameObject.SetActive(false);
    }

    void Update()
    {
        // PingPong moves 0→1→0, and 1 − t² turns that into an eased height. At t = 0 the offset is
        // 75 plus half the sprite height, and at t = 1 it is half the height. The timer runs at 2
        // per second, so each full bounce takes one second.
        var bounce = Mathf.PingPong(timer, 1);
        bounce = 1 - bounce * bounce;
        arrowSprite.transform.localPosition = new Vector3(0f, 75f * bounce + arrowSprite.rect.height / 2f, 0f);
        timer += Time.deltaTime * 2;
    }
}
