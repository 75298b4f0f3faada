/*
 * Drives one servo channel row in the UI: it shows the channel id, keeps the slider and angle
 * input field in step, shows an action image, and can save a texture as a JPG under the persistent
 * data path. The isAutoSlider flag marks slider changes made by code, and DoAction clears it after
 * each call. Awake and SetID set the flag, and SetDoAction sets it directly. OnSlider calls
 * DoAction only while the home window is not playing actions.
 */
using System.IO;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 电机动作类
/// </summary>
public class ServoItem : MonoBehaviour
{
    /// <summary>
    /// 电机通道ID
    /// </summary>
    public Text idText;
    /// <summary>
    /// Set only by SetID; it names the saved image file, so id 3 gives course3.jpg.
    /// </summary>
    private int servId;
    //角度控制输入框
    //滑动条
    public InputField angleText;
    public Slider slider;

    /// <summary>
    ///是否设置自动滑动，点击时，设置滑动
    /// </summary>
    private bool isAutoSlider;

    private int action_Index;
    private Texture _imgTexture;
    public RawImage pic;
    public Text news_Time_Cousrse;

    /// <summary>
    /// 发送字节数组
    /// </summary>
    private byte[] sendByteArr=new byte[2];

    public int GetID()
    {
        return servId;
    }

    //角度输入框的事件
    public void OnAngle()

    {

    }

    /// <summary>
    /// 设置图片
    /// </summary>
    /// <param name="url"></param>
    public void SetImg(string url)

    { 
        if (_imgTexture != null)
        {
            pic.texture = _imgTexture;
        }
    }

    public void SaveFile(Texture2D texture2d)
    {

        string imgSaveString = Application.persistentDataPath + "/courseWork/course" + GetID() + ".jpg";

        Debug.Log("SaveFile:" + imgSaveString);
        // The JPG bytes are taken before Compress runs, so the file holds the uncompressed
        // encoding.
        byte[] texture2dbytes = texture2d.EncodeToJPG();
        texture2d.Compress(true);
        texture2d.Apply();
        // File.WriteAllBytes fails when the folder is missing, so the folder is created first.
        CreatDir(Application.persistentDataPath + "/courseWork/");
        //将图片resources存储到磁盘
        File.WriteAllBytes(imgSaveString, texture2dbytes);
    
    }
    //创建文件夹
    public void CreatDir(string path)
    {
        //Path即文件位置
        DirectoryInfo dir = new DirectoryInfo(path);
        // test dir exist
        if (!dir.Exists)
        {
            //没有文件夹，创建
            dir.Create();
        }
    }

    /// <summary>
    /// 滑块事件
    /// </summary>
    public void OnSlider()
    {
        // The int cast truncates, so a slider value of 45.7 shows as "45".
        angleText.text = ((int)slider.value)+string.Empty;

        // The cast assumes the Home window is a UIHome.
        UIHome homeUI = (UIHome)PriveRia.UIManager.GetInstance().GetGameWindow(WindowId.Home);
        //是否播放时，拖动滑块了
        if (!homeUI.onPlayAction)
        {
            DoAction();

        }

    }

    /// <summary>
    /// 设置做动作的图
    /// </summary>
    /// <param name="texture2d"></param>
    public void RectTexture(Texture2D texture2d)
    {
        if (texture2d != null && pic != null)
        {


            pic.texture = texture2d;
            _imgTexture = texture2d;

        }
    }


    /// <summary>
    /// 做动作
    /// 执行当前的动作
    /// </summary>
    public void DoAction()

    {
        if (isAutoSlider==false)
        {
            UsbCom sendCom = GameObject.Find("GameManager").GetComponent<UsbCom>();
        }
        // The flag is reset on every call, so a code-set flag covers only the next DoAction.
        isAutoSlider = false;
    }

    /// <summary>
    /// 直接将值写到label值显示框上
    /// </summary>
    /// <param name="angle"></param>
    public void SetAngle(int angle)
    {
        slider.value = angle;
        DoAction();
    }


    //--------------------------------------------------
    #region Init方法 数据初始化

    private void Awake()
    {
        servId = 0;
        isAutoSlider = true;


    }

    public void SetID(int id)
    {
        isAutoSlider = true;
        servId = id;
        idText.text = id.ToString();
    }

    public void SetDoAction(bool autoSlider)
    {
        isAutoSlider = autoSlider;
    }

    public void SetTime(int actionId, byte[] sendArr)
    {
        action_Index = actionId;

        // Keeps the caller's array rather than a copy, so zeroing both bytes also clears it; the
        // array needs at least two elements.
        sendByteArr = sendArr;

        sendByteArr[0] = 0;

        sendByteArr[1] = 0;



    }


    #endregion


}
