// Stand-in for NGUI: the widgets the scripts set (sprite, label, texture, slider), the atlas data,
// RealTime and a TweenAlpha that fades a widget's alpha over frames.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha = 1f;
	public Material material;

	protected Texture mTexture;

	/// <summary>The texture set here, else the material's.</summary>
	public virtual Texture mainTexture
	{
		get
		{
			if (mTexture != null) return mTexture;
			return material != null ? material.mainTexture : null;
		}
		set { mTexture = value; }
	}
}

public class UISprite : UIWidget
{
	public string spriteName;
	public UIAtlas atlas;
	public float fillAmount = 1f;

	/// <summary>Falls back to the atlas texture.</summary>
	public override Texture mainTexture
	{
		get
		{
			Texture tex = base.mainTexture;
			if (tex != null) return tex;
			return atlas != null ? atlas.texture : null;
		}
		set { base.mainTexture = value; }
	}
}

public class UILabel : UIWidget
{
	public string text;
}

public class UITexture : UIWidget
{
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();
	public Texture texture;
}

public class UISpriteData
{
	public string name;
}

public static class RealTime
{
	/// <summary>Frame time not scaled by Time.timeScale.</summary>
	public static float deltaTime
	{
		get { return Time.deltaTime; }
	}
}

/// <summary>
/// Fades the UIWidget on the same object from "from" to "to" over "duration" seconds, then
/// disables itself and sends callWhenFinished to eventReceiver.
/// </summary>
public class TweenAlpha : MonoBehaviour
{
	public float from = 1f;
	public float to = 1f;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	private float mElapsed;

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = go.GetComponent<TweenAlpha>();
		if (tween == null) tween = go.AddComponent<TweenAlpha>();
		UIWidget widget = go.GetComponent<UIWidget>();
		tween.from = widget != null ? widget.alpha : 1f;
		tween.to = alpha;
		tween.duration = duration;
		tween.mElapsed = 0f;
		tween.enabled = true;
		return tween;
	}

	void Update()
	{
		mElapsed += Time.deltaTime;
		float t = duration > 0f ? Mathf.Clamp01(mElapsed / duration) : 1f;
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.alpha = Mathf.Lerp(from, to, t);
		if (t < 1f) return;

		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
		{
			eventReceiver.SendMessage(callWhenFinished);
		}
	}
}
