/*
 * Checks that achievements reach Play Games only when the user is signed in, and that
 * GetCaptureCapabilitiesResponse reads its status and capabilities pointer from memory laid out by
 * hand.
 */
using System;
using System.Runtime.InteropServices;
using GooglePlayGames;
using GooglePlayGames.Native.PInvoke;
using UnityEngine;
using Xunit;

public class PlayGamesTests : EngineTest {

    /// <summary>
    /// Signed in, these give RUN 2 and TREES 1, so a second sighting of the same tree adds nothing,
    /// and unlock DEER and TRACKER.
    /// </summary>
    static void Sightings(LevelScene l) {
        l.player.gameObject.SendMessage("Step");
        l.player.gameObject.SendMessage("Step");
        GameObject tree = Scenes.Add<TreesAchivement>("Untagged").gameObject;
        tree.SendMessage("OnBecameVisible");
        tree.SendMessage("OnBecameVisible");
        Touch(l.player, l.deer);
        l.player.gameObject.SendMessage("OnTriggerEnter", l.trackerItem.GetComponent<Collider>());
    }

    [Fact]
    public void UnlocksAndIncrementsReachPlayGamesWhenSignedIn() {
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate(success => { });
        LevelScene l = Level();
        Sightings(l);
        EasterAchivement egg = Scenes.Add<EasterAchivement>("Untagged", e => e.transform.position = new Vector3(20, 0, 0));
        l.player.transform.position = new Vector3(15, 0, 0);
        Scenes.Run(0.1f);
        egg.gameObject.SendMessage("OnBecameVisible");
        Scenes.Run(0.1f);
        PlayGamesPlatform games = PlayGamesPlatform.Instance;
        // Seen from 5 units away the egg stays locked; from 1 unit it unlocks.
        Assert.False(games.progress.ContainsKey("ACHIEVEMENT_ID_PLACEHOLDER"));
        l.player.transform.position = new Vector3(19, 0, 0);
        Scenes.Run(0.1f);
        Assert.Equal(100, games.progress["ACHIEVEMENT_ID_PLACEHOLDER"]);
        foreach (string id in new[] { "RIDING", "DEER", "TRACKER" }) {
            Assert.Equal(100, games.progress["ACHIEVEMENT_ID_" + id]);
        }
        Assert.Equal(2, games.increments["ACHIEVEMENT_ID_RUN"]);
        Assert.Equal(1, games.increments["ACHIEVEMENT_ID_TREES"]);
    }

    [Fact]
    public void NothingReachesPlayGamesWhenNotSignedIn() {
        PlayGamesPlatform.Activate();
        Sightings(Level());
        Assert.Empty(PlayGamesPlatform.Instance.progress);
        Assert.Empty(PlayGamesPlatform.Instance.increments);
    }

    // A response as the native library lays it out: its status, then its capabilities' pointer.
    static GetCaptureCapabilitiesResponse Response(int status, IntPtr capabilities) {
        // The status goes at offset 0 and the pointer at IntPtr.Size, one slot each on either
        // pointer width.
        IntPtr response = Marshal.AllocHGlobal(2 * IntPtr.Size);
        Marshal.WriteInt32(response, status);
        Marshal.WriteIntPtr(response, IntPtr.Size, capabilities);
        return GetCaptureCapabilitiesResponse.FromPointer(response);
    }

    [Fact]
    public void CaptureCapabilitiesResponseGivesItsStatusAndCapabilities() {
        Assert.Null(GetCaptureCapabilitiesResponse.FromPointer(IntPtr.Zero));
        using (GetCaptureCapabilitiesResponse response = Response(2, (IntPtr)64)) {
            Assert.Equal(2, (int)response.GetStatus());
            // Status 2 counts as success while 0 and -1 do not; a zero pointer gives no data.
            Assert.True(response.RequestSucceeded());
            Assert.Equal((IntPtr)64, response.GetData().SelfPtr().Handle);
        }
        using (GetCaptureCapabilitiesResponse response = Response(0, IntPtr.Zero)) {
            Assert.False(response.RequestSucceeded());
            Assert.Null(response.GetData());
        }
        using (GetCaptureCapabilitiesResponse response = Response(-1, IntPtr.Zero)) {
            Assert.False(response.RequestSucceeded());
        }
    }
}
