/// <summary>
/// Inspectable.
/// </summary>
public interface IInspectable
{
	/// <summary>
	/// Takes no arguments, so the object being inspected supplies everything needed.
	/// </summary>
	void Inspect();
}
