// Stand-in for the maker's SDK ads service: no ad network here; banners and interstitials only record their state, no rewarded video.
using System;
using UnityEngine;

public class TGAds
{
	public Action onRewardedCompleted;
	public bool bannerShown;
	public int interstitialsShown;

	public virtual void ShowBanner() => bannerShown = true;

	public virtual void HideBanner() => bannerShown = false;

	public virtual void ShowInterstitial() => interstitialsShown++;

	public virtual bool RewardedAvailable() => false;

	public virtual void ShowRewarded() => Debug.Log("Ads: no rewarded video available");
}
