using UnityEngine;

/// <summary>
/// オブジェクトをデストロイしないように管理。
/// </summary>
public class DontDestroyObj : MonoBehaviour {

	//初期化
	void Awake () {
		// Keeps the object across scene loads. Nothing here checks for an existing copy.
		DontDestroyOnLoad (this);
	}
}
