namespace SELSAVIO.I18N
{
    /// <summary>
    /// The languages the game ships texts for; each name is the language code.
    /// </summary>
    public enum LanguageConstants
    {
        en,
        ar,
    }
}
