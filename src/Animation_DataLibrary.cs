using UnityEngine;

//================================
//	スプライトアニメーション用の基底
//================================
public class Animation_DataLibrary : MonoBehaviour
{
}
