/*
 * Steps a single UISprite through a list of sprite names from Update, timed with NGUI's RealTime
 * delta. After the last name it either wraps to the first or halts, depending on LoopFlg. StartFlg
 * gates the stepping, and the start and stop methods toggle it.
 */
using UnityEngine;
using System.Collections;

//==============================
//	Animation - Sprite (Time)
//==============================

public class AnimationSpriteMini : MonoBehaviour
{
	[SerializeField]
		private UISprite uisObj;
	[SerializeField]
		private string[] sSpriteName;
	[SerializeField]
		private float[] fSpriteTime;
	[SerializeField]
		private bool StartFlg = true;
	[SerializeField]
		private bool LoopFlg = true;
	
	private float mDelta = 0;
	private int AnIndex = 0;
	
	void Awake ()
	{
}

	void Start ()
	{
		SpriteAnime_Start();

	}
	
	protected virtual void Update ()
	{
		// Needs at least two names and a positive value for the current index. Start only sets the
		// flag, so the first name appears only after a wrap.
		if(StartFlg == true && sSpriteName.Length>1 && true == Application.isPlaying && fSpriteTime[AnIndex] > 0f)
		{
			mDelta += RealTime.deltaTime;
			// Each entry works as a rate, not a duration. With fSpriteTime 4, the frame advances
			// once mDelta passes 0.25 seconds.
			float rate = 1f/fSpriteTime[AnIndex];
			if(rate < mDelta)
			{
				// Carries the excess time over instead of zeroing it, so frame timing doesn't
				// drift.
				mDelta = rate > 0f ? mDelta - rate : 0f;
				if( ++AnIndex >= sSpriteName.Length)
				{
					AnIndex = 0;
					// At the wrap, a non-looping sprite stops here and keeps its last frame,
					// because the name update below is skipped when StartFlg is false.
					StartFlg = LoopFlg;
				}
				if(StartFlg == true && null != uisObj)
				{
					uisObj.spriteName = sSpriteName[AnIndex];
				}
			}
		}
	}

	// Animation.

	//mSpriteName		アニメーション用アトラスファイル名配列
	//mSpriteTime		アニメーションインターバル配列

	private IEnumerator SpriteAnime()
	{
		int i=0;
		while (i<sSpriteName.Length)
		{
			if(null != uisObj)
			{
				uisObj.spriteName = sSpriteName[i];
			}
		    yield return new WaitForSeconds(fSpriteTime[i]);
		    i++;
		}
		
		//----------------------
		//	ループ再生
		//----------------------
		if(LoopFlg==true)
		{SpriteAnime_Start();}
	}
	
	public void SpriteAnime_Stop()
	{
		StartFlg = false;
	}
	private void SpriteAnime_Start()
	{
		StartFlg = true;
	}
}
