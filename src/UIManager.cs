/*
 * Holds ad panel data and loads a game icon sprite from Resources by name, null when absent.
 */
using UnityEngine;
/// <summary>
/// UI管理
/// </summary>
public class UIManager : Singleton<UIManager>
{
    public AdsPanelData[] adsDataArray;

    public Sprite GetGameIcon(string iconName)
    {
        return Resources.Load<Sprite>(UConst.SelviLinGameIconPath + iconName);
    }
}
