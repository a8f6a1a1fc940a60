/*
 * Drives the game through typed actions, each test on a fresh scene, and checks the visible
 * results: texts, the last clip played, sound play counts, positions and whether the player can
 * move. Helpers read these back from objects found by name. Timing checks count in 0.02 s frames,
 * so a wait just short of a threshold followed by a short wait brackets the moment a delayed event
 * is expected.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

// The scripts share statics, so the tests run one at a time, each on a fresh scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// xUnit makes a new instance for every test, so each test starts from Build's fresh scene at
    /// time 0.
    /// </summary>
    public JobTests() => GameScene.Build();

    static void Play(params string[] actions)
    {
        // Act's replies are ignored; the tests check the scene's state instead.
        foreach (var action in actions) GameScene.Act(action);
    }

    static GameObject Find(string name) => Engine.Find(name);
    /// <summary>
    /// These helpers throw once the named object is destroyed, because Find then returns null.
    /// </summary>
    static string Clip(string name) => Find(name).GetComponent<Animation>().lastClip;
    static string Text(string name) => Find(name).GetComponent<Text>().text;
    static int Plays(string name) => Find(name).GetComponent<AudioSource>().playCount;
    static bool CanMove => GameScene.CanMove;
    static Vector3 At => GameScene.Player.transform.position;

    [Fact]
    public void StoryTriggerSetsDialogueThenPopsUpObjectiveOnce()
    {
        // The player starts at the origin, 2 units from Trigger0 and outside touch range; walking
        // onto it sets the distance to 0, so the trigger fires in that frame.
        Play("walk Trigger0");
        Assert.Equal("Where am I? I need to get out of here!", Text("DialogueText"));
        Assert.Equal("TextFadeIn", Clip("DialogueText"));
        Assert.Equal("Chapter 1 - The endless cave", Text("ObjectiveText"));
        Assert.Null(Find("Trigger0"));
        // The 5.9 s and 0.1 s waits bracket the expected objective popup at about six seconds
        // after the trigger.
        Play("wait 5.9");
        Assert.Equal(0, Plays("objectivepopupSFX"));
        Play("wait 0.1");
        Assert.Equal(1, Plays("objectivepopupSFX"));
        Assert.True(Find("ObjectiveText").activeSelf);
        Assert.Equal("TextFadeIn", Clip("ObjectiveText"));
        Assert.Equal("TextFadeOut", Clip("DialogueText"));
        // Eight more seconds should fade the objective out without a second popup sound.
        Play("wait 8");
        Assert.Equal("TextFadeOut", Clip("ObjectiveText"));
        Assert.Equal(1, Plays("objectivepopupSFX"));
    }

    [Fact]
    public void FallingIntoTheHoleFreezesThePlayerASecondLater()
    {
        // Trigger6 at (-4, 0, 48) is the hole: the death sounds are expected at once, but the
        // freeze only one second later.
        Play("walk Trigger6");
        Assert.Equal("ImageFadeIn", Clip("BlackScreen"));
        Assert.Equal(1, Plays("humanscream02"));
        Assert.Equal(1, Plays("monsterscream01"));
        Assert.True(Monster.instance.playerDied);
        Assert.True(CanMove);
        Play("wait 1");
        Assert.False(CanMove);
    }

    [Fact]
    public void Chapter2StartsEightSecondsAfterDeath()
    {
        // The 7.9 s and 0.1 s waits bracket chapter 2's start at eight seconds, when the player
        // should stand at StartPos, (0, -20, 0).
        Play("walk Trigger6", "wait 7.9");
        Assert.False(Find("HoleColliders").activeSelf);
        Play("wait 0.1");
        Assert.True(Find("HoleColliders").activeSelf);
        Assert.Equal(Find("StartPos").transform.position, At);
        Assert.Equal("BlackScreenStartAnimation", Clip("BlackScreen"));
        Assert.False(CanMove);
        Play("wait 2.1");
        Assert.True(CanMove);
    }

    [Fact]
    public void FlashlightTogglesOnlyAfterThePickup()
    {
        // Before the pickup, hasFlashlight is false, so f leaves the light hidden.
        Play("press f");
        Assert.False(Find("FlashlightLight").activeSelf);
        // Standing on the pickup makes the ray length 0, inside its range, so looking at it shows
        // the prompt.
        Play("walk FlashlightPickup", "look FlashlightPickup");
        Assert.True(Find("FlashlightPickupPrompt").activeSelf);
        Play("press e");
        Assert.Equal("Acquired Flashlight. Press F to toggle it on and off", Text("ObjectiveText"));
        Assert.Equal("TextFadeIn", Clip("ObjectiveText"));
        Assert.Null(Find("FlashlightPickup"));
        Play("press f");
        Assert.True(Find("FlashlightLight").activeSelf);
        Play("press f");
        Assert.False(Find("FlashlightLight").activeSelf);
    }

    [Fact]
    public void NoteOpensOnOneEAndClosesOnTheNext()
    {
        Play("walk Note1", "look Note1");
        Assert.True(Find("Note1Prompt").activeSelf);
        Play("press e", "wait 0.1");
        Assert.Equal(1, Plays("pageTurnSFX"));
        Assert.True(Find("NoteUI1").activeSelf);
        Assert.False(Find("NoteUI0").activeSelf);
        Assert.Equal("ImageFadeIn", Clip("NoteUI1"));
        Assert.False(CanMove);
        Assert.False(Find("Note1Prompt").activeSelf);
        Play("press e");
        Assert.Equal(2, Plays("pageTurnSFX"));
        Assert.False(Find("NoteUI1").activeSelf);
        Assert.True(CanMove);
    }

    [Fact]
    public void ElevatorRidesBehindABlackScreenIgnoresEscapeAndRidesAgain()
    {
        // ElevatorPos is (0, 0, 30); after the 12 s ride the player should stand there and stay
        // frozen until 0.1 s later.
        Play("walk Elevator", "look Elevator", "press e");
        Assert.Equal(1, Plays("elevatorSFX"));
        Assert.Equal("ImageFadeIn", Clip("BlackScreen"));
        Assert.False(CanMove);
        // Escape is ignored while ElevatorIsMoving is true, so the pause menu stays hidden.
        Play("press escape");
        Assert.False(Find("PauseMenu").activeSelf);
        Play("wait 12");
        Assert.Equal(Find("ElevatorPos").transform.position, At);
        Assert.Equal("ImageFadeOut", Clip("BlackScreen"));
        Assert.False(CanMove);
        Play("wait 0.1");
        Assert.True(CanMove);
        // No look is needed the second time: the pointer still names Elevator, and walking back
        // from z 30 to z 12 brings the distance to 0.
        Play("walk Elevator", "press e");
        Assert.Equal(2, Plays("elevatorSFX"));
    }

    [Fact]
    public void FuseWakesTheMonsterWhichCatchesAPlayerWhoStays()
    {
        // One frame of 0.02 s after e is enough for the fuse's effects to be checked.
        Play("walk Fuse", "look Fuse", "press e", "wait 0.02");
        Assert.Equal(1, Plays("monsterscream01"));
        Assert.Null(Find("Fuse"));
        Assert.False(Find("HoleBlock").activeSelf);
        Assert.Equal("What is that sound?! Oh no! I have to jump in the hole!", Text("DialogueText"));
        Assert.Equal("TextFadeIn", Clip("DialogueText"));
        Assert.Equal(0.5f, Find("CaveAmbience").GetComponent<AudioSource>().volume);
        Assert.True(Find("MonsterModel").activeSelf);
        Assert.True(Find("Monster").GetComponent<BoxCollider>().enabled);
        // The monster starts at (11, 0, 51). After 3.5 s, 0.5 s past its 3 s wait, x and z should
        // both have dropped as it heads for the fuse at (0, 0, 46).
        var start = Find("Monster").transform.position;
        Play("wait 3.5");
        Assert.Equal(1, Plays("objectivepopupSFX"));
        var moved = Find("Monster").transform.position;
        Assert.True(moved.x < start.x && moved.z < start.z);
        // This makes roughly 4.8 s since the pickup, so the attack clip, the screams and the
        // freeze are expected by now.
        Play("wait 1.3");
        Assert.Equal("attck01", Find("MonsterModel").GetComponent<Animator>().lastClip);
        Assert.Equal("ImageFadeIn", Clip("BlackScreen"));
        Assert.Equal(1, Plays("monsterscream02"));
        Assert.Equal(1, Plays("humanscream01"));
        Assert.False(CanMove);
        Assert.True(Monster.instance.playerDied);
        // The monster object should be gone 2.3 s later; 5.7 s after that, eight seconds in all,
        // chapter 2 should put the player at StartPos.
        Play("wait 2.3");
        Assert.Null(Find("Monster"));
        Play("wait 5.7");
        Assert.Equal(Find("StartPos").transform.position, At);
    }

    [Fact]
    public void WrenchShowsTrigger8AndTheRepairObjective()
    {
        Play("walk Trigger8");
        Assert.Equal("", Text("DialogueText"));
        Play("walk Wrench", "look Wrench", "press e");
        Assert.True(WrenchInteract.instance.hasWrench);
        Assert.True(Find("Trigger8").activeSelf);
        Assert.Equal("Great! Now I can repair the elevator and get to the radio.", Text("DialogueText"));
        Assert.Equal("TextFadeIn", Clip("DialogueText"));
        Assert.Equal("Repair the elevator", Text("ObjectiveText"));
        Assert.Null(Find("Wrench"));
        Play("wait 4");
        Assert.Equal(1, Plays("objectivepopupSFX"));
        // Once the wrench has shown Trigger8, stepping on it should set the radio objective.
        Play("walk Trigger8");
        Assert.Equal("Objective : Repair the radio", Text("ObjectiveText"));
    }

    [Fact]
    public void BrokenElevatorRunsOnceAndOnlyWithTheWrench()
    {
        // Without the wrench, e at the broken elevator is expected to leave its prompt hidden and
        // play no sound.
        Play("walk BrokenElevator", "look BrokenElevator", "press e");
        Assert.False(Find("BrokenElevatorPrompt").activeSelf);
        Assert.Equal(0, Plays("elevatorSFX"));
        Play("walk Wrench", "look Wrench", "press e", "walk BrokenElevator", "look BrokenElevator");
        Assert.True(Find("BrokenElevatorPrompt").activeSelf);
        Play("press e");
        Assert.True(Find("BrokenElevator2").activeSelf);
        Assert.False(CanMove);
        Assert.Equal("ImageFadeIn", Clip("BlackScreen"));
        Assert.Equal(1, Plays("elevatorSFX"));
        Play("wait 12");
        // BrokenElevatorPos is (4, 0, 44), back on chapter 1's level.
        Assert.Equal(Find("BrokenElevatorPos").transform.position, At);
        Assert.Equal("ImageFadeOut", Clip("BlackScreen"));
        Play("wait 0.1");
        Assert.True(CanMove);
        Assert.False(ElevatorMoving.ElevatorIsMoving);
        // A second e at the same spot plays nothing more, so the ride happens only once.
        Play("walk BrokenElevator", "press e");
        Assert.Equal(1, Plays("elevatorSFX"));
    }

    [Fact]
    public void PauseMenuFreesTheCursorAndResumeHidesIt()
    {
        // Engine.Reset had locked and hidden the cursor; escape should unlock it, show it and show
        // the menu.
        Play("press escape");
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);
        Assert.True(Find("PauseMenu").activeSelf);
        Assert.False(CanMove);
        // The resume action is refused unless the menu is showing, which it is here.
        Play("resume");
        Assert.False(Cursor.visible);
        Assert.False(Find("PauseMenu").activeSelf);
        Assert.True(CanMove);
    }

    [Fact]
    public void PromptsFollowTheDistanceToWhatThePlayerLooksAt()
    {
        Play("walk Fuse", "look Fuse");
        Assert.Equal(0f, PlayerDistance.DistanceFromTarget);
        Assert.True(Find("FusePrompt").activeSelf);
        // Looking at nothing gives float.MaxValue, well beyond any range, so the prompt should
        // hide.
        Play("look");
        Assert.True(PlayerDistance.DistanceFromTarget > 2f);
        Assert.False(Find("FusePrompt").activeSelf);
        // Trigger5 at z 42 is 4 units short of the fuse at z 46, beyond its 2-unit range, so e
        // should leave the fuse in place.
        Play("walk Trigger5", "look Fuse", "press e");
        Assert.Equal(4f, PlayerDistance.DistanceFromTarget);
        Assert.False(Find("FusePrompt").activeSelf);
        Assert.NotNull(Find("Fuse"));
    }

    [Fact]
    public void EachPickupActsOnlyWithinItsRange()
    {
        // Setting hasWrench directly lets the broken elevator respond without a wrench pickup
        // first.
        WrenchInteract.instance.hasWrench = true;
        foreach (var (name, range) in new[] { ("FlashlightPickup", 1.5f), ("Note0", 1.5f), ("Elevator", 2f),
            ("Fuse", 2f), ("Wrench", 2f), ("BrokenElevator", 2f) })
        {
            var spot = Find(name).transform.position;
            // Standing range + 0.25 short along z puts a pickup just out of reach. For example,
            // the fuse at z 46 with range 2 gives z 43.75 and a distance of 2.25, while 0.25
            // inside the range gives 1.75 and shows the prompt.
            GameScene.Player.transform.position = new Vector3(spot.x, spot.y, spot.z - range - 0.25f);
            Play("look " + name, "press e");
            Assert.False(Find(name + "Prompt").activeSelf, name);
            Assert.NotNull(Find(name));
            Assert.True(CanMove, name);
            GameScene.Player.transform.position = new Vector3(spot.x, spot.y, spot.z - range + 0.25f);
            Play("look " + name);
            Assert.True(Find(name + "Prompt").activeSelf, name);
        }
    }

    [Fact]
    public void MonsterWaitsForTheFuseAndStopsForGoodWhenThePlayerFalls()
    {
        var monster = Find("Monster");
        var start = monster.transform.position;
        // Before the fuse, the monster should stay put for 5 s with its model hidden and its
        // collider off.
        Play("wait 5");
        Assert.Equal(start, monster.transform.position);
        Assert.False(Find("MonsterModel").activeSelf);
        Assert.False(monster.GetComponent<BoxCollider>().enabled);
        // 3.2 s after the fuse the monster is moving; falling through Trigger6 should then halt it
        // for good.
        Play("walk Fuse", "look Fuse", "press e", "wait 3.2", "walk Trigger6");
        var stopped = monster.transform.position;
        Play("wait 1");
        Assert.Equal(stopped, monster.transform.position);
        // Putting it on the player makes the two touch in the next frame, yet no attack is
        // expected once the player has fallen.
        monster.transform.position = GameScene.Player.transform.position;
        Play("wait 0.02");
        Assert.Equal(0, Plays("monsterscream02"));
        Assert.Null(Find("MonsterModel").GetComponent<Animator>().lastClip);
        // The monster object is expected to be destroyed within 1.3 s more.
        Play("wait 1.3");
        Assert.Null(Find("Monster"));
    }
}
