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
		bool flag = false;
		int num = 0;
		while (!flag && num < ac.Length)
		{
			if (ac[num].animation == an)
			{
				flag = true;
			}
			else
			{
				num++;
			}
		}
		if (flag)
		{
			return ac[num].action_time;
		}
		return 0f;
	}

	/// <summary>
	/// On a match this returns the stored name, which equals the argument, so it only tells whether
	/// the name is present (non-null) or not.
	/// </summary>
	public static string GetAnimation(AnimationPlay[] ac, string an)
	{
		bool flag = false;
		int num = 0;
		while (!flag && num < ac.Length)
		{
			if (ac[num].animation == an)
			{
				flag = true;
			}
			else
			{
				num++;
			}
		}
		if (flag)
		{
			return ac[num].animation;
		}
		return null;
	}

	public static AnimationPlay GetAnimationPlay(AnimationPlay[] ac, string an)
	{
		bool flag = false;
		int num = 0;
		while (!flag && num < ac.Length)
		{
			if (ac[num].animation == an)
			{
				flag = true;
			}
			else
			{
				num++;
			}
		}
		if (flag)
		{
			return ac[num];
		}
		return null;
	}

	public static int GetRandomAnimationByAccionDirection(AnimationPlay[] ats, AnimationPlay.ActionDirection ad)
	{
		int[] array = new int[ats.Length];
		int num = 0;
		for (int i = 0; i < ats.Length; i++)
		{
			if (ats[i].actionDirection == ad)
			{
				array[num] = i;
				num++;
			}
		}
		float value = UnityEngine.Random.value;
		// Rounding makes the first and last matches half as likely as the middle ones: with 3
		// matches, values below 0.25 pick index 0, values from 0.25 to 0.75 pick index 1, and
		// values above 0.75 pick index 2.
		int num2 = Mathf.RoundToInt(value * (float)(num - 1));
		return array[num2];
	}

	/// <summary>
	/// Indices come back in array order, trimmed to the number of matches; the result is an empty
	/// array when none match.
	/// </summary>
	public static int[] GetAnimationByAccionDirection(AnimationPlay[] ats, AnimationPlay.ActionDirection ad)
	{
		int[] array = new int[ats.Length];
		int num = 0;
		for (int i = 0; i < ats.Length; i++)
		{
			if (ats[i].actionDirection == ad)
			{
				array[num] = i;
				num++;
			}
		}
		int[] array2 = new int[num];
		for (int i = 0; i < num; i++)
		{
			array2[i] = array[i];
		}
		return array2;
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
