/*
 * Water rendering quality levels, where a higher value means higher quality.
 */
using UnityEngine;

namespace UnityStandardAssets.Water
{
    public enum WaterQuality {
	High = 2,
	Medium = 1,
	Low = 0
}
}
