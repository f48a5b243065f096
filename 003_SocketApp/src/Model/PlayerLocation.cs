/*
 * Stores a player's position and heading as bindable values that notify observers when they
 * change.
 */
using GalaSoft.MvvmLight;

namespace SocketApp.Model
{
	public class PlayerLocation : ObservableObject
	{
		
		private double _x;
		public double X
		{
			get { return _x; }
			// MvvmLight's Set assigns and raises PropertyChanged only when the new value differs
			// from the current one.
			set { Set(() => X, ref _x, value); }
		}

		private double _y;
		public double Y
		{
			get { return _y; }
			set { Set(() => Y, ref _y, value); }
		}
		
		private double _angle;
		public double Angle
		{
			get { return _angle; }
			set { Set(() => Angle, ref _angle, value); }
		}
		
	}
}
