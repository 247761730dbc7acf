using SELSAVIO.I18N;

/// <summary>
/// The player's language: it names the localisation table that is loaded and the language code
/// chat messages are compared with.
/// </summary>
public class LanguageManager
{
	public static LanguageConstants currentLanguage = LanguageConstants.en;

	/// <summary>
	/// The language's own name for a language code, as the language picker shows it; an unknown
	/// code is returned as it is.
	/// </summary>
	public static string GetEscapeLang(string lang)
	{
		switch (lang)
		{
		case "en":
			return "English";
		case "ar":
			return "العربية";
		}
		return lang;
	}

	/// <summary>
	/// The suffix of the current language's localisation table, e.g. "_en".
	/// </summary>
	public static string GetI18nPrefixByLanguage()
	{
		return "_" + currentLanguage.ToString();
	}

	public static string GetCorrectLang()
	{
		return currentLanguage.ToString();
	}
}
