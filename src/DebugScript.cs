/*
 * Every frame, writes the used heap in MB (bytes divided by 1048576, integer division) and the
 * system memory size to the UILabel on setobj.
 */
using UnityEngine;


//デバッグのため作られたスクリプト
public class DebugScript : MonoBehaviour {

	private UILabel Label;       // Labelの中身　全角まで見えるが、切れないように注意
	private string str;

	public GameObject setobj;
	
	void Awake(){
		DontDestroyOnLoad (this);

		Label =(UILabel)setobj.GetComponent("UILabel");
	}

	void Update () {
		

		MemoriCheck ();
	}

	void MemoriCheck(){

		str = Profiler.usedHeapSize / 1048576 + " / " + SystemInfo.systemMemorySize+" MB";	//データのjoin

		Label.text = str;
	}

}
