using UnityEngine;
/// <summary>
/// 工具类
/// </summary>
public static class Util
{
    //QQ群的key
    private const string QQGroupKey = "";

    /// <summary>
    /// 第一次进入游戏
    /// </summary>
    public static bool IsFirstEnterGame()
    {
        return Singleton<Main>.Instance.EnterGameNumber <= 1;
    }

    /// <summary>
    /// 打开应用商店页面
    /// </summary>
    public static void OpenOnMarket(string appID)
    {
        Application.OpenURL("market://details?id=" + appID);
    }

    /// <summary>
    /// 加QQ群
    /// </summary>
    public static void JoinQQ()
    {
        Application.OpenURL("https://qm.qq.com/cgi-bin/qm/qr?k=" + QQGroupKey);
    }
}
