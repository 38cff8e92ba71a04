/*
 * On start, sets one render queue value on this object's material and on each direct child's
 * material.
 */
using UnityEngine;

/// <summary>
/// RenderQueue調整
/// NGUIシステムより前に表示させたい物がある場合等
/// </summary>
public class RenderFrontThanNGUI : MonoBehaviour {
	
	[SerializeField]
	private int _RenderQueue = 4000;

	void Start ()
	{
		GetComponent<Renderer>().material.renderQueue = _RenderQueue;

		Transform search_tran = transform;
		// Only direct children are visited, so deeper descendants keep their own queue, and a
		// child without a Renderer fails here.
		for(int i = 0; i < search_tran.childCount; i++){
			search_tran.GetChild(i).gameObject.GetComponent<Renderer>().material.renderQueue = _RenderQueue;
		}
	}
}
