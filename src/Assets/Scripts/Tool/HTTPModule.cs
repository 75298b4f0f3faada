/*
 * Sends the input field's text as a chat request, appends the returned answer to a result label,
 * and copies the first camera image into a readable texture. Start fills the input with a sample
 * question. WordCom pulls one character out of such a question. Replies come back through
 * callbacks handed to the coroutine that testchat starts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;	
using System.Collections.Generic;	
using DG.Tweening;
using System.Text; 
using System.Security.Cryptography;


public class HTTPModule : MonoBehaviour {
    private string _url;
    private InputField _data;
    private Text _response;
    private bool _readyToSet;
    private string _contentType;
	private Texture2D _playerSig;

	public RawImage cameraTexture1;public RawImage cameraTexture2;public RawImage cameraTexture3;

    public Text ResText;

    private int i;

    public InputField text;


    public void WordCom()
    {
        // The check needs "怎么写" at a position above zero, so text starting with it is skipped. For
        // the Start sample, the first "的" is at index 2, so index 3 yields "云".
        if (text.text.IndexOf("怎么写") > 0 && text.text.IndexOf("的") > 0)
        {
            int index = text.text.IndexOf("的");

            string character = text.text.Substring(index + 1, 1);

            print(character);
        }
    }


	string ss="003";

    public void DoApi()
    {
        // Only the first camera's image is captured, and the capture is null if that image has no
        // texture.
        _playerSig = ToTexture2D(cameraTexture1.texture); 
    }
    //转化方法
    Texture2D ToTexture2D(Texture image)
    {
        if (image == null)
            return null;


        var texture = new Texture2D(image.width, image.height, TextureFormat.ARGB32, false);

        // The active render target is saved here and restored afterwards, because ReadPixels reads
        // from whichever target is active.
        var currentRT = RenderTexture.active;


        var renderTexture = RenderTexture.GetTemporary(image.width, image.height, 32);


        Graphics.Blit(image, renderTexture);

        RenderTexture.active = renderTexture;


        texture.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
        texture.Apply();


        RenderTexture.active = currentRT;


        RenderTexture.ReleaseTemporary(renderTexture);

        return texture;
    }

    private void Awake()
    {
        // Keeps this component alive across scene loads.
        DontDestroyOnLoad(this);
    }
    void Start()
    {
        text.text = "白云的云字怎么写"; ClearText(); _readyToSet = false;
    }

    private void Update()
    {
        
    }

    private void OnApplicationQuit()
    {

    }

    private void ClearText()
    {

    }

    public IEnumerator GameStart()
    {
        yield return new WaitForSeconds(1f);

        Debug.Log("游戏开始");
    }
	
    //输入文本文字回复
    public void testchat()
    {

        PersonIdRequest request = new PersonIdRequest();
        request.PersonId = text.text;
        // RecvPostMsg receives the parsed reply once the coroutine finishes.
        StartCoroutine(ApiClient2.GetInstance().ReadRequest(Code.Code21, request, RecvPostMsg, string.Empty));

    }


    void RecvPostMsg(JsonNode ret)
    {
        // A "ret" of 0 means success. Answers accumulate in ResText, one per line.
        if (ret["ret"].AsInt == 0)
        {

            string answer = ret["data"]["answer"];

            Debug.Log("RecvPostMsgOK:" + answer);

            ResText.text += answer + "\n";

        }
        else
        {
            print("没明白您的意思");
        }
    }

    void RecvSearchMsg(JsonNode ret)
    {
        // The label is cleared first, then it gets a name line and a keyword line for each result.
        ResText.text = string.Empty;

        for (int index = 0; index < ret["result"].Count; index++)
        {
            ResText.text += (string)ret["result"][index]["name"] + "\n";

            ResText.text += (string)ret["result"][index]["keyword"] + "\n";
        }
    }
}
