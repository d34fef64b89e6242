/*
 * Turns a typed command into engine input and reports the result. Run splits the line and Command
 * picks the verb. Each verb either calls scripts directly or feeds pointer and joystick events.
 * The verbs that act then run frames with EngineHost.Frame, so scripts react before Screen reads
 * back the state. Screen builds a text snapshot from the fields that Build fills in. The
 * joystickHeld flag is the only state kept between commands, and it decides which pointer event
 * the next joystick command sends.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Turns typed commands into what a player does on the device: time passing, button presses,
/// drags, contacts the physics would report, and the joystick's pointer events.
/// </summary>
public partial class Scene
{
    /// <summary>
    /// True from a joystick command until the next release; while it is set, a further joystick
    /// command sends OnDrag instead of a second OnPointerDown.
    /// </summary>
    bool joystickHeld;

    public void Wait(float seconds)
    {
        // Runs one frame per sixtieth of a second, rounded: 0.5 gives 30 frames, 0.01 gives
        // round(0.6) = 1, and 0 or a negative value runs none. Each frame adds 1/60 times
        // Time.timeScale of game time, so at a time scale of 0.5 the same wait covers half as much
        // game time.
        for (int i = 0; i < (int)Math.Round(seconds * 60); i++) EngineHost.Frame();
    }

    /// <summary>Runs one command and returns what came of it and what the screen shows.</summary>
    public string Run(string line)
    {
        // Splitting on single spaces and dropping empty entries makes runs of spaces harmless. A
        // blank line gives no words, so only the screen is returned.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string said = words.Length == 0 ? "" : Command(words[0], words.Skip(1).ToArray());
        // A command with something to say puts it on its own line above the screen text.
        return (said == "" ? "" : said + "\n") + Screen();
    }

    string Command(string verb, string[] args)
    {
        // Parses with invariant culture so that 1.5 reads the same on every locale. A missing or
        // non-numeric argument throws, and nothing here catches it.
        float Arg(int i) => float.Parse(args[i], CultureInfo.InvariantCulture);
        switch (verb)
        {
            case "wait":
                Wait(Arg(0));
                return "";
            case "click":
                // The last word is the method and everything before it, joined by single spaces,
                // is the object name. This lets names with spaces through: "click Second chance
                // button X" looks up the object "Second chance button".
                return Click(string.Join(" ", args.Take(args.Length - 1)), args.Last());
            case "drag":
                // Eleven held frames move the pointer from X1 to X2 in tenths at a fixed height of
                // 960: "drag 100 300" visits 100, 120, ..., 300. EngineHost.Mouse marks the first
                // of these as a press, because the pointer was not held before.
                for (int i = 0; i <= 10; i++)
                {
                    EngineHost.Mouse(new Vector3(Arg(0) + (Arg(1) - Arg(0)) * i / 10, 960, 0), true);
                    EngineHost.Frame();
                }
                // A final frame with the pointer up at X2 lets scripts see the release.
                EngineHost.Mouse(new Vector3(Arg(1), 960, 0), false);
                EngineHost.Frame();
                return "";
            case "hit":
                return Hit(args[0]);
            case "joystick":
            case "release":
                // A release carries no position. The first joystick command presses, later ones
                // drag, and release lifts.
                var pointer = new PointerEventData { position = verb == "release" ? new Vector2() : new Vector2(Arg(0), Arg(1)) };
                if (verb == "release") joystick.OnPointerUp(pointer);
                else if (joystickHeld) joystick.OnDrag(pointer);
                else joystick.OnPointerDown(pointer);
                joystickHeld = verb != "release";
                // One frame runs so scripts read the joystick's new state before it is reported.
                EngineHost.Frame();
                return $"joystick: horizontal {joystick.Horizontal():F2}, vertical {joystick.Vertical():F2}";
            default:
                // Any unknown verb gets the usage line. quit is listed here, but the input loop
                // acts on it before Run is ever called.
                return "commands: wait SECONDS | click OBJECT METHOD | drag X1 X2 | hit TAG | joystick X Y | release | quit";
        }
    }

    /// <summary>A button's onClick: the named public method on a script of the named active object.</summary>
    string Click(string objectName, string method)
    {
        // Find matches only objects active in the hierarchy, so a button on a hidden panel is
        // reported as missing.
        GameObject target = GameObject.Find(objectName);
        if (target == null) return "no active object named " + objectName;
        foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
        {
            // Scripts are tried in the order they were added. The first with a public,
            // parameterless instance method of that name is called, one frame follows, and later
            // scripts are not tried.
            MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
            if (m == null) continue;
            m.Invoke(script, null);
            EngineHost.Frame();
            return "";
        }
        return objectName + " has no button handler " + method;
    }

    /// <summary>The ball touching the nearest active object with the tag ahead of it, as the physics would report it.</summary>
    string Hit(string tag)
    {
        GameObject ball = Ball;
        // With the collider off, nothing is sent and no frame passes.
        if (!ball.GetComponent<Collider>().enabled) return "the ball's collider is off: nothing touches it";
        float z = ball.transform.position.z;
        // A candidate must carry the tag, be active in the hierarchy, and lie ahead of the ball or
        // less than 1 unit behind it; the one with the smallest z wins. With the ball at z 5, a
        // coin at 4.5 is taken over one at 12, while one at 3.9 is skipped.
        GameObject other = EngineHost.Objects()
            .Where(o => o.tag == tag && o.activeInHierarchy && o.transform.position.z > z - 1)
            .OrderBy(o => o.transform.position.z).FirstOrDefault();
        if (other == null) return "no " + tag + " ahead";
        // The trigger message goes to the other object only. The collision messages go both ways,
        // each carrying the opposite object, and one frame runs after all three.
        other.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
        other.SendMessage("OnCollisionEnter", new Collision(ball));
        ball.SendMessage("OnCollisionEnter", new Collision(other));
        EngineHost.Frame();
        return "the ball touches " + other.name + " at z " + other.transform.position.z.ToString("F2", CultureInfo.InvariantCulture);
    }

    /// <summary>What the screen shows: the open panels and their texts, the ball, the road, the camera and the theme.</summary>
    public string Screen()
    {
        var s = new StringBuilder();
        GameManagerData gm = GameManagerData.GM;
        Transform ball = Ball.transform;
        // Lists only direct Canvas children that are switched on themselves, in child order.
        // Nested panels show up only through their texts.
        s.AppendLine("screens: " + string.Join(", ", Enumerable.Range(0, canvas.transform.childCount)
            .Select(i => canvas.transform.GetChild(i).gameObject).Where(p => p.activeSelf).Select(p => p.name)));
        // Collects every non-empty Text under the Canvas that is active in the hierarchy, in
        // creation order, joined by bars.
        s.AppendLine("texts: " + string.Join(" | ", EngineHost.Objects()
            .Where(o => o.activeInHierarchy && o.transform.IsChildOf(canvas.transform) && o.GetComponent<Text>() != null && o.GetComponent<Text>().text != "")
            .Select(o => o.GetComponent<Text>().text)));
        TouchMovement tm = ball.GetComponent<TouchMovement>();
        s.AppendLine($"ball: {ball.gameObject.name} at {ball.position}, speed {tm.speed:F2}, {(ball.GetComponent<MeshRenderer>().enabled ? "visible" : "hidden")}, spin {ball.eulerAngles}");
        s.AppendLine($"coins {gm.coinCounter}, score {gm.score}, high score {gm.highScore}; time {Time.time:F2} s, time scale {Time.timeScale}");
        // Counts the entries that exist and are switched on, against the list's full length.
        int shown = roads.visibleRoads.Count(r => r != null && r.activeSelf);
        s.AppendLine($"roads: {shown} shown of {roads.visibleRoads.Count}, z {roads.firstRoadZ():F1} to {roads.lastRoadZ():F1}; camera at {cameraMovement.transform.position}");
        s.AppendLine($"follower at {GameObject.Find("Follower").transform.position}, revive spot {cameraMovement.playerPosition}");
        SpriteRenderer bg = theme.GetComponent<SpriteRenderer>();
        // Casting the colour to Color32 gives the alpha as 0 to 255.
        s.AppendLine($"theme: {bg.sprite?.name} (alpha {((Color32)bg.color).a}), road {theme.roadMaterial.color}, line {theme.roadLineMaterial.color}, edge {theme.roadEdgeMaterial.color}");
        // The home particle counts as shown when its first child is active.
        s.Append($"music {(music.GetComponent<AudioSource>().mute ? "muted" : "on")}, sound slash {(soundSlash.activeSelf ? "on" : "off")}, ads slash {(adsSlash.activeSelf ? "on" : "off")}, home particle {(homeParticle.transform.GetChild(0).gameObject.activeSelf ? "shown" : "hidden")}");
        return s.ToString();
    }
}
