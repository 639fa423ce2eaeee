// Replaces the Google Play Games plugin's real-time multiplayer client (PlayGamesPlatform.Instance.RealTime); plain stand-in for the service (the server is not rebuilt).
namespace GooglePlayGames.BasicApi.Multiplayer
{
    using System;
    using System.Collections.Generic;
    using GooglePlayGames.OurUtils;
    using UnityEngine;

    /// <summary>
    /// A real-time room on this machine: the local player ("p_0") plus the remote players the host joins
    /// (as automatch would find them, ids "p_1", "p_2"... in joining order). The room connects once
    /// minOpponents have joined, or its setup fails when the host says so.
    /// The game's messages go to the host (LastSent, SentCount); the host's messages reach the game as the
    /// remote player's. The listener's callbacks come on the next frame, as the plugin hands them to the
    /// game thread (PlayGamesHelperObject).
    /// </summary>
    public class RealTimeMultiplayerClient
    {
        public static RealTimeMultiplayerClient Instance = new RealTimeMultiplayerClient();

        private RealTimeMultiplayerListener mListener;
        private uint mMinOpponents;
        private uint mMaxOpponents;
        private uint mVariant;
        private bool mConnected;
        private int mLastId;
        private readonly List<Participant> mRoom = new List<Participant>();

        /// <summary>The last message the game sent to all, and how many it sent in this room.</summary>
        public byte[] LastSent { get; private set; }
        public int SentCount { get; private set; }

        /// <summary>Test hook: a new run has no room.</summary>
        public static void ResetStandIn()
        {
            Instance = new RealTimeMultiplayerClient();
        }

        // ---------- the game's side ----------

        public void CreateQuickGame(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener)
        {
            mListener = listener;
            mMinOpponents = minOpponents;
            mMaxOpponents = maxOpponents;
            mVariant = variant;
            mConnected = false;
            mLastId = 0;
            mRoom.Clear();
            LastSent = null;
            SentCount = 0;
            mRoom.Add(new Participant(PlayGamesPlatform.Instance.GetUserDisplayName(), "p_0"));
            Debug.Log("[GPGS] Quick game for variant " + variant + ": waiting for " + minOpponents + " opponents.");
            Post(l => l.OnRoomSetupProgress(20f));
        }

        public void SendMessageToAll(bool reliable, byte[] data)
        {
            if (!mConnected)
            {
                return;
            }
            LastSent = data;
            SentCount++;
        }

        /// <summary>Everyone in the connected room, the local player too, sorted by participant id.</summary>
        public List<Participant> GetConnectedParticipants()
        {
            List<Participant> list = mConnected ? new List<Participant>(mRoom) : new List<Participant>();
            list.Sort();
            return list;
        }

        public Participant GetSelf()
        {
            return mListener != null ? mRoom[0] : null;
        }

        public void LeaveRoom()
        {
            if (mListener == null)
            {
                return;
            }
            Debug.Log("[GPGS] Left the room.");
            Post(l => l.OnLeftRoom());
            Close();
        }

        // ---------- the host's side (the remote players and the server) ----------

        /// <summary>A remote player joins the room; false when there is no room or it is full.</summary>
        public bool Join(string name)
        {
            if (mListener == null || mRoom.Count - 1 >= mMaxOpponents)
            {
                return false;
            }
            Participant p = new Participant(name, "p_" + (++mLastId));
            mRoom.Add(p);
            if (!mConnected && mRoom.Count - 1 >= mMinOpponents)
            {
                mConnected = true;
                Debug.Log("[GPGS] Room connected (variant " + mVariant + ", " + (mRoom.Count - 1) + " opponents).");
                Post(l => l.OnRoomSetupProgress(100f));
                Post(l => l.OnRoomConnected(true));
            }
            else if (!mConnected)
            {
                float percent = 20f + 80f * (mRoom.Count - 1) / mMinOpponents;
                Post(l => l.OnRoomSetupProgress(percent));
            }
            return true;
        }

        /// <summary>A remote player's message reaches the game; false unless that player is in the connected room.</summary>
        public bool Send(string name, byte[] data)
        {
            Participant p = Remote(name);
            if (p == null || !mConnected)
            {
                return false;
            }
            Post(l => l.OnRealTimeMessageReceived(false, p.ParticipantId, data));
            return true;
        }

        /// <summary>A remote player leaves the room.</summary>
        public bool Leave(string name)
        {
            Participant p = Remote(name);
            if (p == null)
            {
                return false;
            }
            mRoom.Remove(p);
            if (mConnected)
            {
                Post(l => l.OnParticipantLeft(p));
            }
            return true;
        }

        /// <summary>The room's setup fails (no opponents found); false when there is no room being set up.</summary>
        public bool Fail()
        {
            if (mListener == null || mConnected)
            {
                return false;
            }
            Debug.Log("[GPGS] Room setup failed.");
            Post(l => l.OnRoomConnected(false));
            Close();
            return true;
        }

        /// <summary>The room in one line, for the host.</summary>
        public string Describe()
        {
            if (mListener == null)
            {
                return "no room";
            }
            List<string> names = new List<string>();
            foreach (Participant p in mRoom)
            {
                names.Add(p.DisplayName + " (" + p.ParticipantId + ")");
            }
            return (mConnected ? "connected" : "waiting for " + mMinOpponents + " opponents") + ", variant " + mVariant
                + ": " + string.Join(", ", names.ToArray()) + "; " + SentCount + " messages sent";
        }

        private Participant Remote(string name)
        {
            for (int i = 1; i < mRoom.Count; i++)
            {
                if (mRoom[i].DisplayName == name)
                {
                    return mRoom[i];
                }
            }
            return null;
        }

        private void Close()
        {
            mListener = null;
            mConnected = false;
            mRoom.Clear();
        }

        private void Post(Action<RealTimeMultiplayerListener> callback)
        {
            RealTimeMultiplayerListener listener = mListener;
            PlayGamesHelperObject.RunOnGameThread(() => callback(listener));
        }
    }
}
