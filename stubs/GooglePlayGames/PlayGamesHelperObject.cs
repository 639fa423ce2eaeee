// Replaces the Google Play Games plugin's OurUtils.PlayGamesHelperObject; plain stand-in: the service's answers reach the game on its next frame, as the plugin hands them to the game thread.
namespace GooglePlayGames.OurUtils
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class PlayGamesHelperObject : MonoBehaviour
    {
        private static PlayGamesHelperObject instance;
        private readonly List<Action> queue = new List<Action>();

        /// <summary>Runs the action in the helper's next Update.</summary>
        public static void RunOnGameThread(Action action)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("PlayGames_QueueRunner");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<PlayGamesHelperObject>();
            }
            instance.queue.Add(action);
        }

        void Update()
        {
            List<Action> run = new List<Action>(queue);
            queue.Clear();
            foreach (Action action in run)
            {
                action();
            }
        }
    }
}
