/// <summary>
/// Store channels; None, the zero value, is what an unset field holds.
/// </summary>
public enum EChannelType { None, GooglePlay, TapTap, CoolApk, HYKB, KKP }
