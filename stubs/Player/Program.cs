// A plain stand-in for Unity's player, which does Unity's part and no more: it sets the
// platform, the data path and a main camera, creates the main object's script and calls its
// Start once, then runs one frame for each frame line of FRAMES_FILE, calling Update and OnGUI.
//
//   dotnet run --project stubs/Player -- PLATFORM FRAMES_FILE
//
// A frame line is the seconds since the last frame, then either "mouse HELD X Y" (HELD 1 while
// button 0 is held, else 0) or "touch" followed by "PHASE X Y DX DY" for each touch of the frame.
// Blank lines and lines starting with # are skipped.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Player
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: Player PLATFORM FRAMES_FILE");
                return 2;
            }
            Application.platform = Enum.Parse<RuntimePlatform>(args[0]);
            Application.dataPath = Path.GetDirectoryName(Path.GetFullPath(args[1]));
            Camera.main = new Camera();

            MainObj.GameMain main = new MainObj.GameMain();
            main.Start();
            Console.WriteLine("camera at " + Camera.main.transform.position + " facing " + Camera.main.transform.forward);

            string[] lines = File.ReadAllLines(args[1]);
            for (int n = 0; n < lines.Length; n++)
            {
                string line = lines[n].Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                float fDelta;
                bool bHeld = false;
                float x = 0, y = 0;
                Touch[] touches = new Touch[0];
                try
                {
                    fDelta = Number(w[0]);
                    if (w[1] == "mouse" && w.Length == 5)
                    {
                        if (w[2] != "0" && w[2] != "1")
                            throw new FormatException();
                        bHeld = w[2] == "1";
                        x = Number(w[3]);
                        y = Number(w[4]);
                    }
                    else if (w[1] == "touch" && (w.Length - 2) % 5 == 0)
                    {
                        touches = new Touch[(w.Length - 2) / 5];
                        for (int i = 0; i < touches.Length; i++)
                        {
                            int k = 2 + i * 5;
                            touches[i].phase = Enum.Parse<TouchPhase>(w[k]);
                            touches[i].position.x = Number(w[k + 1]);
                            touches[i].position.y = Number(w[k + 2]);
                            touches[i].deltaPosition.x = Number(w[k + 3]);
                            touches[i].deltaPosition.y = Number(w[k + 4]);
                        }
                    }
                    else
                    {
                        throw new FormatException();
                    }
                }
                catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
                {
                    Console.Error.WriteLine("line " + (n + 1) + ": cannot read \"" + line + "\"");
                    return 1;
                }

                Time.deltaTime = fDelta;
                Time.time += fDelta;
                Input.SetFrame(bHeld, x, y, touches);
                main.Update();
                main.OnGUI();
            }
            return 0;
        }

        static float Number(string s)
        {
            return float.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
