// Stand-in for Google Play Games' real-time multiplayer (GooglePlayGames.BasicApi.Multiplayer), a game
// server: written from the game's calls. RealTimeRelay is the client of a small relay on this machine's
// loopback (port: the setting INFINITE_TRAIN_RELAY_PORT, default 8381) that puts two game processes asking
// for the same room variant in one room and passes their messages; the first game that asks starts the
// relay in its own process when none answers. Callbacks come back on the game's frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using StandIn;

namespace GooglePlayGames.BasicApi.Multiplayer
{
	/// <summary>
	/// Empty here, unlike the real participant, which carries its id and display name.
	/// </summary>
	public class Participant
	{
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
		private TcpClient _connection;
		private StreamWriter _writer;
		private RealTimeMultiplayerListener _listener;

		private static int port
		{
			get
			{
				int value;
				return int.TryParse(Environment.GetEnvironmentVariable("INFINITE_TRAIN_RELAY_PORT"), out value) ? value : 8381;
			}
		}

		/// <summary>
		/// The opponent counts are ignored: the relay pairs exactly two games per room, where the
		/// real quick game can seat up to the given maximum.
		/// </summary>
		public void CreateQuickGame(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener)
		{
			LeaveRoom();
			_listener = listener;
			Engine.onDevice("Google Play Games: quick game, variant " + variant);
			try {
				_connection = connect();
			} catch (SocketException) {
				Engine.later(() => listener.OnRoomConnected(false));
				return;
			}
			_writer = new StreamWriter(_connection.GetStream(), new UTF8Encoding(false));
			_writer.AutoFlush = true;
			_writer.WriteLine("JOIN " + variant);
			TcpClient connection = _connection;
			Thread reader = new Thread(() => read(connection, listener));
			reader.IsBackground = true;
			reader.Start();
		}

		private static TcpClient connect()
		{
			try {
				return new TcpClient("localhost", port);
			} catch (SocketException) {
				// None answers: start one, unless the other game has just started its own; then join that.
				try {
					Relay.start(port);
				} catch (SocketException) {
				}
				return new TcpClient("localhost", port);
			}
		}

		private void read(TcpClient connection, RealTimeMultiplayerListener listener)
		{
			string peer = null;
			try {
				StreamReader reader = new StreamReader(connection.GetStream(), Encoding.UTF8);
				string line;
				while ((line = reader.ReadLine()) != null) {
					string[] words = line.Split(' ');
					if (words[0] == "ROOM") {
						peer = words[1];
						string[] peers = { peer };
						Engine.later(() => {
							listener.OnRoomSetupProgress(100f);
							listener.OnPeersConnected(peers);
							listener.OnRoomConnected(true);
						});
					} else if (words[0] == "MSG") {
						bool reliable = words[2] == "1";
						byte[] data = Convert.FromBase64String(words[3]);
						string sender = words[1];
						Engine.later(() => listener.OnRealTimeMessageReceived(reliable, sender, data));
					} else if (words[0] == "GONE") {
						break;
					}
				}
			} catch (IOException) {
			} catch (ObjectDisposedException) {
			}
			if (peer != null && connection == _connection) {
				string[] gone = { peer };
				Engine.later(() => listener.OnPeersDisconnected(gone));
			}
		}

		/// <summary>
		/// Unreliable messages travel the same TCP stream as reliable ones here, so none is lost or
		/// reordered; the flag is only passed along to the receiver.
		/// </summary>
		public void SendMessageToAll(bool reliable, byte[] data)
		{
			if (_writer == null) return;
			try {
				_writer.WriteLine("MSG " + (reliable ? "1" : "0") + " " + Convert.ToBase64String(data));
			} catch (IOException) {
			}
		}

		public void LeaveRoom()
		{
			RealTimeMultiplayerListener listener = _listener;
			TcpClient connection = _connection;
			_listener = null;
			_connection = null;
			_writer = null;
			if (connection == null) return;
			connection.Close();
			if (listener != null) Engine.later(() => listener.OnLeftRoom());
		}
	}

	// The relay: pairs two connections that join the same variant and passes lines between them.
	internal static class Relay
	{
		private static readonly Dictionary<string, Peer> _waiting = new Dictionary<string, Peer>();

		private class Peer
		{
			public TcpClient connection;
			public StreamWriter writer;
			public string id;
			public Peer other;
		}

		internal static void start(int port)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Thread accept = new Thread(() => {
				while (true) {
					TcpClient client = listener.AcceptTcpClient();
					Thread serve = new Thread(() => serveClient(client));
					serve.IsBackground = true;
					serve.Start();
				}
			});
			accept.IsBackground = true;
			accept.Start();
		}

		private static void serveClient(TcpClient client)
		{
			Peer me = new Peer();
			me.connection = client;
			me.id = "player-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			me.writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false));
			me.writer.AutoFlush = true;
			try {
				StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8);
				string line;
				while ((line = reader.ReadLine()) != null) {
					string[] words = line.Split(' ');
					if (words[0] == "JOIN") {
						lock (_waiting) {
							Peer other;
							if (_waiting.TryGetValue(words[1], out other) && other.connection.Connected) {
								_waiting.Remove(words[1]);
								me.other = other;
								other.other = me;
								send(other, "ROOM " + me.id);
								send(me, "ROOM " + other.id);
							} else {
								_waiting[words[1]] = me;
							}
						}
					} else if (words[0] == "MSG" && me.other != null) {
						send(me.other, "MSG " + me.id + " " + words[1] + " " + words[2]);
					}
				}
			} catch (IOException) {
			}
			lock (_waiting) {
				foreach (KeyValuePair<string, Peer> waiting in new List<KeyValuePair<string, Peer>>(_waiting)) {
					if (waiting.Value == me) _waiting.Remove(waiting.Key);
				}
			}
			if (me.other != null) send(me.other, "GONE");
			client.Close();
		}

		private static void send(Peer peer, string line)
		{
			try {
				lock (peer) peer.writer.WriteLine(line);
			} catch (IOException) {
			} catch (ObjectDisposedException) {
			}
		}
	}
}
