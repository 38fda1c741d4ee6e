/*
 * Vehicle types; Car is the only one and the zero default.
 */
namespace ParkingGame.Gameplay
{
	public enum VehicleType
	{
		Car
	}
}
