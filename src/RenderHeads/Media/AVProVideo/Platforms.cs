using System;
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
	/// <summary>
	/// Video mapping type
	/// </summary>
	public enum VideoMapping
	{
		Unknown,					// Unknown mapping
		Normal,						// Regular flat video
		EquiRectangular360,			// 360 video (equirectangular)
		EquiRectangular180,			// 180 video (equirectangular)
		CubeMap3x2,					// 360 video (cubemapped layed out 3x2)
	};

	public static class Android
	{
		public enum VideoApi
		{
			/// <summary>
			/// Values start at 1, so 0 is not a valid VideoApi. Keep the numbers if the API choice
			/// is stored as an int.
			/// </summary>
			MediaPlayer = 1,
			ExoPlayer = 2,
		};
	}

	public static class WebGL
	{
		public enum ExternalLibrary
		{
			None,
			DashJs,
			HlsJs,
			Custom,
		};
	}

	/// <summary>
	/// Serializable, so Unity can store TimeRange values in serialized fields.
	/// </summary>
	[Serializable]
	public struct TimeRange
	{
		public float startTime;
		public float duration;
	}
}
