// The start: builds and starts the scene, then reads typed commands from standard input, runs their
// frames and prints what the Android side received and what the scripts logged.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Turns standard input into frames of the scene. Main takes the asset server URL and the
/// persistent data folder from its two optional arguments, or else a local URL and a fresh
/// temporary folder, then makes the scene with Scene.Start and hands each input line to
/// Commands.Run. The loop ends at end of input or when Run returns false. Flush prints and empties
/// Host.Lines after the scene start and after each command, so what a command caused is printed
/// right after it.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string url = args.Length > 0 ? args[0] : "http://127.0.0.1:8000/";
        string dataPath = args.Length > 1 ? args[1] : Directory.CreateTempSubdirectory("persistentData").FullName;
        Directory.CreateDirectory(dataPath);
        Scene.Start(url, dataPath);
        Flush();
        string line;
        while ((line = Console.ReadLine()) != null && Commands.Run(line))
        {
            Flush();
        }
        // Prints what the last command logged, since a false from Run leaves the loop before its
        // own Flush.
        Flush();
    }

    static void Flush()
    {
        foreach (string line in Host.Lines)
        {
            Console.WriteLine(line);
        }
        Host.Lines.Clear();
    }
}

/// <summary>
/// Each command sets Input for a single Host.Frame, which clears keys, mouse and touches at its
/// end, so a gesture with several touch phases takes one frame per phase.
/// </summary>
public static class Commands
{
    // Runs one command's frames; false once the player is to end.
    public static bool Run(string line)
    {
        string[] a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (a.Length == 0 ? string.Empty : a[0])
        {
            case "frames":
                Frames(int.Parse(a[1]));
                break;
            case "wait":
                // Seconds become frames at the fixed Time.deltaTime of 1/30: wait 1 runs 30 frames
                // and wait 0.1 runs 3.
                Frames((int)Math.Round(F(a[1]) / Time.deltaTime));
                break;
            case "key":
                Input.keysDown.Add(Enum.Parse<KeyCode>(a[1]));
                Host.Frame();
                break;
            case "click":
                Input.mouseButtonDown = 0;
                Input.mousePosition = new Vector3(F(a[1]), F(a[2]), 0);
                Host.Frame();
                break;
            case "tap":
                Touches(Finger(F(a[1]), F(a[2]), TouchPhase.Began));
                Touches(Finger(F(a[1]), F(a[2]), TouchPhase.Ended));
                break;
            case "drag":
                Touch moved = Finger(F(a[1]), F(a[2]), TouchPhase.Moved);
                moved.deltaPosition = new Vector2(F(a[3]), F(a[4]));
                Touches(moved);
                Touches(Finger(F(a[1]), F(a[2]), TouchPhase.Ended));
                break;
            case "pinch":
                // Integer division puts the first finger at the centre, 540, 960 on the 1080 by
                // 1920 screen. The second finger begins D1 to its right and moves to D2, so pinch
                // 100 300 triples the distance between them.
                float x = Screen.width / 2, y = Screen.height / 2;
                Touches(Finger(x, y, TouchPhase.Stationary), Finger(x + F(a[1]), y, TouchPhase.Began));
                Touches(Finger(x, y, TouchPhase.Stationary), Finger(x + F(a[2]), y, TouchPhase.Moved));
                Touches(Finger(x, y, TouchPhase.Ended), Finger(x + F(a[2]), y, TouchPhase.Ended));
                break;
            case "gyro":
                Input.gyro.attitude = Quaternion.Euler(F(a[1]), F(a[2]), F(a[3]));
                Host.Frame();
                break;
            case "send":
                // The argument is the rest of the line, spaces and all.
                string[] message = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
                GameObject go = GameObject.Find(message[1]);
                if (go == null)
                {
                    Console.WriteLine("no active object " + message[1]);
                    break;
                }
                go.SendMessage(message[2], message.Length > 3 ? message[3] : null);
                Host.Frame();
                break;
            case "allow":
            case "deny":
                // No frame runs here: this only sets the answer that the next authorization
                // request gets.
                Application.nextAuthorization = a[0] == "allow";
                break;
            case "show":
                Console.Write(Host.Dump());
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("commands: frames N, wait SECONDS, key NAME, click X Y, tap X Y, drag X Y DX DY, pinch D1 D2, gyro X Y Z, send OBJECT METHOD [ARG], allow, deny, show, quit");
                break;
        }
        // Also false once a script has called Application.Quit during this command's frames.
        return !Application.quit;
    }

    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Frames(int n)
    {
        // Stops early once a frame has set Application.quit.
        for (int i = 0; i < n && !Application.quit; i++)
        {
            Host.Frame();
        }
    }

    static Touch Finger(float x, float y, TouchPhase phase) { return new Touch { position = new Vector2(x, y), phase = phase }; }

    static void Touches(params Touch[] touches)
    {
        Input.touches = touches;
        Host.Frame();
    }
}
