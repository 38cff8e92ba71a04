/*
 * Manages up to 20 sound slots on one persistent object. Each slot pairs a name and a sound type
 * with an AudioSource component added at registration. _SetData registers a sound once by name and
 * loads its clip from Resources under Audio/. After that, sounds are played, stopped, faded out or
 * destroyed by name, by type, or all at once. One fade coroutine runs at a time; its slot index
 * and pre-fade volume are kept, so a stop, play or destroy touching that slot can cancel it and
 * restore the volume.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Audio manager. Use it for handling audio source in game
/// </summary>
public class AudioManager : MonoBehaviour {
	/// <summary>
	/// One registry slot. An empty slot has a null ASource, which is what SetSoundData looks for.
	/// </summary>
	private class SoundClass
	{
		public enumSoundType	enSoundType;
		public string		SoundName;
		public AudioSource	ASource;
		/// <summary>
		/// Set from the BatchControl argument of _SetData. When true, the all-sounds stop and
		/// destroy skip this slot unless forced.
		/// </summary>
		public bool			NotBatchControl;		//一括コントロールしない
	}
	/// <summary>
	/// Fixed capacity: registering a name when all 20 slots hold a source does nothing.
	/// </summary>
	private const int MAX_SOUND = 20;
	
	/// <summary>
	/// Handle to the running fade, kept so it can be stopped by reference.
	/// </summary>
	private System.Collections.IEnumerator IE_Coroutine;
	
	private static AudioManager	myInstance;
	private SoundClass[]	C_SoundClass = new SoundClass[MAX_SOUND];
	/// <summary>
	/// MAX_SOUND means no fade is in progress, which is why the type paths compare against it
	/// before using the value as a slot index.
	/// </summary>
	private int				st_IECoroutineControlINDEX=MAX_SOUND;
	private float			st_IECoroutineVolume;		//フェード前の音量
	private string NowPlayBGM_Name=string.Empty;
	
	/// <summary>
	/// Returns null until an AudioManager has run its Awake; no scene search is done.
	/// </summary>
	public static AudioManager Instance
	{
		get
		{
			return myInstance;
		}
	}
	
	void Awake ()
	{
		//	スクリプトのない場所（SceneTop以外）開始したらインスタンス化
		AwakeAudioManager();
	}
	
	
	/// <summary>
	/// Only the instance that becomes the singleton fills the slot array; a later copy destroys its
	/// whole GameObject.
	/// </summary>
	public void AwakeAudioManager()
	{
		if(myInstance == null)
		{
			myInstance = this;
			DontDestroyOnLoad(gameObject);
			
			for(int i=0; i<MAX_SOUND ; i++)
			{
				C_SoundClass[i] = new SoundClass();
			}
		}
		else
		{
			Destroy(gameObject);
		}
	}

	void OnApplicationQuit ()
	{
		// A forced destroy also removes sources marked to skip batch control.
		_Destroy(true);
		for(int i=0; i<MAX_SOUND ; i++)
		{
			C_SoundClass[i] = null;
		}
	}

	public void _ALLSoundStop()
	{
		_Stop(true);		//Force stop all sounds.
	}
	public void _ALLSoundDestroy()
	{
		_Destroy(true);		//Force Destroy all sounds.
	}
	/// <summary>
	/// BatchControl true exempts the sound from the all-sounds stop and destroy. LoopFlg defaults
	/// to true, so a one-shot effect loops unless it is passed false.
	/// </summary>
	public void _SetData(string SoundName,enumSoundType enumSelectSoundType = enumSoundType.NoType,bool BatchControl=false,float AuVolume=1.0f,bool LoopFlg=true)
	{
		SetSoundData(SoundName, enumSelectSoundType,BatchControl,AuVolume,LoopFlg);
	}
	public void _Play(string SoundName)
	{
		PlaySound(SoundName);
	}
	public void _Stop(params string[] SoundName)
	{
		StopSound(SoundName,enumSoundType.NoType,false);
	}
	public void _Stop(enumSoundType enumSelectSoundType,bool ForcedProcessFlg = false)
	{
		StopSound(new string[0],enumSelectSoundType,ForcedProcessFlg);
	}
	public void _Stop(bool ForcedProcessFlg=false)
	{
		StopSound(new string[0],enumSoundType.NoType,ForcedProcessFlg);
	}
	public void _StopEffect(string SoundName,float StopTime)
	{
		StopSoundEffect(SoundName,StopTime);
	}
	public void _StopEffect_PlayBGM(float StopTime)
	{
		StopSoundEffect(NowPlayBGM_Name,StopTime);
	}
	public void _Destroy(params string[] SoundName)
	{
		DestroySound(SoundName,enumSoundType.NoType,false);
	}
	public void _Destroy(enumSoundType enumSelectSoundType,bool ForcedProcessFlg = false)
	{
		DestroySound(new string[0],enumSelectSoundType,ForcedProcessFlg);
	}
	public void _Destroy(bool ForcedProcessFlg=false)
	{
		DestroySound(new string[0],enumSoundType.NoType,ForcedProcessFlg);
	}
	public float _ReturnSoundLength(string SoundName)
	{
		return ReturnSoundLength(SoundName);
	}

	// Load AudioClip from specified path
	AudioClip AudioClipLoadRetrun(string SoundName)
	{
		//---------------------------
		//.any file not Find error--
		//---------------------------
		string fileName = "Audio/" + SoundName;
		AudioClip _AudioSound = Resources.Load(fileName) as AudioClip;
		return _AudioSound;
	}
	void SetSoundData(string SoundName,enumSoundType enumSelectSoundType,bool BatchControl,float AuVolume,bool LoopFlg)
	{
		//======================================
		//２つ以上(重複)での設定は行わない
		//======================================
		for(int i=0; i<MAX_SOUND ; i++)
		{
			// A name that is already registered keeps its old settings; new volume or loop values
			// are ignored.
			if(SoundName == C_SoundClass[i].SoundName) return;
		}
		
		//==============================
		//未設定Indexを検索
		//==============================
		for(int i=0; i<MAX_SOUND ; i++)
		{
			if(null == C_SoundClass[i].ASource)
			{
				C_SoundClass[i].SoundName = SoundName;
				C_SoundClass[i].NotBatchControl = BatchControl;	//一括コントロールしない
				C_SoundClass[i].enSoundType = enumSelectSoundType;
				
				//Create AudiosourceComponent to AttachedGameObject
				C_SoundClass[i].ASource = gameObject.AddComponent<AudioSource>();
				C_SoundClass[i].ASource.Stop();
				C_SoundClass[i].ASource.clip = AudioClipLoadRetrun(SoundName);
				C_SoundClass[i].ASource.volume = AuVolume;
				C_SoundClass[i].ASource.loop = LoopFlg;
				return;
			}
		}
	}
	
	void PlaySound(string SoundName)
	{
		for(int i=0; i<MAX_SOUND ; i++)
		{
			// Plays only the first slot with this name, restarting it from the beginning if it is
			// already playing.
			if((SoundName == C_SoundClass[i].SoundName) && null != C_SoundClass[i].ASource.clip)
			{
				// A fade still running on this slot would stop the new play.
				if(i==st_IECoroutineControlINDEX)
				{
					StopIE_Coroutine();
				}
				C_SoundClass[i].ASource.Stop();
				C_SoundClass[i].ASource.Play();
				
				//====================================
				//　BGM　登録しておく
				//====================================
				if(enumSoundType.BGM == C_SoundClass[i].enSoundType) NowPlayBGM_Name = SoundName;
				return;
			}
		}
	}
	
	float ReturnSoundLength(string SoundName)
	{
		// SoundName must not be null. An empty or unregistered name returns 0.
		if(SoundName.Length>0)
		{
			for(int i=0; i<MAX_SOUND ; i++)
			{
				if(null != C_SoundClass[i].ASource && null != C_SoundClass[i].ASource.clip && SoundName == C_SoundClass[i].SoundName)
				{
					return C_SoundClass[i].ASource.clip.length;
				}
			}
		}
		return 0.0f;
	}
	
	public bool _ReturnSoundisPlay(string SoundName)
	{
		if(SoundName.Length>0)
		{
			for(int i=0; i<MAX_SOUND ; i++)
			{
				if(null != C_SoundClass[i].ASource && null != C_SoundClass[i].ASource.clip && SoundName == C_SoundClass[i].SoundName && C_SoundClass[i].ASource.isPlaying)
				{
					return true;
				}
			}
		}
		return false;
	}
	
	void StopSound(string[] SoundName,enumSoundType enumSelectSoundType = enumSoundType.NoType,bool ForcedProcessFlg=false)
	{
		// A non-empty name list takes priority, so the type and force flag are ignored when names
		// are given.
		if(SoundName.Length>0)
		{
			for(int j=0; j<SoundName.Length ; j++)
			{
				for(int i=0; i<MAX_SOUND ; i++)
				{
					if (null != C_SoundClass[i].ASource && null != C_SoundClass[i].ASource.clip && SoundName[j] == C_SoundClass[i].SoundName)
					{
						if(i==st_IECoroutineControlINDEX)
						{
							StopIE_Coroutine();
						}
						C_SoundClass[i].ASource.Stop();
					}
					else
					{
					}
				}
			}
		}
		//　ジャンルを指定してStop
		else if(enumSelectSoundType != enumSoundType.NoType)
		{
			// The fade is cancelled only when its slot belongs to the type being stopped, and that
			// slot's volume is restored first.
			if(MAX_SOUND>st_IECoroutineControlINDEX && enumSelectSoundType == C_SoundClass[st_IECoroutineControlINDEX].enSoundType)
			{
				StopIE_Coroutine();
			}
			for(int i=0; i<MAX_SOUND ; i++)
			{
				if(null != C_SoundClass[i].ASource && enumSelectSoundType == C_SoundClass[i].enSoundType && C_SoundClass[i].ASource.isPlaying)
				{
					C_SoundClass[i].ASource.Stop();
				}
			}
		}
		//	全サウンド一括処理
		else
		{
			// The fade is cancelled here in every case. A slot exempt from batch control then
			// keeps playing at its restored volume.
			StopIE_Coroutine();

			for(int i=0; i<MAX_SOUND ; i++)
			{
				if(null != C_SoundClass[i].ASource && C_SoundClass[i].ASource.isPlaying)
				{
					if(true == ForcedProcessFlg || true != C_SoundClass[i].NotBatchControl)
					{
						C_SoundClass[i].ASource.Stop();
					}
				}
			}
		}
	}
	#region Sismple_EFFECT
	void StopSoundEffect(string SoundName,float StopTime)
	{
		for(int i=0; i<MAX_SOUND ; i++)
		{
			if(null != C_SoundClass[i].ASource && null != C_SoundClass[i].ASource.clip && SoundName == C_SoundClass[i].SoundName && C_SoundClass[i].ASource.isPlaying)
			{
				// Starting a new fade cancels the previous one and restores that slot's volume, so
				// only one fade runs.
				StopIE_Coroutine();
				IE_Coroutine = IE_StopSoundEffect(i,StopTime);
				st_IECoroutineControlINDEX = i;
				// Saved so a cancelled fade can put the volume back.
				st_IECoroutineVolume = C_SoundClass[i].ASource.volume;
				StartCoroutine(IE_Coroutine);
				break;
			}
		}
	}
	void StopIE_Coroutine()
	{
		if(null != IE_Coroutine)
		{
			StopCoroutine(IE_Coroutine);
			// A fade cut short leaves the slot's original volume for its next play.
			C_SoundClass[st_IECoroutineControlINDEX].ASource.volume = st_IECoroutineVolume;
			IE_Coroutine = null;
			st_IECoroutineControlINDEX = MAX_SOUND;
		}
	}
	/// <summary>
	/// Ramps the volume linearly to zero over StopTime seconds of scaled Time.deltaTime, then stops
	/// the source and restores the starting volume for the next play. With StopTime 2 and volume
	/// 0.8, after 0.5 seconds the volume is 1.5 × 0.8 / 2 = 0.6.
	/// </summary>
	private IEnumerator IE_StopSoundEffect(int Index,float StopTime)
	{
		float fStopTime = StopTime;
		float fVol = C_SoundClass[Index].ASource.volume;
		
		while(true)
		{
			fStopTime -= Time.deltaTime;
			if(fStopTime<=0)
			{
				fStopTime = 0;
				C_SoundClass[Index].ASource.volume = fStopTime;
				yield return 0;
				break;
			}
			else
			{
				C_SoundClass[Index].ASource.volume = fStopTime * fVol / StopTime;
			}
			yield return 0;
		}
		// Finishing does not clear IE_Coroutine or the stored index, so a later play of this slot
		// still runs StopIE_Coroutine, which sets the saved volume again.
		C_SoundClass[Index].ASource.Stop();
		C_SoundClass[Index].ASource.volume = fVol;
	}
	#endregion Sismple_EFFECT
	
	void DestroySound(string[] SoundName,enumSoundType enumSelectSoundType = enumSoundType.NoType,bool ForcedProcessFlg=false)
	{
		if(SoundName.Length>0)
		{
			for(int j=0; j<SoundName.Length ; j++)
			{
				for(int i=0; i<MAX_SOUND ; i++)
				{
					if (null != C_SoundClass[i].ASource && null != C_SoundClass[i].ASource.clip && SoundName[j] == C_SoundClass[i].SoundName)
					{
						if(i==st_IECoroutineControlINDEX)
						{
							StopIE_Coroutine();
						}
						RefreshAudioSource(i);
						
					}
					else
					{
					}
				}
			}
		}
		
		//　ジャンルを指定してStop
		else if(enumSelectSoundType != enumSoundType.NoType)
		{
			if(MAX_SOUND>st_IECoroutineControlINDEX && enumSelectSoundType == C_SoundClass[st_IECoroutineControlINDEX].enSoundType)
			{
				StopIE_Coroutine();
			}
			for(int i=0; i<MAX_SOUND ; i++)
			{
				// The type destroy requires a loaded clip, so slots whose clip failed to load are
				// kept. The all-sounds destroy below has no such check.
				if(null != C_SoundClass[i].ASource && null != C_SoundClass[i].ASource.clip && enumSelectSoundType == C_SoundClass[i].enSoundType)
				{
					RefreshAudioSource(i);
				}
			}
		}
		//	全サウンド一括処理
		else
		{
			StopIE_Coroutine();

			for(int i=0; i<MAX_SOUND ; i++)
			{
				if(null != C_SoundClass[i].ASource)
				{
					if(true == ForcedProcessFlg || true != C_SoundClass[i].NotBatchControl)
					{
						RefreshAudioSource(i);
					}
				}
			}
			
		}
		// Unloads assets no longer referenced, which frees the clips just detached from their
		// sources.
		Resources.UnloadUnusedAssets ();
	}
	
	/// <summary>
	/// Returns the slot to the empty state that SetSoundData reuses: a null ASource with no name or
	/// type.
	/// </summary>
	void RefreshAudioSource(int Index)
	{
		if(Index <= (C_SoundClass.Length-1))
		{
			C_SoundClass[Index].ASource.Stop();
			C_SoundClass[Index].SoundName = null;
			C_SoundClass[Index].enSoundType = enumSoundType.NoType;
			Destroy(C_SoundClass[Index].ASource);
			C_SoundClass[Index].ASource.clip = null;
			Destroy(C_SoundClass[Index].ASource);
			C_SoundClass[Index].ASource = null;
		}
	}
}
