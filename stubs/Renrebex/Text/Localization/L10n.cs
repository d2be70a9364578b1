// Stands in for the maker framework's Renrebex.Text.Localization.L10n: the current language code.
namespace Renrebex.Text.Localization
{
	public static class L10n
	{
		public static string Language { get; } = "en";
	}
}
