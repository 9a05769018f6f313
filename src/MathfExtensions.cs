public static class MathfExtensions
{
	// Reads back bool.ToString text; null or anything else is false.
	public static bool parseBool(string text)
	{
		return text == bool.TrueString;
	}
}
