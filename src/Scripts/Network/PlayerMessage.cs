/// <summary>
/// 玩家登录服务器，上传的设备参数
/// </summary>
public class DeviceInfo
{
    /// <summary>
    /// Both device fields are strings that stay null until a caller fills them.
    /// </summary>
    public string macid;
    public string version;

    public DeviceInfo()
    {
    }
}

public class NluRequest
{
    public string Text;

    public NluRequest()
    {
    }
}

/// <summary>
/// Same shape as NluRequest, yet a distinct type.
/// </summary>
public class NluTextRequest
{
    public string Text;

    public NluTextRequest()
    {
    }
}

public class WordPosRequest
{
    public string FirstWord;

    public WordPosRequest()
    {
    }
}

public class WordComRequest
{
    public string FirstWord;
    public string SecondWord;
    /// <summary>
    /// Similarity is a string like the two words, not a number.
    /// </summary>
    public string Similarity;

    public WordComRequest()
    {
    }
}

public class AsrRequest
{
    public string Format;
    public string Language;
    public string Text;
    public string Voice;

    public AsrRequest()
    {
    }
}

public class TtsRequest
{
    public string Text;
    public string Format;
    /// <summary>
    /// Speed is an int that stays 0 when unset, and no range is enforced here.
    /// </summary>
    public int Speed;

    public TtsRequest()
    {
    }
}
