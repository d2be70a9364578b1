// Stands in for the maker framework's Renrebex.Util.O7Log: the global log level.
namespace Renrebex.Util
{
	public static class O7Log
	{
		public enum LogLevel
		{
			INFO,
			ERROR
		}

		public static LogLevel Level { get; set; } = LogLevel.INFO;
	}
}
