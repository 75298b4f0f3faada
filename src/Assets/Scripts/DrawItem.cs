/*
 * Drives one entry in a UI list: an ID label, a name label and a picture shown through a RawImage.
 * Callers give the entry its number through the SetID variants, which store it in itemId and echo
 * it to the label; the GetID variants hand that number back. Textures passed to the SetTexture
 * variants are both shown and cached in the texture field, so the SetImg variants can put the
 * cached picture back later. The SaveFile and SaveCopy methods encode a texture as JPEG, make sure
 * a folder exists through a CreatDir variant, then write the bytes under
 * Application.persistentDataPath with the current itemId in the file name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using DG.Tweening;

/// <summary>
/// State lives in private fields that only this class writes. Awake seeds itemId to 0 and isMarked
/// to true, and every later change goes through the setters and ResetState helpers below.
/// </summary>
public class DrawItem : MonoBehaviour {

    // 显示本条目的ID
    public Text idText;
    // 显示本条目的名称
    public Text ItemNameText;
    /// <summary>
    /// Target of every SetTexture and SetImg variant. When it is unassigned, the SetTexture
    /// variants skip their work entirely.
    /// </summary>
    public RawImage pic;
    /// <summary>
    /// The entry's number. Awake sets it to 0, each SetID variant overwrites it, each GetID variant
    /// returns it, and the save methods splice it into file names. Saving before any SetID call
    /// therefore puts 0 in the name.
    /// </summary>
    private int itemId;
    private bool isLoaded;
    /// <summary>
    /// Last texture accepted by a SetTexture variant. It is only written when both the incoming
    /// texture and pic are non-null, so a rejected call leaves the earlier picture cached. The
    /// SetImg variants read it back.
    /// </summary>
    private Texture texture;
    /// <summary>
    /// Set to true by Awake, SetID, SetID2, SetID7, SetID10, SetID11, SetID12, SetID14, SetID15 and
    /// SetID17, and to false by the other SetID variants. The ResetState helpers also assign it.
    /// </summary>
    private bool isMarked;

    /// <summary>
    /// Same encode, compress, create-folder and write sequence as SaveFile, with other text pieces
    /// around GetID17 for the name and CreatDir10 for the folder.
    /// </summary>
    public void SaveCopy1(Texture2D tex)
    {
        string path = Application.persistentDataPath + "&" + GetID17() + "face/face_detectmultiface";
        Debug.Log("Btns_CenterBtn_Label" + path);
        // Encoding comes first because Compress changes the texture's format in place. The bytes
        // captured here are what gets written, whatever Compress does afterwards.
        byte[] bytes = tex.EncodeToJPG();
        // Converts the caller's own texture to a compressed format, with true asking for the
        // higher-quality mode, so the Texture2D passed in comes back altered by saving.
        tex.Compress(true);
        // Apply uploads the changed texture data to the graphics card so later rendering uses it.
        tex.Apply();

        CreatDir10(Application.persistentDataPath + ".");
        File.WriteAllBytes(path, bytes);
    }

    /// <summary>
    /// Mirrors SaveFile, but takes its name from GetID and creates its folder through CreatDir1.
    /// </summary>
    public void SaveCopy2(Texture2D tex)
    {
        string path = Application.persistentDataPath + "=" + GetID() + "Toggle8";
        Debug.Log("{" + path);
        byte[] bytes = tex.EncodeToJPG();
        tex.Compress(true);
        tex.Apply();

        CreatDir1(Application.persistentDataPath + "Start Advertising");
        File.WriteAllBytes(path, bytes);
    }

    /// <summary>
    /// Both checks must pass or nothing changes: a null tex keeps the current picture and cache,
    /// and a missing pic means the texture is not cached either. For example, SetTexture(a)
    /// followed by SetTexture(null) leaves a both shown and cached.
    /// </summary>
    public void SetTexture(Texture2D tex)
    {
        if (tex != null && pic != null)
        {
            pic.texture = tex;
            texture = tex;
        }
    }

    /// <summary>
    /// Unmarks the entry and shows its number; id 42 displays "42" and -3 displays "-3". idText
    /// must be assigned, or the label line throws after itemId and isMarked have already changed.
    /// </summary>
    public void SetID1(int id)
    {
        isMarked = false;
        itemId = id;
        idText.text = id.ToString();
    }

    /// <summary>
    /// Same as SetID1, except the entry ends up marked.
    /// </summary>
    public void SetID2(int id)
    {
        isMarked = true;
        itemId = id;
        idText.text = id.ToString();
    }

    /// <summary>
    /// Returns the number from the most recent SetID variant or ResetState helper, or 0 straight
    /// after Awake.
    /// </summary>
    public int GetID1()
    {
        return itemId;
    }

    /// <summary>
    /// Unlike the ID setters, this leaves itemId and isMarked untouched; only the name label
    /// changes.
    /// </summary>
    public void SetName1(string itemName)
    {
        ItemNameText.text = itemName;
    }

    /// <summary>
    /// Another unmarking ID setter, with the same order of field writes before the label update.
    /// </summary>
    public void SetID3(int id)
    {
        isMarked = false;
        itemId = id;
        idText.text = id.ToString();
    }

    public void SetID4(int id)
    {
        isMarked = false;
        itemId = id;
        idText.text = id.ToString();
    }

    public void SetID5(int id)
    {
        isMarked = false;
        itemId = id;
        idText.text = id.ToString();
    }

    /// <summary>
    /// Identical to SetTexture. Every SetTexture variant writes pic and the shared cache, so
    /// whichever one is called, the SetImg variants see the same texture.
    /// </summary>
    public void SetTexture2(Texture2D tex)
    {
        if (tex != null && pic != null)
        {
            pic.texture = tex;
            texture = tex;
        }
    }

    public void SetID6(int id)
    {
        isMarked = false;
        itemId = id;
        idText.text = id.ToString();
    }

    public void SetName2(string itemName)
    {
        ItemNameText.text = itemName;
    }

    public int GetID2()
    {
        return itemId;
    }

    public int GetID3()
    {
        return itemId;
    }

    /// <summary>
    /// Checking Exists first skips the call when the folder is already there. DirectoryInfo.Create
    /// also builds missing parent folders, so a nested path is created in one call.
    /// </summary>
    public void CreatDir1(string path)
    {
        DirectoryInfo dir = new DirectoryInfo(path);

        if (dir.Exists == false)
        {
            dir.Create();
        }
    }

    /// <summary>
    /// Marks the entry while storing and showing the number, like SetID.
    /// </summary>
    public void SetID7(int id)
    {
        isMarked = true;
        itemId = id;
        idText.text = id.ToString();
    }

    public int GetID4()
    {
        return itemId;
    }

    /// <summary>
    /// Puts the entry back to number 1, marked, without touching the ID label. The label can
    /// therefore show a different number from itemId until the next SetID call.
    /// </summary>
    private void ResetState1()
    {
        itemId = 1;
        isMarked = true;
    }

    /// <summary>
    /// Same null guard as SetTexture: a null tex or missing pic leaves both display and cache
    /// unchanged.
    /// </summary>
    public void SetTexture3(Texture2D tex)
    {
        if (tex != null && pic != null)
        {
            pic.texture = tex;
            texture = tex;
        }
    }

    /// <summary>
    /// Resets to the Awake defaults, number 0 and marked; the label again keeps its old text.
    /// </summary>
    private void ResetState2()
    {
        itemId = 0;
        isMarked = true;
    }

    private void ResetState3()
    {
        itemId = 1;
        isMarked = true;
    }

    public void SetTexture4(Texture2D tex)
    {
        if (tex != null && pic != null)
        {
            pic.texture = tex;
            texture = tex;
        }
    }

    public void SetName3(string itemName)
    {
        ItemNameText.text = itemName;
    }

    public void SetTexture5(Texture2D tex)
    {
        if (tex != null && pic != null)
        {
            pic.texture = tex;
            texture = tex;
        }
    }

    /// <summary>
    /// Number 1 like ResetState1, but leaves the entry unmarked.
    /// </summary>
    private void ResetState4()
    {
        itemId = 1;
        isMarked = false;
    }

    public void CreatDir2(string path)
    {
        DirectoryInfo dir = new DirectoryInfo(path);

        if (dir.Exists == false)
        {
            dir.Create();
        }
    }

    /// <summary>
    /// Re-shows the cached texture, for example after something else has replaced pic.texture. When
    /// no SetTexture variant has accepted a texture yet, pic keeps whatever it currently shows.
    /// </summary>
    public void SetImg1(string imgPath)
    {
        if (texture != null)
        {
            pic.texture = texture;
        }
    }

    public void SetTexture6(Texture2D tex)
    {
        if (tex != null && pic != null)
        {
            pic.texture = tex;
            texture = tex;
        }
    }

    public void SetImg2(string imgPath)
    {
        if (texture != null)
        {
            pic.texture = texture;
        }
    }

    public void SetTexture7(Texture2D tex)
    {
        if (tex != null && pic != null)
        {
            pic.texture = tex;
            texture = tex;
        }
    }

    public void CreatDir3(string path)
    {
        DirectoryInfo dir = new DirectoryInfo(path);

        if (dir.Exists == false)
        {
            dir.Create();
        }
    }

    /// <summary>
    /// Unmarking ID setter; the value shown is exactly what GetID returns afterwards.
    /// </summary>
    public void SetID8(int id)
    {
        isMarked = false;
        itemId = id;
        idText.text = id.ToString();
    }

    public void SetTexture8(Texture2D tex)
    {
        if (tex != null && pic != null)
        {
            pic.texture = tex;
            texture = tex;
        }
    }

    public int GetID5()
    {
        return itemId;
    }

    /// <summary>
    /// Used by SaveFile to create the courseWork folder before the JPEG is written into it.
    /// </summary>
    public void CreatDir(string path)
    {
        DirectoryInfo dir = new DirectoryInfo(path);

        if (dir.Exists == false)
        {
            dir.Create();
        }
    }

    public void SetName4(string itemName)
    {
        ItemNameText.text = itemName;
    }

    public void CreatDir4(string path)
    {
        DirectoryInfo dir = new DirectoryInfo(path);

        if (dir.Exists == false)
        {
            dir.Create();
        }
    }

    public void SetImg3(string imgPath)
    {
        if (texture != null)
        {
            pic.texture = texture;
        }
    }

    private void ResetState5()
    {
        itemId = 1;
        isMarked = true;
    }

    public void SetTexture9(Texture2D tex)
    {
        if (tex != null && pic != null)
        {
            pic.texture = tex;
            texture = tex;
        }
    }

    public void SetName5(string itemName)
    {
        ItemNameText.text = itemName;
    }

    public void SetTexture10(Texture2D tex)
    {
        if (tex != null && pic != null)
        {
            pic.texture = tex;
            texture = tex;
        }
    }

    public void SetImg4(string imgPath)
    {
        if (texture != null)
        {
            pic.texture = texture;
        }
    }

    private void ResetState6()
    {
        itemId = 1;
        isMarked = true;
    }

    public void CreatDir5(string path)
    {
        DirectoryInfo dir = new DirectoryInfo(path);

        if (dir.Exists == false)
        {
            dir.Create();
        }
    }

    public void SetTexture11(Texture2D tex)
    {
        if (tex != null && pic != null)
        {
            pic.texture = tex;
            texture = tex;
        }
    }

    private void ResetState7()
    {
        itemId = 1;
        isMarked = true;
    }

    /// <summary>
    /// Same save sequence as SaveFile, naming the file with GetID7 and creating a folder through
    /// CreatDir7.
    /// </summary>
    public void SaveCopy3(Texture2D tex)
    {
        string path = Application.persistentDataPath + "UISetup_Toggle" + GetID7() + "LoadGcodeFile";
        Debug.Log("/config.json" + path);
        byte[] bytes = tex.EncodeToJPG();
        tex.Compress(true);
        tex.Apply();

        CreatDir7(Application.persistentDataPath + " ; ");
        File.WriteAllBytes(path, bytes);
    }

    public void SetID9(int id)
    {
        isMarked = false;
        itemId = id;
        idText.text = id.ToString();
    }

    public void SetImg5(string imgPath)
    {
        if (texture != null)
        {
            pic.texture = texture;
        }
    }

    public void SetTexture12(Texture2D tex)
    {
        if (tex != null && pic != null)
        {
            pic.texture = tex;
            texture = tex;
        }
    }

    public int GetID6()
    {
        return itemId;
    }

    public void SetTexture13(Texture2D tex)
    {
        if (tex != null && pic != null)
        {
            pic.texture = tex;
            texture = tex;
        }
    }

    public void SetTexture14(Texture2D tex)
    {
        if (tex != null && pic != null)
        {
            pic.texture = tex;
            texture = tex;
        }
    }

    public int GetID7()
    {
        return itemId;
    }

    public int GetID8()
    {
        return itemId;
    }

    public void SetName6(string itemName)
    {
        ItemNameText.text = itemName;
    }

    public void SetImg6(string imgPath)
    {
        if (texture != null)
        {
            pic.texture = texture;
        }
    }

    public void SetName7(string itemName)
    {
        ItemNameText.text = itemName;
    }

    public void SetImg7(string imgPath)
    {
        if (texture != null)
        {
            pic.texture = texture;
        }
    }

    public void SetName8(string itemName)
    {
        ItemNameText.text = itemName;
    }

    public void SetID(int id)
    {
        isMarked = true;
        itemId = id;
        idText.text = id.ToString();
    }

    private void ResetState8()
    {
        itemId = 1;
        isMarked = true;
    }

    /// <summary>
    /// Same save sequence, taking the number from GetID6 and creating a folder through CreatDir4.
    /// </summary>
    public void SaveCopy4(Texture2D tex)
    {
        string path = Application.persistentDataPath + "\t" + GetID6() + "vector num: ";
        Debug.Log("SaveFile:" + path);
        byte[] bytes = tex.EncodeToJPG();
        tex.Compress(true);
        tex.Apply();

        CreatDir4(Application.persistentDataPath + " ");
        File.WriteAllBytes(path, bytes);
    }

    public int GetID9()
    {
        return itemId;
    }

    public void SetName9(string itemName)
    {
        ItemNameText.text = itemName;
    }

    public void SetName10(string itemName)
    {
        ItemNameText.text = itemName;
    }

    private void ResetState9()
    {
        itemId = 1;
        isMarked = false;
    }

    public void SetTexture15(Texture2D tex)
    {
        if (tex != null && pic != null)
        {
            pic.texture = tex;
            texture = tex;
        }
    }

    public void SetName(string itemName)
    {
        ItemNameText.text = itemName;
    }

    public void SetName11(string itemName)
    {
        ItemNameText.text = itemName;
    }

    public void SetTexture16(Texture2D tex)
    {
        if (tex != null && pic != null)
        {
            pic.texture = tex;
            texture = tex;
        }
    }

    public void SetID10(int id)
    {
        isMarked = true;
        itemId = id;
        idText.text = id.ToString();
    }

    public void SetImg8(string imgPath)
    {
        if (texture != null)
        {
            pic.texture = texture;
        }
    }

    /// <summary>
    /// Same save sequence with GetID6 in the name and CreatDir2 for the folder; the write
    /// overwrites any file already at that path.
    /// </summary>
    public void SaveCopy5(Texture2D tex)
    {
        string path = Application.persistentDataPath + "SaveFile:" + GetID6() + "servonum";
        Debug.Log("Btns_RightBtn" + path);
        byte[] bytes = tex.EncodeToJPG();
        tex.Compress(true);
        tex.Apply();

        CreatDir2(Application.persistentDataPath + "signature");
        File.WriteAllBytes(path, bytes);
    }

    public void SetImg9(string imgPath)
    {
        if (texture != null)
        {
            pic.texture = texture;
        }
    }

    public void SaveCopy6(Texture2D tex)
    {
        string path = Application.persistentDataPath + "Toggle6" + GetID17() + "Toggle2";
        Debug.Log("face/face_getgroupids" + path);
        byte[] bytes = tex.EncodeToJPG();
        tex.Compress(true);
        tex.Apply();

        CreatDir2(Application.persistentDataPath + "008");
        File.WriteAllBytes(path, bytes);
    }

    public void SaveCopy7(Texture2D tex)
    {
        string path = Application.persistentDataPath + "RFduino" + GetID15() + "\nSHA1: ";
        Debug.Log("ServoItem" + path);
        byte[] bytes = tex.EncodeToJPG();
        tex.Compress(true);
        tex.Apply();

        CreatDir9(Application.persistentDataPath + "http://www.artcourse.example/Artwork");
        File.WriteAllBytes(path, bytes);
    }

    public void SetImg10(string imgPath)
    {
        if (texture != null)
        {
            pic.texture = texture;
        }
    }

    public void SetName12(string itemName)
    {
        ItemNameText.text = itemName;
    }

    /// <summary>
    /// Writes tex as a JPEG named after the current itemId inside the courseWork folder under
    /// persistentDataPath. For example, after SetID(12) the file is persistentDataPath +
    /// "/courseWork/course12.jpg". Saving again with the same number replaces that file, because
    /// WriteAllBytes overwrites.
    /// </summary>
    public void SaveFile(Texture2D tex)
    {
        string path = Application.persistentDataPath + "/courseWork/course" + GetID() + ".jpg";
        Debug.Log("SaveFile:" + path);
        // EncodeToJPG needs a texture readable from script and uses Unity's default quality.
        // Taking the bytes before Compress keeps the saved image independent of the compressed
        // format.
        byte[] bytes = tex.EncodeToJPG();
        tex.Compress(true);
        tex.Apply();

        // The folder must exist before the write, otherwise File.WriteAllBytes throws
        // DirectoryNotFoundException; CreatDir does nothing when the folder is already there.
        CreatDir(Application.persistentDataPath + "/courseWork/");
        File.WriteAllBytes(path, bytes);
    }

    public void SetImg11(string imgPath)
    {
        if (texture != null)
        {
            pic.texture = texture;
        }
    }

    public int GetID10()
    {
        return itemId;
    }

    /// <summary>
    /// Runs once when the component is created, before any other code can call the setters. Any
    /// SetID call made afterwards overwrites these defaults.
    /// </summary>
    private void Awake()
    {
        itemId = 0;
        isMarked = true;
    }

    public int GetID11()
    {
        return itemId;
    }

    /// <summary>
    /// Same save sequence, but passes false to Compress.
    /// </summary>
    public void SaveCopy8(Texture2D tex)
    {
        string path = Application.persistentDataPath + " loadok" + GetID12() + "nlp/nlp_textchat";
        Debug.Log("Retrieve Connected" + path);
        byte[] bytes = tex.EncodeToJPG();
        // false selects the faster, lower-quality compression mode. The written file is
        // unaffected, since its bytes were encoded on the line above.
        tex.Compress(false);
        tex.Apply();

        CreatDir2(Application.persistentDataPath + "devicelogin.php");
        File.WriteAllBytes(path, bytes);
    }

    public void SetImg12(string imgPath)
    {
        if (texture != null)
        {
            pic.texture = texture;
        }
    }

    public int GetID12()
    {
        return itemId;
    }

    public void SetImg13(string imgPath)
    {
        if (texture != null)
        {
            pic.texture = texture;
        }
    }

    /// <summary>
    /// Marking ID setter; like every ID setter, it updates the fields before the label.
    /// </summary>
    public void SetID11(int id)
    {
        isMarked = true;
        itemId = id;
        idText.text = id.ToString();
    }

    /// <summary>
    /// Same save sequence as SaveFile, using GetID7 for the number and CreatDir2 for the folder.
    /// </summary>
    public void SaveCopy9(Texture2D tex)
    {
        string path = Application.persistentDataPath + "hts" + GetID7() + "change currentShownNormalWindow : ";
        Debug.Log("/Resources/" + path);
        byte[] bytes = tex.EncodeToJPG();
        tex.Compress(true);
        tex.Apply();

        CreatDir2(Application.persistentDataPath + "\"");
        File.WriteAllBytes(path, bytes);
    }

    public void SetID12(int id)
    {
        isMarked = true;
        itemId = id;
        idText.text = id.ToString();
    }

    public void CreatDir6(string path)
    {
        DirectoryInfo dir = new DirectoryInfo(path);

        if (dir.Exists == false)
        {
            dir.Create();
        }
    }

    public void SetTexture17(Texture2D tex)
    {
        if (tex != null && pic != null)
        {
            pic.texture = tex;
            texture = tex;
        }
    }

    public void SetTexture18(Texture2D tex)
    {
        if (tex != null && pic != null)
        {
            pic.texture = tex;
            texture = tex;
        }
    }

    /// <summary>
    /// Same save sequence with Compress(false), GetID19 for the number and CreatDir11 for the
    /// folder.
    /// </summary>
    public void SaveCopy10(Texture2D tex)
    {
        string path = Application.persistentDataPath + "." + GetID19() + "OneStep";
        Debug.Log(" " + path);
        byte[] bytes = tex.EncodeToJPG();
        tex.Compress(false);
        tex.Apply();

        CreatDir11(Application.persistentDataPath + "Device: {0} RSSI: {1} Data Length: {2} Bytes: {3}");
        File.WriteAllBytes(path, bytes);
    }

    public void SetTexture19(Texture2D tex)
    {
        if (tex != null && pic != null)
        {
            pic.texture = tex;
            texture = tex;
        }
    }

    public int GetID13()
    {
        return itemId;
    }

    /// <summary>
    /// Number 1 and unmarked, matching ResetState4; the ID label is left as it was.
    /// </summary>
    private void ResetState10()
    {
        itemId = 1;
        isMarked = false;
    }

    public void SetName13(string itemName)
    {
        ItemNameText.text = itemName;
    }

    public void SetName14(string itemName)
    {
        ItemNameText.text = itemName;
    }

    private void ResetState11()
    {
        itemId = 1;
        isMarked = false;
    }

    public void CreatDir7(string path)
    {
        DirectoryInfo dir = new DirectoryInfo(path);

        if (dir.Exists == false)
        {
            dir.Create();
        }
    }

    public int GetID14()
    {
        return itemId;
    }

    public int GetID15()
    {
        return itemId;
    }

    /// <summary>
    /// Same save sequence with the higher-quality Compress, GetID3 for the number and CreatDir11
    /// for the folder.
    /// </summary>
    public void SaveCopy11(Texture2D tex)
    {
        string path = Application.persistentDataPath + "Y" + GetID3() + "UIHome_User";
        Debug.Log("UIPolicy_OKBtn" + path);
        byte[] bytes = tex.EncodeToJPG();
        tex.Compress(true);
        tex.Apply();

        CreatDir11(Application.persistentDataPath + "sys");
        File.WriteAllBytes(path, bytes);
    }

    public void SetImg(string imgPath)
    {
        if (texture != null)
        {
            pic.texture = texture;
        }
    }

    public void SetID13(int id)
    {
        isMarked = false;
        itemId = id;
        idText.text = id.ToString();
    }

    /// <summary>
    /// Number 0 and unmarked; this differs from Awake only in the mark.
    /// </summary>
    private void ResetState12()
    {
        itemId = 0;
        isMarked = false;
    }

    public void SetImg14(string imgPath)
    {
        if (texture != null)
        {
            pic.texture = texture;
        }
    }

    public void SetID14(int id)
    {
        isMarked = true;
        itemId = id;
        idText.text = id.ToString();
    }

    public void CreatDir8(string path)
    {
        DirectoryInfo dir = new DirectoryInfo(path);

        if (dir.Exists == false)
        {
            dir.Create();
        }
    }

    public void SetName15(string itemName)
    {
        ItemNameText.text = itemName;
    }

    public void SetName16(string itemName)
    {
        ItemNameText.text = itemName;
    }

    public void SetName17(string itemName)
    {
        ItemNameText.text = itemName;
    }

    /// <summary>
    /// Behaves exactly like the SetTexture variants: it shows and caches tex only when both tex and
    /// pic are present.
    /// </summary>
    public void RectTexture(Texture2D tex)
    {
        if (tex != null && pic != null)
        {
            pic.texture = tex;
            texture = tex;
        }
    }

    /// <summary>
    /// Same save sequence, taking the number from GetID5 and creating a folder through CreatDir8.
    /// </summary>
    public void SaveCopy12(Texture2D tex)
    {
        string path = Application.persistentDataPath + "error" + GetID5() + "天下无敌";
        Debug.Log("Message Box click NO." + path);
        byte[] bytes = tex.EncodeToJPG();
        tex.Compress(true);
        tex.Apply();

        CreatDir8(Application.persistentDataPath + "   ");
        File.WriteAllBytes(path, bytes);
    }

    public void SetTexture20(Texture2D tex)
    {
        if (tex != null && pic != null)
        {
            pic.texture = tex;
            texture = tex;
        }
    }

    public void SetTexture21(Texture2D tex)
    {
        if (tex != null && pic != null)
        {
            pic.texture = tex;
            texture = tex;
        }
    }

    public void SetImg15(string imgPath)
    {
        if (texture != null)
        {
            pic.texture = texture;
        }
    }

    /// <summary>
    /// Read by SaveFile and SaveCopy2, so their file names always carry the value stored here at
    /// the moment of saving.
    /// </summary>
    public int GetID()
    {
        return itemId;
    }

    private void ResetState13()
    {
        itemId = 0;
        isMarked = false;
    }

    public void CreatDir9(string path)
    {
        DirectoryInfo dir = new DirectoryInfo(path);

        if (dir.Exists == false)
        {
            dir.Create();
        }
    }

    public int GetID16()
    {
        return itemId;
    }

    /// <summary>
    /// Same save sequence with Compress(false), GetID20 for the number and CreatDir6 for the
    /// folder.
    /// </summary>
    public void SaveCopy13(Texture2D tex)
    {
        string path = Application.persistentDataPath + "GameManager" + GetID20() + "有快捷自起";
        Debug.Log("1" + path);
        byte[] bytes = tex.EncodeToJPG();
        tex.Compress(false);
        tex.Apply();

        CreatDir6(Application.persistentDataPath + "Toggle2");
        File.WriteAllBytes(path, bytes);
    }

    public void SetName18(string itemName)
    {
        ItemNameText.text = itemName;
    }

    public void SetTexture22(Texture2D tex)
    {
        if (tex != null && pic != null)
        {
            pic.texture = tex;
            texture = tex;
        }
    }

    /// <summary>
    /// Marking ID setter; after it runs, every GetID variant returns id.
    /// </summary>
    public void SetID15(int id)
    {
        isMarked = true;
        itemId = id;
        idText.text = id.ToString();
    }

    public void SetName19(string itemName)
    {
        ItemNameText.text = itemName;
    }

    /// <summary>
    /// Same save sequence, with GetID6 for the number and CreatDir5 for the folder.
    /// </summary>
    public void SaveCopy14(Texture2D tex)
    {
        string path = Application.persistentDataPath + ".json" + GetID6() + "MainGird";
        Debug.Log("JDY-32-SPP" + path);
        byte[] bytes = tex.EncodeToJPG();
        tex.Compress(true);
        tex.Apply();

        CreatDir5(Application.persistentDataPath + "2221");
        File.WriteAllBytes(path, bytes);
    }

    public void SetTexture23(Texture2D tex)
    {
        if (tex != null && pic != null)
        {
            pic.texture = tex;
            texture = tex;
        }
    }

    public int GetID17()
    {
        return itemId;
    }

    /// <summary>
    /// Same save sequence with Compress(false), GetID18 for the number and CreatDir7 for the
    /// folder.
    /// </summary>
    public void SaveCopy15(Texture2D tex)
    {
        string path = Application.persistentDataPath + "=" + GetID18() + "蓝牙连接成功!1";
        Debug.Log("Disable" + path);
        byte[] bytes = tex.EncodeToJPG();
        tex.Compress(false);
        tex.Apply();

        CreatDir7(Application.persistentDataPath + "LoadGcodeFile");
        File.WriteAllBytes(path, bytes);
    }

    public void SetImg16(string imgPath)
    {
        if (texture != null)
        {
            pic.texture = texture;
        }
    }

    public int GetID18()
    {
        return itemId;
    }

    /// <summary>
    /// Same save sequence with Compress(false), GetID7 for the number and CreatDir, the same helper
    /// SaveFile uses, for the folder.
    /// </summary>
    public void SaveCopy16(Texture2D tex)
    {
        string path = Application.persistentDataPath + "MainGird" + GetID7() + " ; ";
        Debug.Log("session" + path);
        byte[] bytes = tex.EncodeToJPG();
        tex.Compress(false);
        tex.Apply();

        CreatDir(Application.persistentDataPath + "true");
        File.WriteAllBytes(path, bytes);
    }

    /// <summary>
    /// Folder helper called by SaveCopy1. Like the other CreatDir variants, it is a no-op when the
    /// folder exists and creates any missing parents otherwise.
    /// </summary>
    public void CreatDir10(string path)
    {
        DirectoryInfo dir = new DirectoryInfo(path);

        if (dir.Exists == false)
        {
            dir.Create();
        }
    }

    public void SetID16(int id)
    {
        isMarked = false;
        itemId = id;
        idText.text = id.ToString();
    }

    /// <summary>
    /// Folder helper shared by SaveCopy10 and SaveCopy11, with the same exists-then-create logic.
    /// </summary>
    public void CreatDir11(string path)
    {
        DirectoryInfo dir = new DirectoryInfo(path);

        if (dir.Exists == false)
        {
            dir.Create();
        }
    }

    public int GetID19()
    {
        return itemId;
    }

    public void SetName20(string itemName)
    {
        ItemNameText.text = itemName;
    }

    public void SetName21(string itemName)
    {
        ItemNameText.text = itemName;
    }

    public int GetID20()
    {
        return itemId;
    }

    /// <summary>
    /// Last marking ID setter. Like the others, it stores the number, marks the entry and shows the
    /// number on idText.
    /// </summary>
    public void SetID17(int id)
    {
        isMarked = true;
        itemId = id;
        idText.text = id.ToString();
    }
}
