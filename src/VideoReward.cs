/*
 * Handles movie-reward callbacks whose vars hold a status int, a name and a point, in that order.
 * The status is cast to ADF_MovieStatus. Finished or failed playback restores portrait orientation
 * and reloads the movie. The reward is granted only after finished playback while
 * AdsManager.instance.MoviReward is true.
 */
using UnityEngine;
using System.Collections;

//VideoAds
public class VideoReward : MonoBehaviour {

	public void MovieRewardCallback(System.Collections.ArrayList vars) {

		int status = (int) vars[0];
		string name = (string) vars[1];
		string point = (string) vars[2];
		
		AdfurikunMovieRewardUtility.ADF_MovieStatus stats = 
			(AdfurikunMovieRewardUtility.ADF_MovieStatus) status;

		
		switch (stats) {
			
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.PrepareSuccess:
			break;
			
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.StartPlaying:

			break;
			
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.FinishedPlaying:
			
			//画面の向きを戻す
			Screen.orientation = ScreenOrientation.Portrait;

			if (AdsManager.instance.MoviReward == true) {

				Get_RewardItem ();

			}
			AdsManager.instance.ReloadMovie();
			break;
			
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.FailedPlaying:
			
			//画面の向きを戻す
			Screen.orientation = ScreenOrientation.Portrait;
			
			AdsManager.instance.ReloadMovie();
			break;
			
		default:
			break;
		}
	}

	/// <summary>
	/// The reward is clearing Lock_AdsVideoFlg on AppMainManager.
	/// </summary>
	void Get_RewardItem(){
		//　動画をみたら出るところ
		AppMainManager.Instance.Lock_AdsVideoFlg = false;
	}
}
