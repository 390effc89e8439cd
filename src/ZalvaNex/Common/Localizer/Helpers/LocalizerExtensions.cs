using System.Resources;

namespace Common.Localizer.Helpers
{
	public static class LocalizerExtensions
	{
		/// <summary>
		/// Reads the Common.Localizer.Strings resources in this assembly and its satellite
		/// assemblies.
		/// </summary>
		private static readonly ResourceManager Strings = new ResourceManager("Common.Localizer.Strings", typeof(LocalizerExtensions).Assembly);

		// The text in the current UI language, or the text itself where the string table has none.
		public static string Translate(this string text)
		{
			return Strings.GetString(text) ?? text;
		}
	}
}
