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

    private bool isIdle = true;

    private Color textColor;

    private Color frameColor;

    private IEnumerator DelayThenFade()
    {
        UIBuff owner = this;
        yield return new WaitForSeconds(5f);
        StartCoroutine(owner.FadeOut());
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
        textOriginalColor = powerPer.color;
        frameOriginalColor = frame.color;
        ((Component)powerPer).gameObject.SetActive(value: false);
        ((Component)frame).gameObject.SetActive(value: false);
    }

    public void SetMsg(string msg)
    {
        if (!isIdle)
        {
            StopAllCoroutines();
            textColor.a = 0f;
            frameColor.a = 0f;
            ((Graphic)powerPer).color = textColor;
            ((Graphic)frame).color = frameColor;
        }
        isIdle = false;
        textColor = textOriginalColor;
        frameColor = frameOriginalColor;
        ((Graphic)powerPer).color = textColor;
        ((Graphic)frame).color = frameColor;
        Debug.Log((object)("CrossFade_Callbackcolor1" + textColor + "color2" + frameColor));
        powerPer.text = msg;
        ((Component)powerPer).gameObject.SetActive(value: true);
        ((Component)frame).gameObject.SetActive(value: true);
        StartCoroutine(DelayThenFade());
    }

    public override void InitWindowOnAwake()
    {
        InitComponents();
    }

    private IEnumerator FadeOut()
    {
        UIBuff owner = this;
        float remainingTime = owner.totalTime;
        while (true)
        {
            owner.textColor.a = owner.textOriginalColor.a / owner.totalTime * remainingTime;
            owner.frameColor.a = owner.frameOriginalColor.a / owner.totalTime * remainingTime;
            ((Graphic)owner.powerPer).color = owner.textColor;
            ((Graphic)owner.frame).color = owner.frameColor;
            remainingTime -= Time.deltaTime;
            if (!(remainingTime > 0f))
            {
                break;
            }
            yield return new WaitForEndOfFrame();
        }
        ((Component)owner.powerPer).gameObject.SetActive(value: false);
        ((Component)owner.frame).gameObject.SetActive(value: false);
        owner.isIdle = true;
    }
}
