/// <summary>
/// A serializable set of localized text entries held as one array of items.
/// </summary>
[System.Serializable]
public class LocalizationData {
    public LocalizationItem[] items;
}
