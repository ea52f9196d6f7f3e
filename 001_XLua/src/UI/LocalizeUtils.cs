namespace UI
{
    /// <summary>
    /// Names of game items in the player's language.
    /// </summary>
    public static class LocalizeUtils
    {
        public static string GetIAPName(string iapId)
        {
            return LanguageManager.inst.GetValue("IAP_" + iapId);
        }
    }
}
