/*
 * Holds the latest progress text. Each assignment to Message stores the value and then raises
 * OnNewMessage with it when a handler is attached.
 */
namespace RMDataServiceLibrary.DataServiceAPI
{
	public class MessageString
	{
		public delegate void RaisePropertyChangeEvent(string message);
		public event RaisePropertyChangeEvent OnNewMessage;

		private string _message = string.Empty;
		public string Message
		{
			get { return _message; }
			set
			{
				_message = value;
				if (OnNewMessage != null) OnNewMessage(_message);
			}
		}
	}
}
