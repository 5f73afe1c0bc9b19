/// <summary>
/// Static counter shared by all code without an instance; it starts at zero.
/// </summary>
public class Data{

	public static int firstPlay;
}
