/*
 * Cycles a UISprite through a list of sprite names in a coroutine, holding each name for its own
 * time, and starts over from the first frame after the last one. Sprite names, wait times and
 * target sprites are parallel arrays, and one shared ArrayIndex picks the set in use.
 */
using UnityEngine;
using System.Collections;

public class AnimationSprite : MonoBehaviour
{
[HideInInspector]
public	string[]	sAnimeName;
[HideInInspector]
public	UISprite[]	uisObj;
[HideInInspector]
public	int[]		iSpriteAnimeIndexCount;
[HideInInspector]
public	string[][]	sSpriteName;
[HideInInspector]
public	float[][]	fSpriteTime;

int ArrayIndex = 0;
bool LoopFlg=true;


void Awake ()
{
}

void Start ()
	{
		// SpriteAnime_Start flips the argument, so passing 1 plays set 0.
		SpriteAnime_Start(1);

	}


	// Animation.

	//mSpriteName		アニメーション用アトラスファイル名配列
	//mSpriteTime		アニメーションインターバル配列

	private IEnumerator SpriteAnime()
	{
		int i=0;
		while (i<sSpriteName[ArrayIndex].Length)
		{
			if(null != uisObj[ArrayIndex])
			{
				uisObj[ArrayIndex].spriteName = sSpriteName[ArrayIndex][i];
			}
		    yield return new WaitForSeconds(fSpriteTime[ArrayIndex][i]);
		    i++;
		}
		
		//----------------------
		//	ループ再生
		//----------------------
		if(LoopFlg==true)
		{SpriteAnime_Start();}
	}
	
	private void SpriteAnime_Start(int mArrayIndex)
	{
		// Maps 1 to set 0 and 0 to set 1. Stopping by name before starting keeps a single run
		// going.
		ArrayIndex = 1 - mArrayIndex;
		StopCoroutine("SpriteAnime");
		StartCoroutine("SpriteAnime");
	}
	private void SpriteAnime_Start()
	{
		// Restarts without touching ArrayIndex, so looping replays the same set.
		StopCoroutine("SpriteAnime");
		StartCoroutine("SpriteAnime");
	}
}
