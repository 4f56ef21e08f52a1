/*
 * Runs the game from text commands: Main hands each console line to Do until input ends or
 * Application.quit is set. The constructor restores the scripts' writable static fields from
 * firstStatics and resets Engine. It then sets the log, the PlayerPrefs file and the Scenes level
 * list and builder, loads build index 0 and runs one frame. Do writes a command's input into the
 * state the scripts read and runs Engine.Frame once. The wait command runs its own frames, while
 * screen, inspect, prefs and unknown commands only print. An ArgumentException prints its message;
 * a FormatException or IndexOutOfRangeException prints the usage line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: plays the engine's part and no more. It builds each scene in code (Scenes), runs the
/// stand-in's player loop at 50 frames a second on a 1280 x 720 screen, passes in a phone's input
/// and prints what the screens draw. Each command that gives input runs one frame.
/// </summary>
public class Game
{
    const string Usage = "usage: click X Y | key escape | touch F X Y | release F | tilt X Y Z | wait S | goto NAME | goto X Z | move NAME X Z [HEADING] | spin RPM | collide NAME | screen | inspect NAME | prefs";
    static Dictionary<FieldInfo, object> firstStatics;
    readonly TextWriter output;

    public static void Main()
    {
        var game = new Game(PlayerPrefs.path, Console.Out);
        string line;
        // Application.quit is tested before each read, so a command that quits the game ends the
        // loop without waiting for another line.
        while (!Application.quit && (line = Console.ReadLine()) != null)
            game.Do(line);
    }

    /// <summary>A new run of the game, its PlayerPrefs in that file, at MainMenu.</summary>
    public Game(string prefs, TextWriter output)
    {
        this.output = output;
        // The scripts' static fields as a new process has them, for each run in one process.
        if (firstStatics == null)
            firstStatics = typeof(MainMenu).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
        // This runs before Engine.Reset and the first Load, so the new run's scripts wake with the
        // restored values rather than those a previous Game left behind.
        foreach (var field in firstStatics)
            field.Key.SetValue(null, field.Value);
        Engine.Reset();
        Engine.log = output;
        PlayerPrefs.path = prefs;
        Engine.levels = Scenes.Levels;
        Engine.build = Scenes.Build;
        Engine.Load(0);
        Engine.Frame();
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same on every machine; "0,5" or a word throws
    /// FormatException, which Do answers with the usage line.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>
    /// Only active objects are found, so an inactive one, such as a hidden oxygen cylinder, gives
    /// the same ArgumentException as a missing one, and Do prints it.
    /// </summary>
    static GameObject Named(string name)
    {
        GameObject o = GameObject.Find(name);
        if (o == null)
            throw new ArgumentException("no active object " + name);
        return o;
    }

    public void Do(string line)
    {
        // Runs of spaces give no empty words; a blank line leaves w empty, selects "" and so
        // prints the usage.
        string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        string rest = string.Join(" ", w.Skip(1));
        try
        {
            switch (w.Length == 0 ? "" : w[0])
            {
                case "click":
                    GUI.click = new Vector2(Number(w[1]), Number(w[2]));
                    break;
                case "key":
                    Input.key = w[1];
                    break;
                case "touch":
                    // Commands give y from the top, and this flips it to the bottom-up y of
                    // touches: on a 720-high screen, touch 0 100 600 stores (100, 120). The finger
                    // stays down across frames until release.
                    Input.fingers[int.Parse(w[1])] = new Vector2(Number(w[2]), Screen.height - Number(w[3]));
                    break;
                case "release":
                    Input.fingers.Remove(int.Parse(w[1]));
                    break;
                case "tilt":
                    Input.acceleration = new Vector3(Number(w[1]), Number(w[2]), Number(w[3]));
                    break;
                case "wait":
                    // Seconds times FramesPerSecond, rounded to even at halves: at 50 a second,
                    // wait 1.5 runs 75 frames and wait 0.01 rounds 0.5 to 0 frames. It returns, so
                    // no extra frame follows.
                    for (int i = (int)Math.Round(Number(w[1]) * Engine.FramesPerSecond); i > 0 && !Application.quit; i--)
                        Engine.Frame();
                    return;
                case "goto":
                    // In place of the physics engine, which would drive the ambulance there.
                    Transform car = Named("Ambulance3").transform;
                    // Three words mean X and Z at the car's current height; otherwise the rest
                    // names an object. A two-word name such as Main Camera therefore fails to
                    // parse and prints the usage.
                    car.position = w.Length == 3 ? new Vector3(Number(w[1]), car.position.y, Number(w[2])) : Named(rest).transform.position;
                    break;
                case "move":
                    // In place of the physics engine or navigation mesh, which would move it there.
                    Transform moved = Named(w[1]).transform;
                    moved.position = new Vector3(Number(w[2]), moved.position.y, Number(w[3]));
                    if (w.Length > 4)
                        moved.rotation = Quaternion.Euler(0, Number(w[4]), 0);
                    break;
                case "spin":
                    // In place of the physics engine, which would turn the wheels.
                    foreach (WheelCollider wheel in Named("Ambulance3").GetComponentsInChildren<WheelCollider>())
                        wheel.rpm = Number(w[1]);
                    break;
                case "collide":
                    GameObject other = Named(rest);
                    if (other.GetComponent<Collider>() == null)
                        throw new ArgumentException(rest + " has no collider");
                    Engine.Collide(Named("Ambulance3"), other);
                    break;
                case "screen":
                    output.WriteLine("screen " + Application.loadedLevelName + " at " + Time.time.ToString("0.00") + " s");
                    foreach (Drawing d in GUI.drawn)
                        output.WriteLine("  " + d);
                    return;
                case "inspect":
                    Inspect(Named(rest));
                    return;
                case "prefs":
                    foreach (var p in PlayerPrefs.All())
                        output.WriteLine(p.Key + "=" + p.Value);
                    return;
                default:
                    output.WriteLine(Usage);
                    return;
            }
            Engine.Frame();
        }
        catch (ArgumentException e)
        {
            output.WriteLine(e.Message);
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            output.WriteLine(Usage);
        }
    }

    void Inspect(GameObject o)
    {
        output.WriteLine(o.name + " at " + o.transform.position + " turned " + o.transform.eulerAngles);
        // The filter keeps only o's own components, so its children's components are not listed.
        foreach (Component c in o.GetComponentsInChildren<Component>().Where(c => c.gameObject == o))
        {
            WheelCollider wheel = c as WheelCollider;
            Rigidbody body = c as Rigidbody;
            AudioSource audio = c as AudioSource;
            NavMeshAgent agent = c as NavMeshAgent;
            // AudioSource and NavMeshAgent are Behaviours, so they are tested before the generic
            // Behaviour branch; Transform, plain Collider and Renderer fit no branch and print
            // nothing.
            if (wheel != null)
                output.WriteLine("  WheelCollider motorTorque " + wheel.motorTorque + " brakeTorque " + wheel.brakeTorque + " steerAngle " + wheel.steerAngle + " rpm " + wheel.rpm);
            else if (body != null)
                output.WriteLine("  Rigidbody mass " + body.mass + " drag " + body.drag);
            else if (audio != null)
                output.WriteLine("  AudioSource clip " + audio.clip + " mute " + audio.mute + " pitch " + audio.pitch);
            else if (agent != null)
                output.WriteLine("  NavMeshAgent destination " + agent.destination);
            else if (c is Behaviour)
                output.WriteLine("  " + c.GetType().Name + " enabled " + ((Behaviour)c).enabled);
        }
    }
}
