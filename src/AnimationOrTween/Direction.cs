/*
 * Play direction for animations and tweens, with reverse, toggle and forward values.
 */
using UnityEngine;

namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse		= -1,
		Toggle		=  0,
		Forward		=  1,
	}
}
