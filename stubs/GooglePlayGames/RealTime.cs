// Stand-in for the Google Play Games plugin's real-time multiplayer: a room of this device and one
// remote participant. Room callbacks go to the game's listener; what the game sends is kept in
// order for the host to read; the host hands the listener the remote side's messages through
// StandIn.Engine.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi.Multiplayer
{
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

    public class Participant
    {
        public string ParticipantId { get; internal set; }
        public string DisplayName { get; internal set; }
    }

    public class Invitation
    {
        public string InvitationId { get; internal set; }
        public Participant Inviter { get; internal set; }
    }

    public struct SentMessage
    {
        public byte[] data;
    }

    public class RealTimeMultiplayerClient
    {
        internal RealTimeMultiplayerListener listener;
        internal Participant self = new Participant { ParticipantId = "p_1" };
        internal Participant remote = new Participant { ParticipantId = "p_2", DisplayName = "Opponent" };
        public bool Connected { get; internal set; }
        public readonly List<SentMessage> Sent = new List<SentMessage>();
        public readonly List<string> Declined = new List<string>();

        /// <summary>The game asks for a room: the one it creates (its creator's id sorts first) or
        /// the one it is invited to (the inviter's does).</summary>
        void Join(RealTimeMultiplayerListener l, bool invited)
        {
            listener = l;
            asked = true;
            remoteLeft = false;
            self.ParticipantId = invited ? "p_2" : "p_1";
            remote.ParticipantId = invited ? "p_1" : "p_2";
        }

        /// <summary>Set while the room the game asked for has not connected yet.</summary>
        internal bool asked;
        internal bool remoteLeft;

        public void CreateQuickGame(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener l) { Join(l, false); }

        public void CreateWithInvitationScreen(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener l)
        {
            PlayGamesPlatform.Instance.ScreensShown.Add("Invitation");
            Join(l, false);
        }

        public void AcceptFromInbox(RealTimeMultiplayerListener l)
        {
            PlayGamesPlatform.Instance.ScreensShown.Add("Inbox");
            Join(l, true);
        }

        public void AcceptInvitation(string invitationId, RealTimeMultiplayerListener l) { Join(l, true); }
        public void DeclineInvitation(string invitationId) { Declined.Add(invitationId); }

        public List<Participant> GetConnectedParticipants()
        {
            self.DisplayName = PlayGamesPlatform.Instance.localUser.userName;
            return (remoteLeft ? new[] { self } : new[] { self, remote }).OrderBy(p => p.ParticipantId, StringComparer.Ordinal).ToList();
        }

        public Participant GetSelf() { return self; }

        public void SendMessage(bool reliable, string participantId, byte[] data)
        {
            if (Connected) Sent.Add(new SentMessage { data = data });
        }

        public void SendMessageToAll(bool reliable, byte[] data)
        {
            if (Connected) Sent.Add(new SentMessage { data = data });
        }

        public void LeaveRoom()
        {
            Connected = asked = false;
            listener?.OnLeftRoom();
        }
    }
}

namespace StandIn
{
    public static partial class Engine
    {
        static RealTimeMultiplayerClient Room { get { return PlayGamesPlatform.Instance.RealTime; } }

        /// <summary>Calls the game back as the plugin does, on the main thread: an exception is
        /// logged and the game goes on.</summary>
        static void Deliver(Action callback)
        {
            try { callback(); }
            catch (Exception e) { UnityEngine.Debug.LogException(e); }
        }

        /// <summary>Sets the participant ids of this device and of the remote side (the room orders
        /// participants by id) and the remote side's name.</summary>
        public static void SetParticipants(string selfId, string remoteId, string remoteName)
        {
            Room.self.ParticipantId = selfId;
            Room.remote.ParticipantId = remoteId;
            Room.remote.DisplayName = remoteName;
        }

        /// <summary>The remote player invites this device.</summary>
        public static void ReceiveInvitation(string invitationId, bool shouldAutoAccept)
        {
            var invitation = new Invitation { InvitationId = invitationId, Inviter = Room.remote };
            Deliver(() => PlayGamesPlatform.Instance.Configuration?.InvitationDelegate?.Invoke(invitation, shouldAutoAccept));
        }

        /// <summary>The room the game asked for is set up (or fails, as it does for a player who is
        /// not signed in); false when it asked for none since its last room.</summary>
        public static bool ConnectRoom(bool success = true)
        {
            if (!Room.asked) return false;
            Room.asked = false;
            success &= PlayGamesPlatform.Instance.localUser.authenticated;
            Deliver(() => Room.listener.OnRoomSetupProgress(50f));
            Room.Connected = success;
            if (success) Deliver(() => Room.listener.OnPeersConnected(new[] { Room.remote.ParticipantId }));
            Deliver(() => Room.listener.OnRoomConnected(success));
            return true;
        }

        /// <summary>Hands the game's listener a message from the remote side; false when the game is
        /// in no room with it.</summary>
        public static bool ReceiveMessage(byte[] data, bool reliable = false)
        {
            if (!Room.Connected) return false;
            Deliver(() => Room.listener.OnRealTimeMessageReceived(reliable, Room.remote.ParticipantId, data));
            return true;
        }

        /// <summary>The remote side leaves the room, which is then gone; false when the game is in no
        /// room with it.</summary>
        public static bool RemoteLeaves()
        {
            if (!Room.Connected) return false;
            Room.Connected = false;
            Room.remoteLeft = true;
            Deliver(() => Room.listener.OnParticipantLeft(Room.remote));
            Deliver(() => Room.listener.OnPeersDisconnected(new[] { Room.remote.ParticipantId }));
            return true;
        }
    }
}
