/*
 * Reports achievements only when the caller passes auth as true. One method reports full progress
 * through Social, the other increments through the Play Games instance, and both ignore the
 * callback result.
 */
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.Analytics;


public static class Achievement {

    public static void unlockAchievement(string id, bool auth) {
        if (auth) {
            Social.ReportProgress(id, 100.0f, (bool success) =>
            {

            });
        }
    }

    public static void incrementAchivement(string id, bool auth, int amount = 1) {
        if (auth) {
            PlayGamesPlatform.Instance.IncrementAchievement(
            id, amount, (bool success) => {

            });
        }
    }
}
