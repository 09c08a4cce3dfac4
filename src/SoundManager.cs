/*
 * Owns a persistent pool of sound-effect AudioSources plus one music source, all added to this
 * GameObject in Awake. PlayAudio hands each effect to the first idle source. The mute switches for
 * effects and music are saved to PlayerPrefs and applied again in Start. Awake must run before
 * Start and before any play call, because the sources exist only after it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class SoundManager : Singleton<SoundManager>
{
	public List<AudioSource> audioChannels;
	public AudioSource musicChannel;
	public int audioChannelCount = 10;
	private bool soundOpen = true;
	private bool musicOpen = true;
	/// <summary>
	/// 音效开关
	/// </summary>
	public static int SOUND_OPEN = 1;
	public static int SOUND_MUTE = 2;
	public bool SoundOpen
	{
		get
		{
			return this.soundOpen;
		}
	}
	public bool MusicOpen
	{
		get
		{
			return this.musicOpen;
		}
	}
	private void Start()
	{
		// A stored value other than 1 or 2 matches neither branch, leaving the fields at their
		// default true and the sources unmuted.
		if (PlayerPrefs.GetInt("SoundSelvilin", SoundManager.SOUND_OPEN) == SoundManager.SOUND_OPEN)
		{
			this.ResumeSound();
		}
		else if (PlayerPrefs.GetInt("SoundSelvilin", SoundManager.SOUND_OPEN) == SoundManager.SOUND_MUTE)
		{
			this.StopSound();
		}
		if (PlayerPrefs.GetInt("MusicKey", SoundManager.SOUND_OPEN) == SoundManager.SOUND_OPEN)
		{
			this.ResumeMusic();
		}
		else if (PlayerPrefs.GetInt("MusicKey", SoundManager.SOUND_OPEN) == SoundManager.SOUND_MUTE)
		{
			this.StopMusic();
		}
	}
	private void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(this);
		this.audioChannels = new List<AudioSource>();
		// With the default count of 10, at most ten effects can play at once.
		for (int i = 0; i < this.audioChannelCount; i++)
		{
			this.audioChannels.Add(base.gameObject.AddComponent<AudioSource>());
		}
		this.musicChannel = base.gameObject.AddComponent<AudioSource>();
	}
	/// <summary>
	/// 播放背景音乐
	/// </summary>
	/// <param name="path">路径，需要先添加到Resources路径中</param>
	/// <param name="loop">是否循环播放</param>
	/// <param name="vol">音量大小，值区间[0,1]</param>
	public void PlayMusic(string path, bool loop, float vol = 1f)
	{
		if (this.musicChannel == null)
		{
			return;
		}
		// Paths are relative to a Sound folder under Resources, so "bgm" loads "Sound/bgm".
		this.musicChannel.clip = (Resources.Load("Sound/" + path) as AudioClip);
		this.musicChannel.loop = loop;
		this.musicChannel.volume = vol;
		this.musicChannel.Play();
	}
	/// <summary>
	/// 停止背景音乐
	/// </summary>
	public void StopMusic()
	{
		// Muting keeps the music playing silently, so ResumeMusic makes it audible again without
		// restarting it.
		this.musicChannel.mute = true;
		this.musicOpen = false;
		PlayerPrefs.SetInt("MusicKey", SoundManager.SOUND_MUTE);
	}
	/// <summary>
	/// 恢复背景音乐
	/// </summary>
	public void ResumeMusic()
	{
		this.musicChannel.mute = false;
		this.musicOpen = true;
		PlayerPrefs.SetInt("MusicKey", SoundManager.SOUND_OPEN);
	}
	/// <summary>
	/// 播放音效
	/// </summary>
	/// <param name="path">路径，需要先添加到Resources路径中</param>
	/// <param name="loop">是否循环播放</param>
	/// <param name="vol">音量大小，值区间[0,1]</param>
	public void PlayAudio(string path, bool loop, float vol = 1f)
	{
		AudioSource curAudio = this.FindAudioChannel();
		if (null == curAudio)
		{
			// When every source is busy, the effect is dropped after logging.
			Debug.LogError("null == audio source");
			return;
		}
		curAudio.clip = (Resources.Load("Sound/" + path) as AudioClip);
		curAudio.loop = loop;
		curAudio.volume = vol;
		curAudio.Play();
	}
	/// <summary>
	/// 获取空闲音效播放资源
	/// </summary>
	public AudioSource FindAudioChannel()
	{
		foreach (AudioSource channel in this.audioChannels)
		{
			// Returns the first idle source in list order, so earlier sources are reused first.
			if (!channel.isPlaying)
			{
				return channel;
			}
		}
		return null;
	}
	/// <summary>
	/// 停止音效，音效资源还在
	/// </summary>
	public void StopSound()
	{
		foreach (AudioSource channel in this.audioChannels)
		{
			channel.mute = true;
		}
		this.soundOpen = false;
		PlayerPrefs.SetInt("SoundSelvilin", SoundManager.SOUND_MUTE);
	}
	/// <summary>
	/// 恢复音效
	/// </summary>
	public void ResumeSound()
	{
		foreach (AudioSource channel in this.audioChannels)
		{
			channel.mute = false;
		}
		PlayerPrefs.SetInt("SoundSelvilin", SoundManager.SOUND_OPEN);
		this.soundOpen = true;
	}
	/// <summary>
	/// 转换音调
	/// </summary>
	public void ChangePitch()
	{
		foreach (AudioSource channel in this.audioChannels)
		{
			if (channel.isPlaying)
			{
				// Only sources playing at this moment are lowered; the music source is not
				// touched, and an idle source keeps whatever pitch it last had.
				channel.pitch = 0.7f;
			}
		}
	}
	/// <summary>
	/// 恢复音调
	/// </summary>
	public void ResumePitch()
	{
		foreach (AudioSource channel in this.audioChannels)
		{
			channel.pitch = 1f;
		}
	}
	/// <summary>
	/// 清空音频资源
	/// </summary>
	public void ClearAllAudioClip()
	{
		foreach (AudioSource channel in this.audioChannels)
		{
			channel.clip = null;
		}
	}
}
