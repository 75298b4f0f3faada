/// <summary>
/// Http请求编号, ApiEndpoints.Endpoints 的键
/// </summary>
public enum Code
{
    /// <summary>
    /// Numbering starts at 1, so Code1 to Code26 hold 1 to 26, and default(Code), which is 0, names
    /// no member.
    /// </summary>
    Code1 = 1, Code2, Code3, Code4, Code5, Code6, Code7, Code8, Code9, Code10,
    Code11, Code12, Code13, Code14, Code15, Code16, Code17, Code18, Code19, Code20,
    Code21, Code22, Code23, Code24, Code25, Code26,
}

public delegate void PayloadHandler(JsonNode node);
public delegate void StringHandler(string text);
public delegate void TextureCallback(UnityEngine.Texture2D texture);
public delegate void ByteBufferHandler(byte[] data);
