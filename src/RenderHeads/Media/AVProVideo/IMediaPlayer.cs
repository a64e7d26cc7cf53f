namespace RenderHeads.Media.AVProVideo
{
	/// <summary>
	/// Per-platform player contract. As interface members, OnEnable, Update and Render must be
	/// reachable through IMediaPlayer on every implementation.
	/// </summary>
	public interface IMediaPlayer
	{
		// Functionality required for all platforms
		void OnEnable();                // Called when the monobehaviour component is enabled
		/// <summary>
		/// Update and Render take no arguments and return nothing, so any per-frame state must live
		/// in the implementing object.
		/// </summary>
		void Update();
		void Render();
	}

	/// <summary>
	/// Interface for a producer of video/audio/metadata samples
	/// </summary>
	public interface IMediaProducer
	{
		/// <summary>
		/// Get the number of video textures available
		/// </summary>
		/// <returns>Number of textures</returns>
		int GetTextureCount();
		/// <summary>
		/// Get the video texture at the index
		/// </summary>
		/// <param name="index">The index</param>
		/// <returns>A Texture the size of the video frame</returns>
		UnityEngine.Texture GetTexture(int index = 0);

		/// <summary>
		/// Gets the number of potentially unique frames presented
		/// </summary>
		/// <returns>Number of texture frames</returns>
		int GetTextureFrameCount();

		/// <summary>
		/// Returns true if this implementation returns true from GetTextureFrameCount()
		/// </summary>
		/// <returns>Returns true if supported</returns>
		bool SupportsTextureFrameCount();

		/// <summary>
		/// Returns the MediaPlayer timestamp for the current texture
		/// </summary>
		/// <returns>MediaPlayer timestamp</returns>
		long GetTextureTimeStamp();

		/// <summary>
		/// True when the texture from GetTexture has to be flipped vertically before display.
		/// </summary>
		bool RequiresVerticalFlip();
	}

	/// <summary>
	/// Interface for VOD subtitle support
	/// </summary>
	public interface IMediaSubtitles
	{
		/// <summary>
		/// Loads external subtitles from a string
		/// </summary>
		/// <param name="data">The contents of the file</param>
		/// <returns>If successful</returns>
		bool LoadSubtitlesSRT(string data);

		/// <summary>
		/// Gets the current subtitle index
		/// </summary>
		/// <returns>The index of the subtitle</returns>
		int GetSubtitleIndex();

		/// <summary>
		/// Gets the text of the current subtitle
		/// </summary>
		/// <returns>Subtitle text</returns>
		string GetSubtitleText();
	}
}
