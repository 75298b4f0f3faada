/*
 * Shows a message in a text label over a frame image, holds it for five seconds, then fades both
 * out linearly over totalTime seconds and hides them. SetMsg starts each cycle, and FadeOut ends
 * it by setting isIdle back to true. The two methods share isIdle and the working colors textColor
 * and frameColor. InitWindowOnAwake must run before SetMsg so the original colors are captured.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TalrotoCSV;
using TalrotoExcel;
using TalrotoFile;
using PriveRia;

public class UIBuff : UIBaseWindow
{
    [SerializeField]
    private Text powerPer;

    [SerializeField]
    private Image frame;

    [SerializeField]
    private float totalTime = 2f;

    private Color textOriginalColor;

    private Color frameOriginalColor;

    /// <summary>
    /// False from SetMsg until FadeOut hides the objects.
    /// </summary>
    private bool isIdle = true;

    private Color textColor;

    private Color frameColor;

    private IEnumerator DelayThenFade()
    {
        yield return new WaitForSeconds(5f);
        StartCoroutine(FadeOut());
    }

    private void InitComponents()
    {
        if (powerPer == null)
        {
            powerPer = GetComponentInChildren<Text>();
        }
        if (frame == null)
        {
            frame = GetComponentInChildren<Image>();
        }
        // These colors are the starting look that every SetMsg restores before fading.
        textOriginalColor = powerPer.color;
        frameOriginalColor = frame.color;
        powerPer.gameObject.SetActive(value: false);
        frame.gameObject.SetActive(value: false);
    }

    public void SetMsg(string msg)
    {
        if (!isIdle)
        {
            // Stops any pending delay or fade so an earlier cycle cannot fade or hide the new
            // message.
            StopAllCoroutines();
            textColor.a = 0f;
            frameColor.a = 0f;
            powerPer.color = textColor;
            frame.color = frameColor;
        }
        isIdle = false;
        textColor = textOriginalColor;
        frameColor = frameOriginalColor;
        powerPer.color = textColor;
        frame.color = frameColor;
        Debug.Log("CrossFade_Callbackcolor1" + textColor + "color2" + frameColor);
        powerPer.text = msg;
        powerPer.gameObject.SetActive(value: true);
        frame.gameObject.SetActive(value: true);
        StartCoroutine(DelayThenFade());
    }

    public override void InitWindowOnAwake()
    {
        InitComponents();
    }

    private IEnumerator FadeOut()
    {
        float remainingTime = totalTime;
        while (true)
        {
            // Alpha drops in proportion to the remaining time: with totalTime 2, original alpha 1
            // and 0.5 seconds left, alpha is 0.25.
            textColor.a = textOriginalColor.a / totalTime * remainingTime;
            frameColor.a = frameOriginalColor.a / totalTime * remainingTime;
            powerPer.color = textColor;
            frame.color = frameColor;
            remainingTime -= Time.deltaTime;
            // Alpha is written before the subtraction, so the last frame drawn still has a small
            // positive alpha before the objects are hidden.
            if (!(remainingTime > 0f))
            {
                break;
            }
            yield return new WaitForEndOfFrame();
        }
        powerPer.gameObject.SetActive(value: false);
        frame.gameObject.SetActive(value: false);
        isIdle = true;
    }
}
