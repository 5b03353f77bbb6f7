// Stand-in for the maker's SDK social service: the player is signed out; reported scores are kept locally.
using System;
using System.Collections.Generic;
using UnityEngine;

public class TGSocial
{
	public Action<Texture2D, string> onUpdatedSocialInformation;
	public readonly List<long> reportedScores = new List<long>();

	public virtual bool userIsLoggedIn => false;

	public virtual Texture2D GetUserAvatar() => null;

	public virtual string GetUserName() => string.Empty;

	public virtual TGSocialScore GetUserHighScore()
	{
		var best = new TGSocialScore();
		foreach (long s in reportedScores)
			best.score_number = Math.Max(best.score_number, s);
		return best;
	}

	public virtual void ReportScore(long score)
	{
		reportedScores.Add(score);
		Debug.Log("Social: signed out, score " + score + " kept locally");
	}

	public virtual void ShowLeaderboard() => Debug.Log("Social: signed out, no leaderboard");
}

// The player's best score; rank int.MaxValue means unranked.
public class TGSocialScore
{
	public long score_number;
	public int rank = int.MaxValue;
}
