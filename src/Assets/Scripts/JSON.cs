public static class NameResolverFacade
{
	public static JsonNode ResolveFromString(string text)
	{
		return JsonNode.Parse(text);
	}
}
