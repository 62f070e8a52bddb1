/// <summary>
/// Something the back button closes; EscapeButtonHandler calls the most recently registered one.
/// </summary>
public interface IEscapeBackable
{
	void EscapeButtonAction();
}
