/// <summary>
/// One car of a race: model, skin index and driver name.
/// </summary>
public class CarInfo
{
	public CarModel model;
	public int skin;
	public string name;

	public CarInfo(CarModel model, int skin)
	{
		this.model = model;
		this.skin = skin;
	}
}
