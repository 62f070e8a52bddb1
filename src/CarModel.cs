/// <summary>
/// Car models in menu order; the last four are the additional cars "AdditionalCar6" to "AdditionalCar9".
/// </summary>
public enum CarModel
{
	Blaze,
	Bullet,
	R18,
	Sunstorm,
	Tsunami,
	Vice,
	BarrierXT,
	Zentri303,
	Sentinel505,
	Dragonfly
}
