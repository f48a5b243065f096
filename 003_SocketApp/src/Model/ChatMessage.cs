using GalaSoft.MvvmLight;

namespace SocketApp.Model
{
	/// <summary>
	/// A chat message and the player who wrote it. Message raises PropertyChanged as it is edited.
	/// </summary>
	public class ChatMessage : ObservableObject
	{
		private string _message;
		public string Message
		{
			get { return _message; }
			set { Set(() => Message, ref _message, value); }
		}

		private Player _player;
		public Player Player
		{
			get { return _player; }
			set { Set(() => Player, ref _player, value); }
		}
	}
}
