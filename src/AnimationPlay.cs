/*
 * A serializable record for one named animation clip, holding its blend value, action time,
 * duration and a direction tag, plus static helpers that search arrays of such records. The name
 * lookups scan the array in order and stop at the first entry whose animation string matches. They
 * return 0 or null when nothing matches. The direction helpers collect the indices of the entries
 * tagged with a given direction.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimationPlay
{
	public enum ActionDirection
	{
		CENTER,
		LEFT,
		RIGHT,
		BACK,
		NONE
	}

	public enum SwordHand
	{
		LEFT_HAND,
		RIGHT_HAND,
		HOME,
		NULL
	}

	public string animation;

	public float blending;

	public float action_time;

	public AnimationPlay.ActionDirection actionDirection;

	private float _duration;

	public float duration
	{
		get
		{
			return this._duration;
		}
		set
		{
			this._duration = value;
		}
	}

	/// <summary>
	/// A missing name returns 0, which looks the same as a clip whose action_time is 0.
	/// </summary>
	public static float GetTime(AnimationPlay[] ac, string an)
	{
		bool found = false;
		int index = 0;
		while (!found && index < ac.Length)
		{
			if (ac[index].animation == an)
			{
				found = true;
			}
			else
			{
				index++;
			}
		}
		if (found)
		{
			return ac[index].action_time;
		}
		return 0f;
	}

	/// <summary>
	/// On a match this returns the stored name, which equals the argument, so it only tells whether
	/// the name is present (non-null) or not.
	/// </summary>
	public static string GetAnimation(AnimationPlay[] ac, string an)
	{
		bool found = false;
		int index = 0;
		while (!found && index < ac.Length)
		{
			if (ac[index].animation == an)
			{
				found = true;
			}
			else
			{
				index++;
			}
		}
		if (found)
		{
			return ac[index].animation;
		}
		return null;
	}

	public static AnimationPlay GetAnimationPlay(AnimationPlay[] ac, string an)
	{
		bool found = false;
		int index = 0;
		while (!found && index < ac.Length)
		{
			if (ac[index].animation == an)
			{
				found = true;
			}
			else
			{
				index++;
			}
		}
		if (found)
		{
			return ac[index];
		}
		return null;
	}

	public static int GetRandomAnimationByAccionDirection(AnimationPlay[] ats, AnimationPlay.ActionDirection ad)
	{
		int[] matches = new int[ats.Length];
		int count = 0;
		for (int i = 0; i < ats.Length; i++)
		{
			if (ats[i].actionDirection == ad)
			{
				matches[count] = i;
				count++;
			}
		}
		float value = UnityEngine.Random.value;
		// Rounding makes the first and last matches half as likely as the middle ones: with 3
		// matches, values below 0.25 pick index 0, values from 0.25 to 0.75 pick index 1, and
		// values above 0.75 pick index 2.
		int pick = Mathf.RoundToInt(value * (count - 1));
		return matches[pick];
	}

	/// <summary>
	/// Indices come back in array order, trimmed to the number of matches; the result is an empty
	/// array when none match.
	/// </summary>
	public static int[] GetAnimationByAccionDirection(AnimationPlay[] ats, AnimationPlay.ActionDirection ad)
	{
		int[] matches = new int[ats.Length];
		int count = 0;
		for (int i = 0; i < ats.Length; i++)
		{
			if (ats[i].actionDirection == ad)
			{
				matches[count] = i;
				count++;
			}
		}
		int[] result = new int[count];
		for (int i = 0; i < count; i++)
		{
			result[i] = matches[i];
		}
		return result;
	}

	/// <summary>
	/// A member-by-member copy, so changing the copy's fields leaves this instance untouched.
	/// </summary>
	public AnimationPlay GetCopy()
	{
		AnimationPlay animationPlay = new AnimationPlay();
		animationPlay.animation = this.animation;
		animationPlay.actionDirection = this.actionDirection;
		animationPlay.action_time = this.action_time;
		animationPlay.blending = this.blending;
		animationPlay.duration = this.duration;
		return animationPlay;
	}
}
