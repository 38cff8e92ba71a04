// Stand-in for the Adfurikun movie reward plug-in. No movie is fetched or played; each call is logged and answered as on a device with the movie ready.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdfurikunMovieRewardUtility : MonoBehaviour
{
	public enum ADF_MovieStatus
	{
		PrepareSuccess,
		StartPlaying,
		FinishedPlaying,
		FailedPlaying
	}

	[Serializable]
	public class MovieRewardConfig
	{
		public string androidAppID;
	}

	public MovieRewardConfig config = new MovieRewardConfig();

	private readonly HashSet<string> prepared = new HashSet<string>();
	private GameObject srcObject;

	/// <summary>
	/// The movie for appId is ready at once.
	/// </summary>
	public void initializeMovieReward(string appId)
	{
		prepared.Add(appId);
		Debug.Log("Adfurikun: movie prepared " + appId);
	}

	/// <summary>
	/// The object that receives MovieRewardCallback(ArrayList { (int)status, name, point }).
	/// </summary>
	public void setMovieRewardSrcObject(GameObject src)
	{
		srcObject = src;
	}

	public bool isPreparedMovieReward(string appId)
	{
		return prepared.Contains(appId);
	}

	/// <summary>
	/// Plays the prepared movie: StartPlaying is sent at once, FinishedPlaying on the next frame.
	/// A played movie is used up until initializeMovieReward is called again (the receiver does
	/// that on FinishedPlaying).
	/// </summary>
	public void playMovieReward(string appId)
	{
		if (!prepared.Contains(appId)) {
			Debug.Log("Adfurikun: no movie prepared " + appId);
			return;
		}
		prepared.Remove(appId);
		Debug.Log("Adfurikun: movie playing " + appId);
		sendStatus(ADF_MovieStatus.StartPlaying, appId);
		StartCoroutine(finishPlaying(appId));
	}

	private IEnumerator finishPlaying(string appId)
	{
		yield return null;
		Debug.Log("Adfurikun: movie finished " + appId);
		sendStatus(ADF_MovieStatus.FinishedPlaying, appId);
	}

	private void sendStatus(ADF_MovieStatus status, string appId)
	{
		if (srcObject == null)
			return;
		// name is the app ID that played; point is the reward for one watched movie.
		srcObject.SendMessage("MovieRewardCallback", new ArrayList { (int)status, appId, "1" });
	}
}
