// The start: plays scene 0 and the scenes after it through the scripts, as the engine would, and prints
// what the scripts change.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// The constructor has already built scene 0 and sent Start, so the first printed line sees started
// objects.
var host = new Host();
string At(Vector3 v) => $"({v.x:F2}, {v.y:F2}, {v.z:F2})";
string Turn(Component c)
{
    // Rotates (0, 0, 1) to get the forward direction. Turn is its angle about y, and tilt is
    // positive when it points down, e.g. forward (0, -0.259, 0.966) prints turned 0.0, tilted
    // 15.0.
    var f = c.transform.rotation * new Vector3(0, 0, 1);
    return $"turned {MathF.Atan2(f.x, f.z) * 180 / MathF.PI:F1} deg, tilted {MathF.Asin(-f.y) * 180 / MathF.PI:F1} deg";
}
// Indexes of the shown objects, e.g. "0,1" when the first two are active.
string Showing(List<GameObject> list) => string.Join(",", Enumerable.Range(0, list.Count).Where(i => list[i].active));
void Say(string line) => Console.WriteLine(line);
void Touch(string tag)
{
    host.Touch(tag);
    // Reads host.player after the touch, since a scene load replaces the player with a new one at
    // its starting place.
    Say($"touched {tag}: scene {SceneManager.GetActiveScene().buildIndex} \"{SceneManager.GetActiveScene().name}\", player at {At(host.player.transform.position)}");
}

Say($"scene 0 \"{SceneManager.GetActiveScene().name}\" started; robot shown: {host.player.RobotBody.active}");
host.Run(25);
Say($"at {Time.time:F2} s: Floater at y {host.floater.transform.position.y:F2}, {Turn(host.floater)}; Bodymov {Turn(host.bodymov)}; "
    + $"moveAway at {At(host.keeper.transform.position)}");

Input.axes["Horizontal"] = 1;
// 25 frames at 0.02 s is half a second of held input.
host.Run(25);
Input.axes["Horizontal"] = 0;
Say($"walked right for 0.5 s: player at {At(host.player.transform.position)}");
Input.buttons.Add("Jump");
float top = 0;
int frames = 0;
// Jump is held for the first frame only. frames == 0 forces that frame whatever isGrounded said
// before the jump, and the loop then counts frames until landing.
for (; frames == 0 || !host.player.GetComponent<CharacterController>().isGrounded; frames++)
{
    host.Run(1);
    Input.buttons.Clear();
    top = MathF.Max(top, host.player.transform.position.y);
}
Say($"jumped: up to y {top:F2}, landed after {frames * Host.frameTime:F2} s at {At(host.player.transform.position)}");

var cam = host.player.mainCam.transform;
var camStart = cam.position;
// Each pass touches the wall once and runs frames until camTouched clears, tracking the camera's
// farthest distance from where it began.
while (host.player.camHitTimes < 10)
{
    host.Touch("CameraWall");
    float shake = 0;
    for (frames = 0; host.player.camTouched; frames++)
    {
        host.Run(1);
        shake = MathF.Max(shake, Vector3.Distance(cam.position, camStart));
    }
    Say($"camera wall: shook up to {shake:F2} for {frames * Host.frameTime:F2} s, back at {At(cam.position)}; hits {host.player.camHitTimes}; "
        + $"robot shown {host.player.RobotBody.active} at {At(host.player.RobotBody.transform.position)}; dialogue showing [{Showing(host.player.dialogue)}]");
}
Say($"robot head {Turn(host.player.RobotHead.transform)}, body {Turn(host.player.RobotBody.transform)}");

Touch("Egg");
host.Run(50);
Say($"carried the egg for 1 s: egg at {At(host.player.Egg.transform.position)}, Floor1 at {At(host.player.Floor1.transform.position)}");
Touch("NextLevel");
Say($"level {host.player.currentLevel}: levels showing [{Showing(host.player.Levels)}]");
Touch("BackWall");
Say($"back wall text shown: {host.player.backwallText.active}");
Touch("LeftGreatWall");
Touch("RightGreatWall");

Touch("House");
host.Run(1);
Say($"carrying the egg: {host.player.gotEgg}, egg at {At(host.player.Egg.transform.position)}");
foreach (var tag in new[] { "EggNest", "QuoteBug" })
{
    Touch(tag);
    Say($"egg at {At(host.player.Egg.transform.position)}; bug's egg line shown {host.player.bugTalkEgg.active}, quotes showing [{Showing(host.player.Quotes)}]");
}

// The door test expects these to load scenes 2, 3 and 4 in turn and FinalButton to return to scene
// 0; each load rebuilds host.player.
Touch("Door");
Touch("DinoMouth");
Touch("HouseAfter");
host.Run(50);
Say($"robot faces the player: head {Turn(host.player.RobotHead.transform)}, body {Turn(host.player.RobotBody.transform)}");
Touch("FinalButton");
