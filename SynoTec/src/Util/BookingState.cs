/*
 * Three booking levels: None, Booking and InterBooking, numbered 0 to 2.
 */
namespace SynoTec.Util
{

	public enum BookingState
	{
		None,
		Booking,
		InterBooking,
	}
}
