using UnityEngine;

/// <summary>
/// Banner sizes; Empty means no banner, and MyFlurryManager.ShowBanner refuses it.
/// </summary>
public enum MyBannerSizeEnum
{
	Empty,
	Banner
}
