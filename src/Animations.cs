/*
 * A named list of Apositions entries that grows one slot per AddAnimation call. The index that
 * AddAnimation returns is the one GetName accepts. GetAnimation returns the first entry with a
 * matching name, or null, and duplicate names are allowed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Animations
{
	private string _name;

	private Apositions[] _apositions;

	public int Count
	{
		get
		{
			return this._apositions.Length;
		}
	}

	public string name
	{
		get
		{
			return this._name;
		}
		set
		{
			this._name = value;
		}
	}

	public Apositions[] apositions
	{
		get
		{
			return this._apositions;
		}
		set
		{
			this._apositions = value;
		}
	}

	public Animations()
	{
		this._apositions = new Apositions[0];
	}

	public Animations(string name)
	{
		this._apositions = new Apositions[0];
		this._name = name;
	}

	/// <summary>
	/// Each call copies everything into a new array one longer, so n additions cost O(n²) copies;
	/// the returned index is the previous length.
	/// </summary>
	public int AddAnimation(string name)
	{
		Apositions[] grown = new Apositions[this._apositions.Length + 1];
		this._apositions.CopyTo(grown, 0);
		this._apositions = grown;
		this._apositions[this._apositions.Length - 1] = new Apositions(name);
		return this._apositions.Length - 1;
	}

	public Apositions GetAnimation(string name)
	{
		for (int i = 0; i < this.apositions.Length; i++)
		{
			if (this._apositions[i].name == name)
			{
				return this._apositions[i];
			}
		}
		return null;
	}

	public string GetName(int id)
	{
		return this._apositions[id].name;
	}
}
