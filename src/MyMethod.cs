using UnityEngine;

namespace MyLibrary
{
	//================================
	//	共通処理
	//================================
	public static class MyMethod
	{
		/// <summary>
		/// Resources の Prefab を parent の下に生成して返す
		/// </summary>
		public static GameObject _ObjectInstanceStartRetrun(string path, Transform parent)
		{
			GameObject goObj = Object.Instantiate(Resources.Load(path)) as GameObject;
			goObj.transform.parent = parent;
			goObj.transform.localPosition = Vector3.zero;
			goObj.transform.localScale = Vector3.one;
			return goObj;
		}
		
		/// <summary>
		/// Resources の Prefab を parent の下に scale と localPosition で生成
		/// </summary>
		public static void _ObjectInstanceStart(string path, Transform parent, Vector3 scale, Vector3 localPosition)
		{
			GameObject goObj = _ObjectInstanceStartRetrun(path, parent);
			goObj.transform.localScale = scale;
			goObj.transform.localPosition = localPosition;
		}
		
		/// <summary>
		/// Fades the object's widget from alpha from to alpha to over time. When it ends, TweenAlpha
		/// calls EndAnimeTarget.EndAnimation on the same object.
		/// </summary>
		public static void _setTweenAlpha(ref GameObject go, float time, float from, float to)
		{
			go.GetComponent<UIWidget>().alpha = from;
			TweenAlpha tw = TweenAlpha.Begin(go, time, to);
			tw.from = from;
			tw.eventReceiver = go;
			tw.callWhenFinished = "EndAnimation";
		}
		
		/// <summary>
		/// mark を改行に置換
		/// </summary>
		public static string _TextReplacement(string text, char mark)
		{
			return text.Replace(mark, '\n');
		}
		
		/// <summary>
		/// 最大公約数 (ユークリッドの互除法)
		/// </summary>
		public static int GreatestCommonDivisor(int a, int b)
		{
			while(0 != b)
			{
				int r = a % b;
				a = b;
				b = r;
			}
			return a;
		}
	}
}
