using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
	/// <summary>
	/// Stereo packing format
	/// </summary>
	public enum StereoPacking
	{
		/// <summary>
		/// None is value 0, so a default StereoPacking means no stereo packing.
		/// </summary>
		None,					// Not stereo packed
		TopBottom,				// Stereo is packed top/bottom (left/right)
		LeftRight,				// Stereo is packed left/right (left/right)
		CustomUV,				// Stereo is packed custom left/right UV coordinates
	};

	/// <summary>
	/// Alpha packing format
	/// </summary>
	public enum AlphaPacking
	{
		/// <summary>
		/// None is value 0, so a default AlphaPacking means no alpha packing.
		/// </summary>
		None,					// Not alpha packed
		TopBottom,				// Alpha is packed top/bottom (alpha on bottom)
		LeftRight,				// Alpha is packed left/right (alpha on right)
	};

	/// <summary>
	/// Orientation of video
	/// </summary>
	public enum Orientation
	{
		Landscape,				// Normal
		LandscapeFlipped,		// Upside down
		Portrait,				// Rotated 90 degrees counter clockwise
		PortraitFlipped,		// Rotated 90 degrees clockwise
	};

	/// <summary>
	/// Stereo eyes
	/// </summary>
	public enum StereoEye
	{
		/// <summary>
		/// These values are explicit, from 0 to 2. Keep them if an eye is stored or passed as an
		/// int.
		/// </summary>
		Both	= 0,			// Both left and right eyes rendered
		Left	= 1,			// Left eye only
		Right	= 2,			// Right eye only
	};

	/// <summary>
	/// Video file format
	/// </summary>
	public enum FileFormat
	{
		Unknown,		// Unknown file format
		HLS,			// HTTP Live Streaming (HLS) adaptive format
		DASH,			// Dynamic Adaptive Streaming over HTTP (DASH) adaptive format
		SmoothStreaming,// Microsoft Smooth Streaming (SmoothStreaming) adaptive format
	};

	/// <summary>
	/// Error code/reason
	/// </summary>
	public enum ErrorCode
	{
		/// <summary>
		/// Codes step by 100. None must stay 0 so that a default ErrorCode means no error.
		/// </summary>
		None		= 0,		// No error
		LoadFailed	= 100,		// Failed to load video, possibly invalid filename or read failure
		DecodeFailed= 200,		// Video cannot be decoded
	};
}
