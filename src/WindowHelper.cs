/// <summary>
/// Holds two static window methods, GetUnityWindow and SetWindowVisibility, whose calls have no
/// effect.
/// </summary>
public class WindowHelper
{
	public static void GetUnityWindow()
	{
	}

	public static void SetWindowVisibility(bool visible)
	{
	}
}
