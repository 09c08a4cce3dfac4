///推荐游戏数据
[System.Serializable]
public class SelviLinGameData
{
    /// <summary>
    /// gameType holds None until it is set.
    /// </summary>
    public EGameType gameType;
    public string name;
    public string introduce;
    public string appleId;
    public string androidUrl;
    public string android_TAP_URL;
    public string android_COOL_URL;
    public string android_3839_URL;
    public string android_KKP_URL;
    /// <summary>
    /// UIManager.GetGameIcon appends this to UConst.SelviLinGameIconPath to load the icon sprite
    /// from Resources.
    /// </summary>
    public string iconName;
    public string imagePath;
}
