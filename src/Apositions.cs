/*
 * A named, growable array of Apos samples. Add appends a sample by copying into an array one
 * longer and returns the new sample's index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Apositions
{
	private string _name;

	private Apos[] _positions;

	public Apos[] positions
	{
		get
		{
			return this._positions;
		}
		set
		{
			this._positions = value;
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

	/// <summary>
	/// The setter ignores its value; the count changes only through Add or by assigning positions.
	/// </summary>
	public int Count
	{
		get
		{
			return this._positions.Length;
		}
		set
		{
		}
	}

	public Apositions()
	{
		this._positions = new Apos[0];
	}

	public Apositions(string name)
	{
		this._positions = new Apos[0];
		this._name = name;
	}

	public int Add(Apos ap)
	{
		Apos[] grown = new Apos[this._positions.Length + 1];
		this._positions.CopyTo(grown, 0);
		this._positions = grown;
		this._positions[this._positions.Length - 1] = ap;
		return this._positions.Length - 1;
	}
}
