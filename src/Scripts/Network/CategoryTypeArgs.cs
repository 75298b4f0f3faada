//所有的请求参数类
public class BaseRequest
{
    /// <summary>
    /// Empty constructor; the class declares no fields, so its instances carry no data.
    /// </summary>
    public BaseRequest()
    {
    }
}

public class TokenRequest
{
    /// <summary>
    /// Left null until a caller assigns it, because the constructor sets nothing.
    /// </summary>
    public string Token;

    public TokenRequest()
    {
    }
}

/// <summary>
/// Has the same single Token field as TokenRequest, but the two are separate types and neither
/// converts to the other.
/// </summary>
public class TokenHolder
{
    public string Token;

    public TokenHolder()
    {
    }
}

public class UserIdRequest
{
    public string UserId;

    public UserIdRequest()
    {
    }
}

/// <summary>
/// All three device fields are plain strings with no validation, and each is null until it is set.
/// </summary>
public class DeviceRegisterRequest
{
    public string DeviceId;
    public string DeviceName;
    public string DeviceType;

    public DeviceRegisterRequest()
    {
    }
}

/// <summary>
/// Username and Password are held as plain public strings, and nothing here hashes or masks them.
/// </summary>
public class PlayerCredentials
{
    public string Username;
    public string Password;

    public PlayerCredentials()
    {
    }
}

public class DeviceIdRequest
{
    public string DeviceId;

    public DeviceIdRequest()
    {
    }
}

public class ImageBytesRequest
{
    /// <summary>
    /// Holds the image as raw bytes, whereas FaceAddRequest.ImageData holds the image as a string.
    /// </summary>
    public byte[] ImageData;

    public ImageBytesRequest()
    {
    }
}

public class GroupIdRequest
{
    public string GroupId;

    public GroupIdRequest()
    {
    }
}

public class PersonInfoRequest
{
    public string GroupId;
    public string PersonName;
    public string UserData;

    public PersonInfoRequest()
    {
    }
}

public class PersonIdRequest
{
    public string PersonId;

    public PersonIdRequest()
    {
    }
}

public class AudioBytesRequest
{
    /// <summary>
    /// Raw audio bytes, null until assigned; nothing here bounds the array length.
    /// </summary>
    public byte[] AudioData;

    public AudioBytesRequest()
    {
    }
}

public class FaceAddRequest
{
    public string GroupId;
    public string PersonId;
    public string ImageData;

    public FaceAddRequest()
    {
    }
}

public class FaceRecognitionRequest
{
    public string Mode;
    public string GroupId;
    public string FaceToken;
    public string ImageType;
    public string ImageBase64;
    /// <summary>
    /// Kept as a string rather than an int, so this class does no numeric parsing or range check.
    /// </summary>
    public string MaxFaceNum;
    public string Options;

    public FaceRecognitionRequest()
    {
    }
}

/// <summary>
/// Five independent string fields; this class requires none of them, and each starts null.
/// </summary>
public class FaceInfoRequest
{
    public string FaceId;
    public string PlayerId;
    public string GroupId;
    public string UserInfo;
    public string DeviceId;

    public FaceInfoRequest()
    {
    }
}

public class PersonFaceRequest
{
    public string PlayerId;
    public string GroupName;
    public string DeviceId;

    public PersonFaceRequest()
    {
    }
}

public class GroupRequest
{
    public string PlayerId;

    public GroupRequest()
    {
    }
}

public class PlayerLoginRequest
{
    public string PlayerId;
    public string Password;

    public PlayerLoginRequest()
    {
    }
}

/// <summary>
/// 获取播放器
/// </summary>
public class PlayerRequest
{
    public string PlayerId;

    public PlayerRequest()
    {
    }
}

public class DeviceUserRequest
{
    public string PlayerId;
    public string UserInfo;
    public string DeviceId;

    public DeviceUserRequest()
    {
    }
}

public class LevelRequest
{
    /// <summary>
    /// Integer level, which stays 0 when it is not assigned.
    /// </summary>
    public int Level;

    public LevelRequest()
    {
    }
}

public class TextRequest
{
    public string Text;

    public TextRequest()
    {
    }
}

public class ChatRequest
{
    public string PlayerId;

    public ChatRequest()
    {
    }
}

public class KeywordRequest
{
    public string Keyword;

    public KeywordRequest()
    {
    }
}

public class WordRequest
{
    public string Word;

    public WordRequest()
    {
    }
}
