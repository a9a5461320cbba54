namespace CodeStage.AdvancedFPSCounter.Labels
{
	/// <summary>
	/// Allows to change anchor for the FPS counter label.
	/// </summary>
	public enum LabelAnchor : byte
	{
		/// <summary>
		/// Values follow declaration order from 0 and are not grouped by side, so reordering
		/// changes stored values.
		/// </summary>
		UpperLeft,
		UpperRight,
		LowerLeft,
		LowerRight,
		UpperCenter,
		LowerCenter
	}
}
