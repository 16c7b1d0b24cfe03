namespace CloverPitAllInOne.UI
{
    /// <summary>The two languages of the menu's text table.</summary>
    public enum ModLanguage
    {
        English,
        Japanese
    }
}
