/*
 * Event data that carries the Player whose location changed.
 */
using System;
using SocketApp.Model;

namespace SocketApp.Services
{
	public class PlayerLocationUpdatedEventArgs : EventArgs
	{
		/// <summary>
		/// Assigned only in the constructor, so handlers cannot replace it.
		/// </summary>
		public Player Player { get; private set; }

		public PlayerLocationUpdatedEventArgs(Player player)
		{
			Player = player;
		}
	}
}
