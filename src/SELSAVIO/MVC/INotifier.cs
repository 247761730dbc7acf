/*
 * Declares the single method by which an object sends a notification onward.
 */
namespace SELSAVIO.MVC
{
	public interface INotifier
	{
		void SendNotification(INotification notification);
	}
}
