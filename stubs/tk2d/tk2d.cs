// Stand-in for 2D Toolkit (tk2d): a sprite animator whose clips last clipLength seconds unless
// looped, and the sprite collection class the runtime interface names.
using UnityEngine;

public class tk2dSpriteAnimationClip
{
	public string name;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	/// <summary>Length of every clip in seconds.</summary>
	public float clipLength = 1f;
	public bool loop;

	private tk2dSpriteAnimationClip mClip;
	private bool mPlaying;
	private float mStartTime;

	/// <summary>The clip last played, null when nothing has played.</summary>
	public tk2dSpriteAnimationClip CurrentClip
	{
		get { return mClip; }
	}

	public bool Playing
	{
		get { return mPlaying && (loop || Time.time - mStartTime < clipLength); }
	}

	public void Play(string clipName)
	{
		mClip = new tk2dSpriteAnimationClip();
		mClip.name = clipName;
		mPlaying = true;
		mStartTime = Time.time;
		Debug.Log("tk2d: play " + clipName);
	}

	public void Stop()
	{
		mPlaying = false;
	}
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
}
