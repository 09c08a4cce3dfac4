/// <summary>
/// Tip kinds: APP_STORE, URL or QUN; APP_STORE is the default.
/// </summary>
public enum ETipType { APP_STORE, URL, QUN }
