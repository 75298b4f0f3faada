/// <summary>
/// Passes the text unchanged to JsonNode.Parse and returns the node it produces.
/// </summary>
public static class JSON
{
	public static JsonNode Parse(string text)
	{
		return JsonNode.Parse(text);
	}
}
