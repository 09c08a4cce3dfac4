/// <summary>
/// Ad formats; Banner is the zero value and the default.
/// </summary>
public enum EGadType { Banner, Interstitial, RewardVideo }
