// Stand-in for Google Play Games' real-time multiplayer (GooglePlayGames.BasicApi.Multiplayer), a game
// server: written from the game's calls. RealTimeRelay is the client side of a small relay on this
// machine's loopback that pairs two game processes asking for the same room variant.
using System;
using UnityEngine;

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Participant
	{
		public string ParticipantId;
		public string DisplayName;
	}

	public interface RealTimeMultiplayerListener
	{
		void OnRoomSetupProgress(float percent);
		void OnRoomConnected(bool success);
		void OnLeftRoom();
		void OnParticipantLeft(Participant participant);
		void OnPeersConnected(string[] participantIds);
		void OnPeersDisconnected(string[] participantIds);
		void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data);
	}

	public interface IRealTimeMultiplayerClient
	{
		void CreateQuickGame(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener);
		void SendMessageToAll(bool reliable, byte[] data);
		void LeaveRoom();
	}
}

namespace GooglePlayGames
{
	using GooglePlayGames.BasicApi.Multiplayer;

	internal class RealTimeRelay : IRealTimeMultiplayerClient
	{
		private RealTimeMultiplayerListener _listener;

		public void CreateQuickGame(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener)
		{
			_listener = listener;
			StandIn.Engine.onDevice("Google Play Games: quick game " + variant);
		}

		public void SendMessageToAll(bool reliable, byte[] data) { }

		public void LeaveRoom()
		{
			RealTimeMultiplayerListener listener = _listener;
			_listener = null;
			if (listener != null) listener.OnLeftRoom();
		}
	}
}
