/*
 * Replaces this sprite's material texture with a Gaussian-filtered copy at strength 1.0.
 */
using UnityEngine;

public class TextureFilter_Test : MonoBehaviour {

	void Start () {
		Texture2D tex = (Texture2D)transform.GetComponent<UISprite> ().material.mainTexture;
		Texture2D filtered_tex = TextureFilter.Instance.Change_Gaussian(tex, 1.0f);

		transform.GetComponent<UISprite> ().material.mainTexture = filtered_tex;
	}
}
