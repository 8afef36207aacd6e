/*
 * An empty serializable class with only a constructor and no data.
 */
using System;

[Serializable]
public class AnimacionAtaque
{
	public AnimacionAtaque ()
	{
	}
}
