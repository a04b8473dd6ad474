// Plays the engine's part: sets the build list, builds each scene's objects in code and calls Start,
// runs frames, walks the player into triggers, and builds the next scene when a script loads one.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Each new Host resets the shared static engine state: the clock goes to 0, held input is cleared
/// and scene 0 becomes active. Nothing from an earlier Host or scene load carries over.
/// </summary>
public class Host
{
    /// <summary>
    /// Seconds per frame: Run(50) advances Time.time by 1 s.
    /// </summary>
    public const float frameTime = 0.02f;
    /// <summary>
    /// The current scene's objects in creation order; only these get Start and Update.
    /// </summary>
    readonly List<GameObject> objects = new List<GameObject>();
    public PlayerController player;
    public Floater floater;
    public Bodymov bodymov;
    public moveAway keeper;
    int sceneIndex;

    public Host()
    {
        SceneManager.sceneNames = new[] { "Scene0", "House", "Scene2", "Scene3", "Scene4" };
        SceneManager.LoadScene(0);
        Time.time = Time.fixedTime = 0;
        Input.axes.Clear();
        Input.buttons.Clear();
        Build();
    }

    GameObject Make(string name, float x, float y, float z, bool active = true)
    {
        var made = new GameObject(name);
        made.transform.position = new Vector3(x, y, z);
        made.SetActive(active);
        objects.Add(made);
        return made;
    }

    List<GameObject> Several(string name, int count, bool firstActive)
    {
        var list = new List<GameObject>();
        for (int i = 0; i < count; i++)
        {
            // Copies sit at (0, 2, 4), named by index. With firstActive only index 0 is shown, so
            // Levels starts as [true, false, false].
            list.Add(Make(name + " " + i, 0, 2, 4, firstActive && i == 0));
        }
        return list;
    }

    void Build()
    {
        // After a later Build, the floater, bodymov and keeper fields still hold their scene-0
        // objects, but those objects have left this list and get no more Update.
        objects.Clear();
        sceneIndex = SceneManager.GetActiveScene().buildIndex;
        var body = Make("Player", 0, 0, 0);
        body.AddComponent<CharacterController>();
        player = body.AddComponent<PlayerController>();
        player.mainCam = Make("Main Camera", 0, 3, -6).AddComponent<Camera>();
        player.RobotBody = Make("RobotBody", 0, 0, 6);
        player.RobotHead = Make("RobotHead", 0, 2, 6);
        player.dialogue = Several("Dialogue", 6, false);
        player.Quotes = Several("Quote", 3, false);
        player.Levels = Several("Level", 3, true);
        player.bugTalkEgg = Make("BugTalkEgg", 0, 2, 4, false);
        player.backwallText = Make("BackWallText", 0, 2, 8, false);
        player.Egg = Make("Egg", 4, 0, 4);
        player.Floor1 = Make("Floor1", 0, -1, 10);
        player.carryPos = Make("CarryPos", 0, 1, 1).transform;
        player.eggNestPos = Make("EggNest", -3, 1, 5).transform;
        if (sceneIndex == 0)
        {
            floater = Make("Floater", 5, 1, 0).AddComponent<Floater>();
            bodymov = Make("Bodymov", -5, 1, 0).AddComponent<Bodymov>();
            keeper = Make("moveAway", 0, 0, 20).AddComponent<moveAway>();
            keeper.target = body.transform;
            keeper.speed = 2;
        }
        // Start goes out only once every object and every player reference exists, and it reaches
        // inactive objects too.
        foreach (var made in objects)
        {
            made.SendMessage("Start");
        }
    }

    public void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Time.deltaTime = frameTime;
            Time.time += frameTime;
            Time.fixedTime = Time.time;
            foreach (var made in objects)
            {
                // Activity is checked as each object is reached. An object shown during the
                // player's Update, which runs first, therefore gets its own Update in that same
                // frame.
                if (made.active)
                {
                    made.SendMessage("Update");
                }
            }
        }
    }

    public void Touch(string tag)
    {
        var trigger = new GameObject(tag) { tag = tag };
        player.gameObject.SendMessage("OnTriggerEnter", trigger.AddComponent<Collider>());
        // After a scene load, player and all its references are fresh objects at their starting
        // places; the trigger object itself never joins objects.
        if (SceneManager.GetActiveScene().buildIndex != sceneIndex)
        {
            Build();
        }
    }
}
