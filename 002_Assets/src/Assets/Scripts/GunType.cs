/// <summary>
/// Integer codes that tell the two gun kinds apart.
/// </summary>
public static class GunType
{
	public const int Machinegun = 1;
	public const int Shotgun = 2;
}
