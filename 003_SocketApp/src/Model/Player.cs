using GalaSoft.MvvmLight;

namespace SocketApp.Model
{
	/// <summary>
	/// A player of the chat. Name raises PropertyChanged, since it can arrive after the player is
	/// handed to the view.
	/// </summary>
	public class Player : ObservableObject
	{
		private string _name;
		public string Name
		{
			get { return _name; }
			set { Set(() => Name, ref _name, value); }
		}
	}
}
