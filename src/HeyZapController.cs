using UnityEngine;

/// <summary>
/// Passes on the ad network's report that an incentivized ad was watched to the end.
/// </summary>
public class HeyZapController : MonoBehaviour
{
	public delegate void RewardedAdFinishedAction ();
	public static event RewardedAdFinishedAction OnRewardedAdFinished;

	void Awake ()
	{
		HZIncentivizedAd.OnWatched += HandleOnWatched;
	}

	void OnDestroy ()
	{
		HZIncentivizedAd.OnWatched -= HandleOnWatched;
	}

	void HandleOnWatched (string tag)
	{
		if (OnRewardedAdFinished != null) {
			OnRewardedAdFinished ();
		}
	}
}
