/// <summary>
/// One serializable localization entry that pairs a lookup key with its text.
/// </summary>
[System.Serializable]
public class LocalizationItem {
    public string key;
    public string value;
}
