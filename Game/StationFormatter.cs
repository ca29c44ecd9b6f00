public static class StationFormatter
{
	public static string FormatNumber(double number, string format)
	{
		string text = number.ToString(format);
		return text.Length > 0 ? text : "0";
	}
}
