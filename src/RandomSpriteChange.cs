/*
 * Every SwitchTime seconds, swaps its UISprite to a randomly picked atlas sprite whose name starts
 * with a given prefix. The candidate list is built once at Start from the atlas and sorted. Play
 * and Pause toggle the switching without resetting the timer.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Random sprite change - useful for things like voxels that add some randomness to the mix.
/// </summary>

[RequireComponent(typeof(UISprite))]
[ExecuteInEditMode]
public class RandomSpriteChange : MonoBehaviour {
	[SerializeField]
		private float	SwitchTime = 5f;
	[SerializeField]
		private string	OneSpriteName = string.Empty;
	private float mDelta = 0f;
	private UISprite mSprite;
	private bool mActive	= true;
	private int mIndex		= 0;
	
	
	private List<string> mSpriteNames = new List<string>();
	void Start()
	{
		// With an empty prefix the list is not built, so the sprite never changes, even though
		// RebuildSpriteList itself would accept every atlas sprite.
		if(string.Empty != OneSpriteName) RebuildSpriteList();
	}
	void Update ()
	{
		//----------------------
		//	停止中は抜ける
		//----------------------
		if(mActive == true && mSpriteNames.Count>1 && true == Application.isPlaying && SwitchTime > 0f)
		{
			mDelta += Time.deltaTime;
			float rate = SwitchTime;
			if(rate < mDelta)
			{
				// Keeps the overflow time so switches stay on a SwitchTime grid. With 5 and an
				// accumulated 5.2, the next switch comes 4.8 seconds later.
				mDelta = rate > 0f ? mDelta - rate : 0f;
				if(mActive == true)
				{
					// The integer Random.Range excludes its max, so the index stays in range. The
					// same sprite can be picked twice in a row.
					mIndex = Random.Range(0, mSpriteNames.Count);
					if(mIndex >= mSpriteNames.Count)
					{
						Debug.LogError("OverIndex="+mIndex);
						return;
					}
					mSprite.spriteName = mSpriteNames[mIndex];
				}
			}
		}
	}
	void RebuildSpriteList()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mSpriteNames.Clear();
		if (mSprite != null && mSprite.atlas != null)
		{
			List<UISpriteData> s_list = mSprite.atlas.spriteList;
			for(int x=0,len=s_list.Count;x<len;++x)
			{
				UISpriteData n = s_list[x];
				if(string.IsNullOrEmpty(OneSpriteName) || n.name.StartsWith(OneSpriteName))
				{
					mSpriteNames.Add(n.name);
				}
			}
			mSpriteNames.Sort();
		}
	}
	//====================
	//	外部コントロール
	//====================
	public void Play(){mActive = true;}
	public void Pause(){mActive = false;}
}
