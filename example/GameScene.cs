using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// The host's part: lays out the game's scene on the Unity stand-in, wires the scripts through their
/// fields, and plays the player's actions.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Set by Build and read by CanMove and Status, so those need Build to have run first.
    /// </summary>
    public static GameObject Player;
    /// <summary>
    /// Kept so that resume can check whether its menu is showing and can call ResumeGame directly.
    /// </summary>
    static GamePauseMenu pauseMenu;

    static GameObject Make(string name, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, y, z);
        o.SetActive(active);
        return o;
    }

    static T Add<T>(string name, float x = 0, float y = 0, float z = 0, bool active = true)
        where T : Component, new() => Make(name, x, y, z, active).AddComponent<T>();

    /// <summary>
    /// Gives a label a Text for its words and an Animation for its fade clips, the pair the tests
    /// read back.
    /// </summary>
    static GameObject Label(string name, bool active = true)
    {
        var o = Make(name, active: active);
        o.AddComponent<Text>();
        o.AddComponent<Animation>();
        return o;
    }

    /// <summary>
    /// Each prompt starts hidden and is named after its pickup; for example, Fuse gives FusePrompt.
    /// </summary>
    static GameObject Prompt(string pickup) => Make(pickup + "Prompt", active: false);

    /// <summary>A fresh scene, its first frame run.</summary>
    public static void Build()
    {
        // Reset empties the object list and sets frame to 0, so a rebuilt scene starts at time 0
        // with no leftover invokes or pressed keys.
        Engine.Reset();
        // These statics survive Engine.Reset, so they are cleared by hand for each fresh scene.
        ElevatorMoving.ElevatorIsMoving = false;
        GamePauseMenu.IsPaused = false;

        Player = Make("Player");
        Player.tag = "Player";
        Player.AddComponent<BoxCollider>();
        Player.AddComponent<FirstPersonController>();
        var dialogue = Player.AddComponent<Dialogue_Objective>();
        Player.AddComponent<PlayerDistance>();
        Player.AddComponent<Flashlight>().flashlight = Make("FlashlightLight", active: false);

        dialogue.DialogueText = Label("DialogueText");
        dialogue.ObjectiveText = Label("ObjectiveText", false);
        var blackScreen = dialogue.blackScreen = Make("BlackScreen");
        blackScreen.AddComponent<Animation>();
        var pauseMenuUi = Make("PauseMenu", active: false);
        var noteUI = new[] { Make("NoteUI0", active: false), Make("NoteUI1", active: false) };
        foreach (var note in noteUI) note.AddComponent<Animation>();

        var audio = Add<GameAudioManager>("GameAudioManager");
        // Each public AudioSource field gets its own object named after the field, such as
        // elevatorSFX, which is how a sound is found by name.
        foreach (var field in typeof(GameAudioManager).GetFields())
            if (field.FieldType == typeof(AudioSource)) field.SetValue(audio, Add<AudioSource>(field.Name));
        var caveAmbience = Add<AudioSource>("CaveAmbience");

        var database = Add<NoteDatabase>("NoteDatabase");
        database.Player = Player;
        database.noteUI = noteUI;
        pauseMenu = Add<GamePauseMenu>("GamePauseMenu");
        pauseMenu.pauseMenuUi = pauseMenuUi;
        pauseMenu.Player = Player;
        pauseMenu.caveAmbience = caveAmbience;
        var holeColliders = Make("HoleColliders", active: false);
        var chapter2 = Add<Chapter2Transition>("Chapter2Transition");
        chapter2.player = Player;
        chapter2.startPos = Make("StartPos", 0, -20, 0).transform;
        chapter2.blackScreen = blackScreen;
        chapter2.holeColliders = holeColliders;

        // The story runs along z: chapter 1 at y 0, chapter 2 below at y -20.
        float[,] triggers = { { 0, 0, 2 }, { 0, 0, 5 }, { 0, 0, 9 }, { 0, 0, 33 }, { 0, 0, 38 }, { 0, 0, 42 },
            { -4, 0, 48 }, { 0, -20, 2 }, { 0, -20, 8 } };
        // Trigger i sits at row i of the table; only Trigger8, the last, starts hidden.
        for (int i = 0; i < 9; i++)
        {
            var trigger = Make("Trigger" + i, triggers[i, 0], triggers[i, 1], triggers[i, 2], i != 8);
            trigger.tag = "Trigger";
            trigger.AddComponent<BoxCollider>();
        }

        Add<FlashlightPickup>("FlashlightPickup", 2, 0, 6).InteractImage = Prompt("FlashlightPickup");
        for (int i = 0; i < 2; i++)
        {
            // x = 4i - 2 and z = 7 + 28i place Note0 at (-2, 0, 7) and Note1 at (2, 0, 35).
            var note = Add<NoteInteraction>("Note" + i, 4 * i - 2, 0, 7 + 28 * i);
            note.noteNumber = i;
            note.InteractImage = Prompt("Note" + i);
        }
        var elevator = Add<Elevator>("Elevator", 0, 0, 12);
        elevator.InteractImage = Prompt("Elevator");
        elevator.blackScreen = blackScreen;
        elevator.elevatorPos = Make("ElevatorPos", 0, 0, 30).transform;
        Add<FuseInteract>("Fuse", 0, 0, 46).InteractImage = Prompt("Fuse");
        var wrench = Add<WrenchInteract>("Wrench", 3, -20, 5);
        wrench.InteractImage = Prompt("Wrench");
        // Find sees Trigger8 although it is hidden, because hidden objects stay in the object
        // list.
        wrench.Trigger8 = Engine.Find("Trigger8");
        var broken = Add<BrokenElevator>("BrokenElevator", 0, -20, 11);
        broken.InteractImage = Prompt("BrokenElevator");
        broken.blackScreen = blackScreen;
        broken.brokenElevator2 = Make("BrokenElevator2", 0, -20, 11, false);
        broken.elevatorPos = Make("BrokenElevatorPos", 4, 0, 44).transform;

        // After the fuse it waits 3 s, then runs 11 units along -x (5 along -z) to the fuse's spot
        // at 6 units a second: it catches a player who stays about 4.7 s after the pickup.
        var monster = Add<Monster>("Monster", 11, 0, 51);
        monster.waitDelay = 3f;
        monster.speed = 6f;
        monster.gameObject.AddComponent<BoxCollider>().enabled = false;
        monster.monster = Make("MonsterModel", active: false);
        monster.anim = monster.monster.AddComponent<Animator>();
        monster.blackScreen = blackScreen;
        monster.holeBlock = Make("HoleBlock", -4, 0, 47);
        monster.caveAmbience = caveAmbience;

        // One frame runs Start on the scripts of every shown object, setting their static
        // instances before the first action.
        Engine.Frame();
    }

    /// <summary>Plays one typed action; returns the status after it, or the one line that refuses it.</summary>
    public static string Act(string line)
    {
        // RemoveEmptyEntries drops repeated spaces, so "walk  Fuse" still gives two words.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length == 2 ? words[1] : null;
        var target = arg == null ? null : Engine.Find(arg);
        if (words.Length == 0 || words.Length > 2) return "Unknown action: " + line;
        switch (words[0])
        {
            case "look":
                if (arg != null && target == null) return "No object named " + arg;
                // A bare look sets the pointer to null, so the next raycast misses and the
                // distance becomes float.MaxValue.
                Engine.pointer = target;
                Engine.Frame();
                break;
            case "walk":
                if (target == null) return arg == null ? "Walk where?" : "No object named " + arg;
                if (!CanMove) return "The player cannot move now";
                // The player lands on the target's exact position, so any collider there is within
                // the 1-unit touch range in the frame that follows.
                Player.transform.position = target.transform.position;
                Engine.Frame();
                break;
            case "press":
                // Only these three keys are accepted; the key counts as down for the one frame run
                // next.
                if (arg != "e" && arg != "f" && arg != "escape") return "Press e, f or escape";
                Input.Press(arg);
                Engine.Frame();
                break;
            case "resume":
                if (arg != null || !pauseMenu.pauseMenuUi.activeSelf) return "The pause menu is not shown";
                pauseMenu.ResumeGame();
                Engine.Frame();
                break;
            case "wait":
                // !(seconds >= 0) also rejects NaN, which fails every comparison. For example,
                // wait 0.5 runs 25 frames of 0.02 s, and wait 0.001 rounds to 0 frames.
                if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)
                    || !(seconds >= 0)) return "Wait takes a number of seconds";
                Engine.Run(seconds);
                break;
            default:
                return "Unknown action: " + line;
        }
        return Status();
    }

    /// <summary>
    /// Movement is allowed exactly while the FirstPersonController is enabled; scripts freeze the
    /// player by switching it off.
    /// </summary>
    public static bool CanMove => Player.GetComponent<FirstPersonController>().enabled;

    /// <summary>
    /// Time is padded to 7 characters with two decimals; for example, frame 150 prints "[   3.00]".
    /// </summary>
    public static string Status() =>
        FormattableString.Invariant($"[{Time.time,7:F2}] Player at {Player.transform.position}, ") +
        (CanMove ? "can move" : "frozen");
}
