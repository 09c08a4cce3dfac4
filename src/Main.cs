/*
 * Keeps the persistent boot object. In Awake it caps the frame rate, counts launches in
 * PlayerPrefs, asks the Android side for the distribution channel and keeps the object across
 * scene loads. In Start it keeps the screen awake and fills the game catalogue. The catalogue is a
 * list of SelviLinGameData looked up by EGameType; gameType marks the running game, and
 * channelType picks which store URL OpenGameOnMarket opens. Lookups rely on Start having filled
 * the list, and channel-dependent calls rely on Awake having run GetChannel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
///boot根脚本
public class Main : Singleton<Main>
{
	//展示的版本号
	public string showVersion;
	//包名
	public string identifier;
	//版本号
	public int curVersion;
	//当前游戏类型
	public EGameType gameType = EGameType.None;
	public EChannelType channelType = EChannelType.None;
	public SelviLinGameData curGameData;
	/// <summary>
	/// Filled in Start, so it is still empty while Awake runs.
	/// </summary>
	public List<SelviLinGameData> selvilinGameDataList = new List<SelviLinGameData>();
	private const int m_targetFrameRate = 30;
	//进入游戏次数
	private int enterGameNumber;
	/// <summary>
	/// Once Awake has run, the value includes the current launch.
	/// </summary>
	public int EnterGameNumber
	{
		get
		{
			return this.enterGameNumber;
		}
	}
	private void Awake()
	{
		Application.targetFrameRate = m_targetFrameRate;
		this.SetEnterGameNumber();
		this.GetChannel();
		// Keeps this object and its data alive across scene changes.
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}
	private void Start()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		this.InitHKGameData();
		Debug.Log("当前游戏：" + this.gameType.ToString() + " 当前渠道：" + this.channelType.ToString());
	}
	private void OnApplicationQuit()
	{
		// Restores the device's own sleep setting, which Start overrode.
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}
	public void SetCurGameType(EGameType _gameType)
	{
		this.gameType = _gameType;
	}
	private void SetEnterGameNumber()
	{
		// A first launch reads the default 0 and stores 1; the tenth launch stores 10.
		this.enterGameNumber = PlayerPrefs.GetInt("EnterGameNumber_u", 0);
		this.enterGameNumber++;
		PlayerPrefs.SetInt("EnterGameNumber_u", this.enterGameNumber);
	}
	private void InitHKGameData()
	{
		// Clearing first means a repeated call rebuilds the list instead of appending a second
		// copy.
		this.selvilinGameDataList.Clear();
		//1.孤山远征
		SelviLinGameData data1 = new SelviLinGameData();
		data1.gameType = EGameType.WarOfHill;
		// Any of the three Chinese language values selects the Chinese name and text; every other
		// language gets English, and the same test repeats for each entry.
		if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
		{
			data1.name = "孤山远征";
			data1.introduce = "低多边形对战游戏,孤山远征,征讨恶龙！";
		}
		else
		{
			data1.name = "War of Hill";
			data1.introduce = "War of Hill:LowPolygon art!";
		}
		data1.appleId = "1290885272";
		data1.androidUrl = "https://play.google.com/store/apps/details?id=com.selvilin.safari";
		data1.android_TAP_URL = "https://www.taptap.com/app/63799";
		data1.android_COOL_URL = "https://www.coolapk.com/game/com.selvilin.safari";
		data1.android_3839_URL = "https://www.3839.com/a/99476.htm";
		data1.iconName = "孤山远征";
		data1.imagePath = String.Empty;
		this.selvilinGameDataList.Add(data1);
		//2.小贱出宫
		SelviLinGameData data2 = new SelviLinGameData();
		data2.gameType = EGameType.ToiletSuccess;
		if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
		{
			data2.name = "小贱出宫";
			data2.introduce = "魔性小贱要出宫";
		}
		else
		{
			data2.name = "Toilet Success";
			data2.introduce = "Toilet Success - Spoof Game";
		}
		data2.appleId = "1363753624";
		data2.androidUrl = "https://play.google.com/store/apps/details?id=com.selvilin.toilet.success";
		data2.android_TAP_URL = "https://www.taptap.com/app/120318";
		data2.android_COOL_URL = "https://www.coolapk.com/game/com.selvilin.toilet.success";
		data2.android_3839_URL = "https://www.3839.com/a/98761.htm";
		data2.iconName = "小贱出宫";
		data2.imagePath = String.Empty;
		this.selvilinGameDataList.Add(data2);
		//3.魔塔冒险者
		SelviLinGameData data3 = new SelviLinGameData();
		data3.gameType = EGameType.TextAdventure;
		if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
		{
			data3.name = "魔塔冒险者";
			data3.introduce = "耐玩的文字冒险生存游戏";
		}
		else
		{
			data3.name = "Tower Adventure";
			data3.introduce = "Tower Adventure";
		}
		data3.appleId = "1447843419";
		data3.androidUrl = "https://play.google.com/store/apps/details?id=com.selvilin.textadventure";
		data3.android_TAP_URL = "https://www.taptap.com/app/154152";
		data3.android_COOL_URL = "https://www.coolapk.com/game/com.selvilin.textadventure";
		data3.android_3839_URL = "https://www.3839.com/a/107864.htm";
		data3.android_KKP_URL = "https://www.kukupao.com.cn/game/393497";
		data3.iconName = "魔塔冒险者";
		data3.imagePath = String.Empty;
		this.selvilinGameDataList.Add(data3);
		//4.1分钟大脑挑战
		SelviLinGameData data4 = new SelviLinGameData();
		data4.gameType = EGameType.Brain;
		if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
		{
			data4.name = "1分钟大脑挑战";
			data4.introduce = "1分钟大脑挑战";
		}
		else
		{
			data4.name = "Brain Builder";
			data4.introduce = "Brain Builder";
		}
		data4.appleId = "1463055531";
		data4.androidUrl = "https://play.google.com/store/apps/details?id=com.selvilin.brain";
		data4.android_TAP_URL = "https://www.taptap.com/app/165906";
		data4.android_COOL_URL = "https://www.coolapk.com/game/com.selvilin.brain";
		data4.android_3839_URL = "https://www.3839.com/a/112879.htm";
		data4.android_KKP_URL = string.Empty;
		data4.iconName = "一分钟大脑挑战";
		data4.imagePath = String.Empty;
		this.selvilinGameDataList.Add(data4);
		//5.小贱出宫2
		SelviLinGameData data5 = new SelviLinGameData();
		data5.gameType = EGameType.ToiletSuccess2;
		if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
		{
			data5.name = "小贱出宫2";
			data5.introduce = "魔性小贱要出宫";
		}
		else
		{
			data5.name = "Toilet Success 2";
			data5.introduce = "Toilet Success 2 - Spoof Game";
		}
		data5.appleId = "1468863682";
		data5.androidUrl = "https://play.google.com/store/apps/details?id=com.selvilin.toilet.success2";
		data5.android_TAP_URL = "https://www.taptap.com/app/169918";
		data5.android_COOL_URL = "https://www.coolapk.com/game/com.selvilin.toilet.success2";
		data5.android_3839_URL = "https://www.3839.com/a/114378.htm";
		data5.iconName = "小贱出宫2";
		data5.imagePath = String.Empty;
		this.selvilinGameDataList.Add(data5);
	}
	/// <summary>
	/// 随机获取一个推荐游戏
	/// </summary>
	public SelviLinGameData GetRandomSelviLinGameData(){
		// Random.Range with ints excludes the upper bound, so every index can be picked; on an
		// empty list the index is 0 and the indexer throws.
		SelviLinGameData data = this.selvilinGameDataList[UnityEngine.Random.Range(0, this.selvilinGameDataList.Count)];
		// When the pick is the running game, the result is looked up again by gameType, which also
		// updates curGameData as a side effect.
		if (data.gameType == this.gameType)
			data = this.GetCurSelviLinGameData ();
		return data;
	}

	public SelviLinGameData GetSelviLinGameData(EGameType _gameType)
	{
		SelviLinGameData data = null;
		int count = this.selvilinGameDataList.Count;
		// A linear scan returns the first entry whose gameType matches, or null if none does.
		for (int i = 0; i < count; i++)
		{
			if (this.selvilinGameDataList[i].gameType == _gameType)
			{
				data = this.selvilinGameDataList[i];
				break;
			}
		}
		return data;
	}

	public SelviLinGameData GetCurSelviLinGameData()
	{
		// Stores the lookup in curGameData, which is null when gameType has no entry in the list.
		this.curGameData = this.GetSelviLinGameData(this.gameType);
		return this.curGameData;
	}

	public void OpenCurGameOnMarket()
	{
		this.OpenGameOnMarket(this.GetCurSelviLinGameData());
	}

	public void OpenGameOnMarket(SelviLinGameData data)
	{
		// A null here, for example from a game type missing from the list, is logged and nothing
		// opens.
		if (data == null)
		{
			Debug.LogError("data is null");
			return;
		}
		// channelType holds one value, so at most one URL opens; with None nothing is opened.
		if (this.channelType == EChannelType.GooglePlay)
			Application.OpenURL(data.androidUrl);
		if (this.channelType == EChannelType.TapTap)
			Application.OpenURL(data.android_TAP_URL);
		if (this.channelType == EChannelType.CoolApk)
			Application.OpenURL(data.android_COOL_URL);
		if (this.channelType == EChannelType.HYKB)
			Application.OpenURL(data.android_3839_URL);
		if (this.channelType == EChannelType.KKP)
			Application.OpenURL(data.android_KKP_URL);
	}

	string GetChannel()
	{
		// The Java class name is built from identifier, e.g. identifier "a.b" gives "a.b.App",
		// whose static GetChannel method returns the channel string.
		AndroidJavaClass jc = new AndroidJavaClass(string.Format("{0}.App", identifier));
		string channel = jc.CallStatic<string>("GetChannel");
		Debug.Log("cur channel " + channel);
		// The raw channel string is appended to the displayed version, e.g. "1.0" with "TapTap"
		// becomes "1.0_TapTap".
		showVersion = showVersion + "_" + channel;
		switch (channel)
		{
			case "TapTap":
				this.channelType = EChannelType.TapTap;
				break;
			case "HYKB":
				this.channelType = EChannelType.HYKB;
				break;
			case "CoolApk":
				this.channelType = EChannelType.CoolApk;
				break;
			// Unrecognised channel strings fall back to None, for which OpenGameOnMarket opens
			// nothing.
			default:
				this.channelType = EChannelType.None;
				break;
		}
		// Awake ignores the return value; the effects that matter are channelType and showVersion.
		return channel;
	}
}
