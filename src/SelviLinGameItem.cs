/*
 * Fills one catalogue row from a SelviLinGameData, with its icon taken from UIManager, and opens
 * that game's store page through Main when its button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class SelviLinGameItem : MonoBehaviour
{
    public Button btn;
    public Image icon;
    public Text name;
    public Text introduce;
    public Text btnText;
    private EGameType gameType;
    private SelviLinGameData data;

    void Start()
    {
        this.BtnEvent();
    }

    void Update()
    {

    }

    public void Init(SelviLinGameData _data)
    {
        this.data = _data;
        this.name.text = this.data.name;
        this.introduce.text = this.data.introduce;
        this.icon.sprite = Singleton<UIManager>.Instance.GetGameIcon(this.data.iconName);
        if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            // The row for the running game is labelled for rating, and every other row offers free
            // play, in Chinese or English by system language.
            if (data.gameType == Singleton<Main>.Instance.gameType)
                this.btnText.text = "评价";
            else
                this.btnText.text = "免费玩";
        }
        else
        {
            if (data.gameType == Singleton<Main>.Instance.gameType)
                this.btnText.text = "Rate Us";
            else
                this.btnText.text = "Free Play";
        }
    }

    void BtnEvent()
    {
        this.btn.onClick.AddListener(() =>
        {
            // Uses the data stored by Init; a click before Init passes null, which Main logs as an
            // error and ignores.
            Singleton<Main>.Instance.OpenGameOnMarket(this.data);
        });
    }

}
