/// <summary>
/// The fighter's static input flags, set and read by JoystickEvent and LongTap.
/// </summary>
public static class Stick {
	public static bool movD, correrD, movI, correrI, movU, movUD, movUI, cubierto, cargando, salto, especial;
	public static string _currentDirection = "right";
}
