using UnityEngine;

namespace ChartboostSDK
{
	/// <summary>
	/// Numbers are fixed SDK error codes; 7 is not used, so never renumber these.
	/// </summary>
	public enum CBImpressionError : int
	{
		Internal = 0,
		InternetUnavailable = 1,
		TooManyConnections = 2,
		WrongOrientation = 3,
		FirstSessionInterstitialsDisabled = 4,
		NetworkFailure = 5,
		NoAdFound = 6,
		// impression id already has an activity running
		ImpressionAlreadyVisible = 8,
		// Unity specific error for no activity to host overlay UI
		NoHostActivity = 9,
		UserCancellation = 10,
		InvalidLocation = 11,
		VideoUnAvailable = 12,
		VideoIdMissing = 13,
		ErrorPlayingVideo = 14,
		InvalidResponse = 15,
		AssetsDownloadFailure = 16,
		ErrorCreatingView = 17,
		ErrorDisplayingView = 18,
	}

	/// <summary>
	/// Starts at 1 with no zero member, so default(CBLevelType) matches no named value.
	/// </summary>
	public enum CBLevelType : int
	{
		HIGHEST_LEVEL_REACHED = 1,
		CURRENT_AREA = 2,
		CHARACTER_LEVEL = 3,
		OTHER_SEQUENTIAL = 4,
		OTHER_NONSEQUENTIAL = 5,
	}
}
