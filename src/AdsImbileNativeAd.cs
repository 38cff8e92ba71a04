/*
 * Native ad panel that registers itself as a static instance and keeps ParentObj hidden whenever
 * ads are turned off.
 */
using UnityEngine;
using UnityEngine.UI;


public class AdsImbileNativeAd : MonoBehaviour
{
	private static AdsImbileNativeAd myInstance;

	[SerializeField] private string ImPublisherId;
	[SerializeField] private string ImMediaId_Android;
	[SerializeField] private string ImSpotId_Android;
	[SerializeField] private string ImMediaId_iOS;
	[SerializeField] private string ImSpotId_iOS;

	public GameObject ParentObj;

	public Text AdTitle;
	public Text AdDescription;
	public Text AdSponcered;
	public RawImage AdImage;

	public static AdsImbileNativeAd Instance
	{
		get{ return myInstance; }
	}

	/// <summary>
	/// Show reads AdsManager.instance, so that singleton must exist before this Awake runs.
	/// </summary>
	void Awake()
	{
		myInstance = this;
		Show(false);
	}

	void Start()
	{
		if(AdsManager.instance.AdsViewFlg == false)
		{
			Show(false);

			return;
		}
	}


	public void Show(bool Act)
	{
		if(AdsManager.instance.AdsViewFlg == false)
		{
			Act = false;
		}

		ParentObj.SetActive(Act);
	}
}
