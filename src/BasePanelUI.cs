/*
 * Start wires closeButton to OnClose, which hides the panel, and Show activates it again; a null
 * closeButton makes Start throw.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 面板基类
/// </summary>
public class BasePanelUI : MonoBehaviour
{
    public Button closeButton;

    void Start()
    {
        this.BtnEvent();
    }

    public virtual void BtnEvent()
    {
        this.closeButton.onClick.AddListener(() =>
        {
            this.OnClose();
        });
    }

    public virtual void Show()
    {
        base.gameObject.SetActive(true);
    }

    public virtual void OnClose()
    {
        base.gameObject.SetActive(false);
    }
}
