/// <summary>
/// Kind of an ADCVideoZone.
/// </summary>
public enum ADCVideoZoneType
{
	None,
	Interstitial,
	V4VC
}
