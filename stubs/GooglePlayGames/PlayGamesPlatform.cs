// Stand-in for the Play Games service: there is no sign-in server here. Signing in always
// succeeds, and what each achievement received is kept for the host to read.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {

    public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
        public static PlayGamesPlatform Instance { get; private set; }

        public readonly Dictionary<string, double> progress = new Dictionary<string, double>();
        public readonly Dictionary<string, int> increments = new Dictionary<string, int>();
        public bool achievementsShown;
        bool signedIn;

        public ILocalUser localUser => this;
        public bool authenticated => signedIn;

        // Makes Play Games the active social platform.
        public static void Activate() {
            if (!(Social.Active is PlayGamesPlatform)) {
                Social.Active = Instance = new PlayGamesPlatform();
            }
        }

        public void Authenticate(Action<bool> callback) {
            signedIn = true;
            callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback) {
            this.progress[achievementID] = progress;
            callback(true);
        }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback) {
            increments[achievementID] = increments.GetValueOrDefault(achievementID) + steps;
            callback(true);
        }

        public void ShowAchievementsUI() {
            achievementsShown = true;
        }
    }
}

namespace GooglePlayGames.BasicApi {
}
