/*
 * Shows a recommendation panel that cycles through entries taken from UIManager. BtnEvent caches
 * the data array and wires the left, right and play buttons. ShowAds opens the panel on a random
 * entry, and the arrows step through the array with wraparound. curIndex is the shared cursor; it
 * moves only when UpdateBackground finds a non-null entry, and the play button acts on the entry
 * it points at and then closes the panel.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
/// <summary>
/// 游戏推荐面板
/// </summary>
public class AdsPanel : BasePanelUI
{
    public Button leftButton;
    public Button rightButton;
    public Button freePlayButton;
    public Text freeButtonText;
    public BackgroundFitter background;
    public AdsPanelData[] data;
    private int curIndex;

    public override void BtnEvent()
    {
        // Cached before the base wiring, so ShowAds and the arrows use the array as it was at this
        // call.
        this.data = Singleton<UIManager>.Instance.adsDataArray;
        base.BtnEvent();
        this.leftButton.onClick.AddListener(() =>
        {
            this.MovePrevious();
        });
        this.rightButton.onClick.AddListener(() =>
        {
            this.MoveNext();
        });
        this.freePlayButton.onClick.AddListener(() =>
         {
             this.FreePlayBtnClick();
         });
    }

    public void ShowAds(){
        if (this.data == null || this.data.Length < 1)
            return;
        this.Show();
        // Random.Range with int arguments excludes the upper bound, so the index is in
        // 0..Length-1.
        this.UpdateBackground(UnityEngine.Random.Range(0, this.data.Length));
    }

    private void UpdateBackground(int index)
    {
        if (index < this.data.Length)
        {
            if (this.data[index] != null)
            {
                Sprite sprite = Resources.Load<Sprite>(this.data[index].imagePath);
                this.background.SetImageSize(sprite);
                // A null entry leaves curIndex, the image and the button text unchanged.
                this.curIndex = index;
                this.UpdateFreeButton(index);
            }
        }
    }

    private void UpdateFreeButton(int index){
        if (index < this.data.Length)
        {
            if (this.data[index] != null)
            {
                if (this.data[index].tipType == ETipType.QUN)
                {
                    this.freeButtonText.text = "加群";
                }
                else
                {
                    this.freeButtonText.text = "免费玩";
                }
            }
        }
    }

    private void MoveNext()
    {
        if ((this.curIndex + 1) < this.data.Length)
        {
            this.UpdateBackground(this.curIndex + 1);
        }
        else
        {
            // Wraps to the start: with 3 entries, curIndex 2 goes to 0.
            this.UpdateBackground(0);
        }
    }

    private void MovePrevious()
    {
        if ((this.curIndex - 1) < 0)
        {
            // Wraps to the end: with 3 entries, curIndex 0 goes to 2.
            this.UpdateBackground(this.data.Length - 1);
        }
        else
        {
            this.UpdateBackground(this.curIndex - 1);
        }
    }

    private void FreePlayBtnClick(){
        AdsPanelData data = this.data[this.curIndex];
        if (data.tipType == ETipType.APP_STORE)
        {
            Util.OpenOnMarket(data.appID);
        }
        else if (data.tipType == ETipType.URL)
        {
            Application.OpenURL(data.url);
        }
        else if (data.tipType == ETipType.QUN)
        {
            // QUN entries open their url the same way as URL entries; only the button label
            // differs.
            Application.OpenURL(data.url);
        }
        // The panel closes after any click, even when tipType matches none of the three cases.
        this.OnClose();
    }
}
///游戏推荐列表数据结构
[System.Serializable]
public class AdsPanelData
{
    public ETipType tipType;
    public EGameType gameType;
    public string appID;
    public string url;
    public string imagePath;

    public AdsPanelData(ETipType _tipType, EGameType _gameType, string _appID, string _url, string _imagePath){
        this.tipType = _tipType;
        this.gameType = _gameType;
        this.appID = _appID;
        this.url = _url;
        // The prefix makes imagePath a Resources-relative path, ready for Resources.Load in
        // UpdateBackground.
        this.imagePath = "UI/Art/AdsImage/" + _imagePath;
    }
}
