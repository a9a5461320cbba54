using UnityEngine;

namespace CodeStage.AdvancedFPSCounter
{
	/// <summary>
	/// Normal/Warning/Critical levels for FPS.
	/// </summary>
	public enum FPSLevel : byte
	{
		/// <summary>
		/// Everything is fine (green/good text color).
		/// </summary>
		Normal = 0,
		/// <summary>
		/// FPS dropped below warning level (yellow/negative text color).
		/// </summary>
		Warning,
		/// <summary>
		/// FPS is dangerously/critically low (red/negative text color).
		/// </summary>
		Critical
	}

	/// <summary>
	/// Sets the way counter works.
	/// </summary>
	public enum OperationMode : byte
	{
		/// <summary>
		/// Performance test meters are not updated, attached counter is hidden.
		/// </summary>
		Disabled = 0,
		/// <summary>
		/// Performance test meters are updated, attached counter is hidden.
		/// </summary>
		Background,
		/// <summary>
		/// Performance test meters are updated, attached counter is updated and shown.
		/// </summary>
		Normal
	}
}
