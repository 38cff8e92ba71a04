/*
 * Runs the results scene: it reads the diagnosed type and percentage, fills the result texts,
 * image and character pose, and pages through a row of panels with Back and Next buttons.
 * MovePoint is the shared page index that ResultChange, the buttons and the screenshot mode all
 * drive through ScrollPlayAnimation and MoveObj_ViewSetting, which together set panel visibility,
 * buttons and ads. Awake starts a fade effect whose end event ViewResult re-enables input. The
 * screenshot pair SS_Setting_Start and SS_Setting_End must be called in that order, since the
 * second restores the page the first saved.
 */
using UnityEngine;

public class GameResultManager : GameManager{

	// instance
    private static GameResultManager myInstance;
    /// <summary>
    /// Lazily finds the scene's GameResultManager on first access and caches it; returns null if
    /// none exists.
    /// </summary>
    public static GameResultManager Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(GameResultManager)) as GameResultManager;
            }
            return myInstance;
        }
    }

	/// <summary>
	/// The values are used as multipliers of the scroll offset; Normal (-1) moves content left or
	/// up as the page index grows.
	/// </summary>
	public enum ScrollDirection{
		Normal = -1,
		Reverse = 1,
	}

	public enum ScrollType{
		Horizontal,
		Vertical,		
	}

	/// <summary>
	/// Page panels in order; index i is shown only while MovePoint equals i.
	/// </summary>
	public GameObject[] MoveObject_Parent;		
		private int MoveObject_MAXCount;

	public GameObject PointerSObj;
	public GameObject PointerRedObj;
	/// <summary>
	/// Pointer x position per page; it needs at least as many entries as MoveObject_Parent.
	/// </summary>
	[SerializeField] private float[] PoiniterPostionX;


	public GameObject goButtonBack;
	public GameObject goButtonNext;

	private ScrollDirection scrolldirectionPointer = ScrollDirection.Reverse;
	
	/// <summary>
	/// Page size in local units; page n is offset by n times this value.
	/// </summary>
	private float WidthSize = 640.0f;
	private float HeightSize = 1136.0f;

	private ScrollDirection scrolldirection = ScrollDirection.Normal;
	public GameObject		MoveObj;
	/// <summary>
	/// Not assigned anywhere here, so it keeps its default Horizontal.
	/// </summary>
	private ScrollType scrolltype;
	public float AnimationTime = 0.5f;

	/// <summary>
	/// Set once the interstitial has been shown, so it appears at most once per scene load.
	/// </summary>
	private bool AdsViewFlg;
	
	private float EffectWaitTime = 0.8f;
	
	private int MovePoint;
	private int ResultsNo;

	public UISlider UISlider_Color;
	public UISprite uisText_Type;
	public UILabel uilText_Numeric;
	public UILabel uilText_Numeric2;
	public UILabel uilText_information;
	public UITexture uitImg_Congenial;
	public UILabel uilText_TextHutatuna;
	public UILabel uilText_TextType_1;
	public UILabel uilText_TextType_2;
	public UILabel uilText_information_1;
	public UILabel uilText_information_2;
	public GameObject goBg_Label;
	public UISprite uisbg;
	private GameObject goEffectObj;
	[SerializeField] GameObject goText_information;
	[SerializeField] GameObject goText_Mozaic;

	private string stTypeMoji = string.Empty;

	/// <summary>
	/// Buttons stay locked from here until ViewResult runs at the end of the fade.
	/// </summary>
	void Awake(){
		
		TopSceneController.TopSceneFlg = false;
		GameManager.GamePlayFlg = false;
		MoveObject_MAXCount = MoveObject_Parent.Length;
		MovePoint = 0;

		BtnActController.ButtonPushFlag(false);
		whiteOut();
	}

	private void OnDestroy()
	{
		iTween.Stop();
	
		Resources.UnloadUnusedAssets();	//現在使われてないデータを解放
	}

	// Use this for initialization
	protected override void  Game_IStart () {
		AudioManager.Instance._Play("BGM_Results");
	
		ResultChange();

	}

	/// <summary>
	/// Picks the white fade when the scene-move flag is set and the black one otherwise, reusing an
	/// existing effect object, and tweens its alpha from 1 to 0 over EffectWaitTime. It does
	/// nothing when no object is tagged EffectPanel, and then ViewResult is not triggered by it.
	/// </summary>
	private void whiteOut(){
		
		bool blCheck = GameDataManager.Instance._SceneMoveFlg;
		if (null != GameObject.FindGameObjectWithTag("EffectPanel")){
			if (blCheck) {
				
				if (null == goEffectObj) {
					
					goEffectObj = MyLibrary.MyMethod._ObjectInstanceStartRetrun("Effect/Effect_White", GameObject.FindGameObjectWithTag("EffectPanel").transform);
				}
				MyLibrary.MyMethod._setTweenAlpha(ref goEffectObj, EffectWaitTime , 1.0f, 0.0f);
			
			} else {
				if (null == goEffectObj) {
					
					goEffectObj = MyLibrary.MyMethod._ObjectInstanceStartRetrun("Effect/Effect_Brack", GameObject.FindGameObjectWithTag("EffectPanel").transform);
				}
				MyLibrary.MyMethod._setTweenAlpha(ref goEffectObj, EffectWaitTime , 1.0f, 0.0f);
			}
			// Names ViewResult as the effect's end event and keeps the object alive so ViewResult
			// can destroy it.
			goEffectObj.GetComponent<EndAnimeTarget>().stEndEvent = "ViewResult";
			goEffectObj.GetComponent<EndAnimeTarget>().blDestroyFlg = false;
		}
	}
	
	/// <summary>
	/// Falls back to result 1 at 60 percent when the game data is missing or the stored result
	/// number is 0 or below.
	/// </summary>
	void ResultChange(){
		
		float tempValue;
		
		try{
			ResultsNo = GameDataManager.Instance._ResultsNo;
			tempValue = GameDataManager.Instance._Percentage;
		}
		catch(System.NullReferenceException){
			ResultsNo = 1;
			tempValue = 60.0f;
		}
		
		if(0 >= ResultsNo){
			ResultsNo = 1;
			tempValue = 60.0f;
		}
		
		// Refreshes page visibility for the current page, normally 0 on entry.
		MoveObj_ViewSetting(MovePoint);

		//数値や文章内容を適用
		UISlider_Color.value = tempValue/100.0f;
		uilText_Numeric.text = tempValue.ToString();
		
		AudioManager.Instance._Play("BGM_Results");
		try{
			// Result n reads rows 2n-2 and 2n-1, column 1, of LoadResultsText, e.g. result 3 reads
			// rows 4 and 5; numbers above 6 match no case and leave the labels unchanged.
			switch(ResultsNo){
				
			case 1:
				//+++++ デフォルトで表示させておく。文章はCSVより
				uisText_Type.spriteName = "Result_TypeA";
				uilText_TextHutatuna.text = "停不下的奔驰快感";
				uilText_TextType_1.text = "「狗」类型的“表”面"+"\0";
				uilText_TextType_2.text = "「狗」类型的“里”面"+"\0";
			
				uilText_information_1.text = MyLibrary.MyMethod._TextReplacement(GameManager.LoadResultsText[0,1],'@');
				uilText_information_2.text = MyLibrary.MyMethod._TextReplacement(GameManager.LoadResultsText[1,1],'@');
				
				uitImg_Congenial.mainTexture = Resources.Load("ResultsType/Window_Result1_1") as Texture;
				Animation_Manager.Instance.ChangeCharaStand(EnumCharaType.Type_A, 1, 0);
				
				break;
			case 2:
				uisText_Type.spriteName = "Result_TypeB";
				uilText_TextHutatuna.text = "活在现代的传说"+"\0";
				uilText_TextType_1.text = "「狼」类型的“表”面"+"\0"+"\0"+"\0";
				uilText_TextType_2.text = "「狼」类型的“里”面"+"\0"+"\0"+"\0";
			
				uilText_information_1.text = MyLibrary.MyMethod._TextReplacement(GameManager.LoadResultsText[2,1],'@');
				uilText_information_2.text = MyLibrary.MyMethod._TextReplacement(GameManager.LoadResultsText[3,1],'@');
				
				uitImg_Congenial.mainTexture =  Resources.Load<Texture2D>("ResultsType/Window_Result1_2");
				Animation_Manager.Instance.ChangeCharaStand(EnumCharaType.Type_B, 1, 0);
				
				break;
			
			case 3:		//猫_C
				uisText_Type.spriteName = "Result_TypeC";
				uilText_TextHutatuna.text = "神秘的傲娇"+"\0"+"\0"+"\0"+"\0"+"\0"+"\0";
				uilText_TextType_1.text = "「猫」类型的“表”面"+"\0";
				uilText_TextType_2.text = "「猫」类型的“里”面"+"\0";
			
				uilText_information_1.text = MyLibrary.MyMethod._TextReplacement(GameManager.LoadResultsText[4,1],'@');
				uilText_information_2.text = MyLibrary.MyMethod._TextReplacement(GameManager.LoadResultsText[5,1],'@');
				
				uitImg_Congenial.mainTexture =  Resources.Load<Texture2D>("ResultsType/Window_Result1_3");
				Animation_Manager.Instance.ChangeCharaStand(EnumCharaType.Type_C, 1, 0);
				
				break;
				
			case 4:
				uisText_Type.spriteName = "Result_TypeD";
				uilText_TextHutatuna.text = "天真又成熟"+"\0";
				uilText_TextType_1.text = "「狸猫」类型的“表”面"+"\0";
				uilText_TextType_2.text = "「狸猫」类型的“里”面"+"\0";
			
				uilText_information_1.text = MyLibrary.MyMethod._TextReplacement(GameManager.LoadResultsText[6,1],'@');
				uilText_information_2.text = MyLibrary.MyMethod._TextReplacement(GameManager.LoadResultsText[7,1],'@');
				
				uitImg_Congenial.mainTexture =  Resources.Load<Texture2D>("ResultsType/Window_Result1_4");
				Animation_Manager.Instance.ChangeCharaStand(EnumCharaType.Type_D, 1, 0);
				
				break;
				
			case 5:
				uisText_Type.spriteName = "Result_TypeE";
				uilText_TextHutatuna.text = "影之大人物";
				uilText_TextType_1.text = "「考拉」类型的“表”面"+"\0";
				uilText_TextType_2.text = "「考拉」类型的“里”面"+"\0";
			
				uilText_information_1.text = MyLibrary.MyMethod._TextReplacement(GameManager.LoadResultsText[8,1],'@');
				uilText_information_2.text = MyLibrary.MyMethod._TextReplacement(GameManager.LoadResultsText[9,1],'@');
				
				uitImg_Congenial.mainTexture =  Resources.Load<Texture2D>("ResultsType/Window_Result1_5");
				Animation_Manager.Instance.ChangeCharaStand(EnumCharaType.Type_E, 1, 0);
				
				break;
				
			case 6:
				uisText_Type.spriteName = "Result_TypeF";
				uilText_TextHutatuna.text = "治愈系的棉花糖"+"\0"+"\0"+"\0"+"\0";
				uilText_TextType_1.text = "「羊驼」类型的“表”面"+"\0"+"\0";
				uilText_TextType_2.text = "「羊驼」类型的“里”面"+"\0"+"\0";
			
				uilText_information_1.text = MyLibrary.MyMethod._TextReplacement(GameManager.LoadResultsText[10,1],'@');
				uilText_information_2.text = MyLibrary.MyMethod._TextReplacement(GameManager.LoadResultsText[11,1],'@');
				
				uitImg_Congenial.mainTexture =  Resources.Load<Texture2D>("ResultsType/Window_Result1_6");
				Animation_Manager.Instance.ChangeCharaStand(EnumCharaType.Type_F, 1, 0);
				
				break;
			
			}
		}catch(System.NullReferenceException e){
			Debug.LogError("NullReferenceException"+e);
		}
	}
	
	/// <summary>
	/// End event of the fade started in whiteOut; it releases the effect object and unlocks the
	/// buttons.
	/// </summary>
	void ViewResult(){
		
		Destroy(goEffectObj);
		goEffectObj = null;
		BtnActController.ButtonPushFlag(true);
		
	}
	
	/// <summary>
	/// True makes ScrollPlayAnimation tween; false makes it jump straight to the target position.
	/// </summary>
	private bool ScrollAmFlg = true;
    /// <summary>
    /// Only runs when SNS sharing is enabled. It saves the current page, jumps without animation to
    /// page 0 with pointer and nav buttons hidden (SSMode), hides ads, then starts the share
    /// capture.
    /// </summary>
    public void SS_Setting_Start(){
	
	//	_D_ 画面取得モード開始＋ボタンのアルファ値等 非表示
		if(false == SocialManager.Instance.SNSshareFlg){return;}
		BtnActController.ButtonPushFlag(false);
		TempMovePos = MovePoint;
		MovePoint = 0;
		ScrollAmFlg = false;
		SSMode = true;
		AdsViewSeting.Instance.adsDontView();

		ScrollPlayAnimation();
		SocialManager.Instance.call_SNS_SS_Default();
		//_D_ SS画面共有取得
	}
	private bool SSMode = false;
	/// <summary>
	/// SSMode is cleared before ScrollPlayAnimation so the nav buttons and pointer reappear, and
	/// ScrollAmFlg is set only afterwards so the return to the saved page jumps instead of
	/// tweening.
	/// </summary>
	public void SS_Setting_End(){
		
		MovePoint = TempMovePos;
		SSMode = false;
		ScrollPlayAnimation();
		ScrollAmFlg = true;
		AdsViewSeting.Instance.adsView();
		BtnActController.ButtonPushFlag(true);
	}	
	
	
	private string stAmOncomplete = "ScrollEndAnimation";
	private int TempMovePos;
	/// <summary>
	/// For page 2 with Normal direction the target is x = 640 * 2 * -1 = -1280.
	/// </summary>
	private void ScrollPlayAnimation(){
		float value_X = WidthSize * MovePoint * (int)scrolldirection;
		float value_Y = HeightSize * MovePoint  * (int)scrolldirection;
		MoveObj_ViewSetting(MovePoint);
		// Tween path: the pointer jumps at once while MoveObj slides for AnimationTime seconds,
		// and ScrollEndAnimation runs on completion to unlock the buttons.
		if(ScrollAmFlg){
		iTween.MoveTo(PointerRedObj,iTween.Hash("x",PoiniterPostionX[MovePoint],"time",0,"islocal",true));
			
		if(scrolltype == ScrollType.Horizontal){
			iTween.MoveTo(MoveObj,iTween.Hash("x",value_X,"time",AnimationTime,"islocal",true,
						 "oncomplete",stAmOncomplete,"oncompletetarget",this.gameObject));
				
		}else if(scrolltype == ScrollType.Vertical){
			iTween.MoveTo(MoveObj,iTween.Hash("y",value_Y,"time",AnimationTime,"islocal",true,
						 "oncomplete",stAmOncomplete,"oncompletetarget",this.gameObject));
		}
		
		}else{
			if(false == SSMode){
				PointerSObj.SetActive(true);
				PointerRedObj.transform.localPosition = new Vector3(PoiniterPostionX[MovePoint],
				                                                    PointerRedObj.transform.localPosition.y,
				                                                    PointerRedObj.transform.localPosition.z);
			}else{
				PointerSObj.SetActive(false);
			}
			MoveObj.transform.localPosition= new Vector3(value_X,MoveObj.transform.localPosition.y,MoveObj.transform.localPosition.z);
			
		}
	}

	/// <summary>
	/// Shows only panel ViewNo, hides Back on the first page and Next on the last, and shows the
	/// background label only on page 0.
	/// </summary>
	private void MoveObj_ViewSetting(int ViewNo){
		for(int i = 0; i<MoveObject_MAXCount; i++){
			MoveObject_Parent[i].SetActive((ViewNo == i) ? true : false);
		}

		goButtonBack.SetActive((false == SSMode && 0 != ViewNo) ? true : false);
		goButtonNext.SetActive((false == SSMode && ViewNo+1 != MoveObject_MAXCount) ? true : false);
		goBg_Label.SetActive((0 == ViewNo) ? true : false);
		
		try{
			// The banner in slot 2 is shown only on page 2, and the native ad is hidden on page 3
			// and otherwise follows the icon display setting.
			AdsManager.instance.ctrlShowBanner(2 , ((2 == ViewNo)) ? true : false);
													//NendAd native_icon
			AdsManager.instance.NendAdNative_View((3 == ViewNo) ? false : AdsViewSeting.Instance.AdsIconDisplaySizeViewFlg);
		}catch(System.NullReferenceException e){
			Debug.Log("ERROR NullReferenceException >> " + e);
		}
		
		// Reaching page 3 shows the interstitial the first time only.
		if(false == AdsViewFlg && 4 == ViewNo+1){
		AdsViewFlg = true;
		try{										//ad Mob Ad Inters 
			AdsManager.instance.ctrlShowInters(false , 9999f);
		}catch(System.NullReferenceException e){
			Debug.Log("ERROR NullReferenceException >> " + e);
		}
		}
	}
	
	//scroll ENDAnimation Start
	void ScrollEndAnimation(){
		// Stops every running iTween, not just the scroll.
		iTween.Stop();
		BtnActController.ButtonPushFlag(true);
	}
	
	/// <summary>
	/// Ignored on the last page; input stays locked until the scroll tween completes.
	/// </summary>
	public void NextButtonPUSH(){
		if(MovePoint < MoveObject_MAXCount -1){
		MovePoint = MovePoint+1;
		BtnActController.ButtonPushFlag(false);
		ScrollPlayAnimation();
		AudioManager.Instance._Play("SE_Button");
		}
	}
	
	
	/// <summary>
	/// Ignored on page 0; input is locked the same way as for Next.
	/// </summary>
	public void BackButtonPUSH(){
		if(0 < MovePoint){
		MovePoint = MovePoint-1;
		BtnActController.ButtonPushFlag(false);
		ScrollPlayAnimation();
		AudioManager.Instance._Play("SE_Button");
		}
	}
	
	public void Result_SNSButton(){
		BtnActController.ButtonPushFlag(true);
		
		// Shares the result number loaded in ResultChange.
		SocialManager.Instance.call_SNS(ResultsNo, string.Empty);
	}
}
