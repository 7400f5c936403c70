/*
 * Declares the option and result enums for leaderboard queries, repeating notifications, picking
 * images and videos, video playback, sharing, toasts, the Twitter composer and web view controls.
 * None of them sets explicit values, so each member's value is its zero-based position.
 */
using System;

namespace VoxelBusters.NativePlugins
{
	[Serializable]
	public enum eLeaderboardPageDirection
	{
		NEXT,
		PREVIOUS
	}

	[Serializable]
	public enum eLeaderboardTimeScope
	{
		TODAY,
		WEEK,
		ALL_TIME
	}

	[Serializable]
	public enum eLeaderboardUserScope
	{
		GLOBAL,
		FRIENDS_ONLY
	}

	public enum eNotificationRepeatInterval
	{
		/// <summary>
		/// NONE is 0, so it is the value of any interval that is never assigned.
		/// </summary>
		NONE,
		MINUTE,
		HOUR,
		DAY,
		WEEK,
		MONTH,
		YEAR
	}

	public enum ePickImageFinishReason
	{
		SELECTED,
		CANCELLED,
		FAILED
	}

	public enum ePickVideoFinishReason
	{
		SELECTED,
		CANCELLED,
		FAILED
	}

	public enum ePlayVideoFinishReason
	{
		PLAYBACK_ENDED,
		PLAYBACK_ERROR,
		USER_EXITED
	}

	public enum eShareOptions
	{
		/// <summary>
		/// UNDEFINED is 0, the default value of an unassigned field.
		/// </summary>
		UNDEFINED,
		MESSAGE,
		MAIL,
		FB,
		TWITTER,
		WHATSAPP
	}

	public enum eShareResult
	{
		CLOSED
	}

	public enum eToastMessageLength
	{
		SHORT,
		LONG
	}

	public enum eTwitterComposerResult
	{
		CANCELLED,
		DONE
	}

	public enum eWebviewControlType
	{
		NO_CONTROLS,
		CLOSE_BUTTON,
		TOOLBAR
	}
}
