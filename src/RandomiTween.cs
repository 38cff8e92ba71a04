/*
 * Moves each listed object endlessly to random points inside a box around its start position.
 * Start records each object's x and y range, then starts one tween per object. Each tween's
 * completion calls Play_iTween again with the same index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RandomiTween : MonoBehaviour{
		
		private Vector2 SetPos;
		private Vector3 vPos;
		
		
		[SerializeField]
		private int MaxWide;
		[SerializeField]
		private int MaxHigh;
		
		[SerializeField]
		private float MinSpeed = 10.0f;
		[SerializeField]
		private float MaxSpeed = 10.0f;
		
		[SerializeField]
		private iTween.EaseType EaseType = iTween.EaseType.linear;
		
		[SerializeField]
		private List<GameObject>InstObjs = new List<GameObject>();

		private List<Vector2> vMovePosX = new List<Vector2>();
		private List<Vector2> vMovePosY= new List<Vector2>();
		
		private Hashtable table = new Hashtable();

		void Start () {
			
			foreach(GameObject obj in InstObjs){
				Set_iTween(obj);
			}
			
			for(int i=0; i < InstObjs.Count; i++){
				Play_iTween(i);
			}
		}
		
		private void OnDestroy(){
			iTween.Stop();
			Delete_ListData();
		}
		
		public void Set_iTween(GameObject obj){
			SetPos = obj.transform.localPosition;
			// The range is start x plus or minus MaxWide, e.g. x 100 with MaxWide 20 gives 80 to
			// 120.
			vMovePosX.Add(new Vector2(SetPos.x-MaxWide  ,SetPos.x+MaxWide));
			vMovePosY.Add(new Vector2(SetPos.y-MaxHigh  ,SetPos.y+MaxHigh));
			SetPos= Vector2.zero;
		}
		
		/// <summary>
		/// OnDestroy calls this after stopping the tweens.
		/// </summary>
		public void Delete_ListData(){
			for(int i=0; i < InstObjs.Count; i++){
				InstObjs[i] = null;
			}
			InstObjs.Clear();
			
			vMovePosX.Clear();
			vMovePosY.Clear();
		}
		
		/// <summary>
		/// Uses index Index of InstObjs, vMovePosX and vMovePosY, which Start keeps aligned.
		/// </summary>
		private void Play_iTween(int Index){
	
			if(null == table){
				table = new Hashtable();
			}
			
			
			// z holds a random tween speed between MinSpeed and MaxSpeed, not a position.
			vPos = new Vector3(Random.Range(vMovePosX[Index].x ,vMovePosX[Index].y),
									Random.Range(vMovePosY[Index].x , vMovePosY[Index].y),
									Random.Range(MinSpeed , MaxSpeed));
			
			table.Add("x", vPos.x );
			table.Add("y", vPos.y );
			table.Add("speed", vPos.z);
			table.Add("islocal", true);
			table.Add("easetype", EaseType );
			// iTween calls Play_iTween with the same index on this object when the move ends, so
			// the motion never stops by itself.
			table.Add("oncomplete", "Play_iTween");
			table.Add("oncompleteparams", Index);
			table.Add("oncompletetarget", this.gameObject);
			
			iTween.MoveTo(InstObjs[Index],table);
		
			// Hashtable.Add throws on a repeated key, so the table is dropped here and a new one
			// is built on the next call.
			table = null;
		
		}//end Play_iTween()
		
		
		
}//end Class
