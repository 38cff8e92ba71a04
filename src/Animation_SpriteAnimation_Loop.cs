/*
 * Drives a tk2d sprite animator through three steps: a start clip with an optional sound effect,
 * then an end clip, then hiding the mesh and stopping the sound. A coroutine polls the animator
 * every frame. When the clip stops or a frame budget runs out, it calls the switch method with the
 * next step number, so steps 1, 2 and 3 chain on their own. AmPlayFlg blocks a new step 1 while a
 * sequence is running.
 */
using UnityEngine;
using System.Collections;

public class Animation_SpriteAnimation_Loop : Animation_DataLibrary
{
	private static Animation_SpriteAnimation_Loop myInstance;
	
	[SerializeField]
		private tk2dSpriteAnimator tk2SpAmS;
	[SerializeField]
		private MeshRenderer Mesh_r;
	[SerializeField]
		private bool objViewFlg;
	[SerializeField]
		private string StartAmName;
	[SerializeField]
		private string PlaySEName;
	[SerializeField]
		private string NextEndAmName;
	[SerializeField]
		private int LoopTime = 1000;
	
	private int LoopTimeCount;
	private bool AmPlayFlg;
	
	public static Animation_SpriteAnimation_Loop Instance
	{
		get
		{
			if(myInstance == null) myInstance = FindObjectOfType(typeof(Animation_SpriteAnimation_Loop)) as Animation_SpriteAnimation_Loop;
			return myInstance;
		}
	}
	
	void OnDestroy()
	{
		// StopCoroutine with a string only stops coroutines that were started with the same string
		// name, as they are in tl2d_SpriteAnimationSwitchPlay.
		StopCoroutine("IE_JudgmentLoop");
	}
	
	void OnValidate()
	{
		// Runs in the editor when values change, keeping Mesh_r pointed at the renderer on the
		// animator's own object.
		if(null != tk2SpAmS) Mesh_r = tk2SpAmS.transform.GetComponent<MeshRenderer>();
	}
	
	// Use this for initialization
	void Awake ()
	{
		// Starts hidden and stopped, unless objViewFlg keeps the mesh visible.
		tl2d_SpriteAnimationStop();
	}
	

	public void tl2d_SpriteAnimationSwitchPlay(int AnimationNo)
	{
		if(tk2SpAmS == null) return;
		
		Debug.Log("tl2d_SpriteAnimationSwitchPlay AnimationNo="+AnimationNo);
		
		switch(AnimationNo){
		case 1:
			if(!AmPlayFlg)
			{
				Mesh_r.enabled = true;
				AmPlayFlg = true;
				LoopTimeCount = 0;
				tk2SpAmS.Play(StartAmName);
				if(Application.isPlaying && Animation_Manager.Instance.PlaySE_Flg) AudioManager.Instance._Play(PlaySEName);
				StartCoroutine("IE_JudgmentLoop",2);
			}
			break;
		case 2:
			tk2SpAmS.Stop();
			// Resets the frame counter so the end clip gets its own full LoopTime budget.
			LoopTimeCount = 0;
			tk2SpAmS.Play(NextEndAmName);
			StartCoroutine("IE_JudgmentLoop",3);
			break;
		case 3:
			if(!objViewFlg) Mesh_r.enabled = false;
			tk2SpAmS.Stop();
			
			// Step 3 stops the sound even when step 1 skipped playing it.
			AudioManager.Instance._Stop(new string[]{PlaySEName});
			AmPlayFlg = false;
			break;
		}
	}
	
	public void tl2d_SpriteAnimationStop()
	{
		if(tk2SpAmS != null)
		{
			if(!objViewFlg) Mesh_r.enabled = false;
			StopCoroutine("IE_JudgmentLoop");
			tk2SpAmS.Stop();
			AmPlayFlg = false;
		}
	}
	
	private IEnumerator IE_JudgmentLoop(int NextNo)
	{
		while(tk2SpAmS.Playing)
		{
			// LoopTime counts frames, not seconds. With 1000, the wait ends after 1000 yields even
			// if a looping clip never stops.
			if(++LoopTimeCount > LoopTime) break;
			yield return 0;
		}
		
		tl2d_SpriteAnimationSwitchPlay(NextNo);
	}
	
}
