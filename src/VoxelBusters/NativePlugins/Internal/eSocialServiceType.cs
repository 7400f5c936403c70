/*
 * Lists social service kinds; ALL is its own value, 2, not a combination of the other two.
 */
using UnityEngine;

#pragma warning disable 0414

namespace VoxelBusters.NativePlugins.Internal
{
	public enum eSocialServiceType
	{
		TWITTER,
		FB,
		ALL
	}
}
