/// <summary>
/// Usable.
/// </summary>
public interface IUsable
{
	/// <summary>
	/// Takes no arguments, so all the data for using an object lives on the object.
	/// </summary>
	void Use();
}
