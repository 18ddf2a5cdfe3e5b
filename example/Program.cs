// The host's part: plays the engine's role for the game's scripts. It reads commands from standard
// input, one a line, runs the frames that they take and prints the log.
using System.Collections.Generic;
using UnityEngine;
using com.torreno.primate;

public class Program
{
	/// <summary>
	/// The data folder is the first argument, or game-data under the temp folder. Scenes.Start
	/// loads the boot scene before any command is read, and commands run until input ends.
	/// </summary>
	public static void Main(string[] args)
	{
		Scenes.Start(args.Length > 0 ? args[0] : System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-data"));
		string line;
		while((line = System.Console.ReadLine()) != null)
		{
			Run(line);
		}
	}

	/// <summary>
	/// Echoes the command, then acts on it. Commands that end with break get one more frame at the
	/// end so their effect is processed. wait, show, an unknown command and a failed send return
	/// without it.
	/// </summary>
	public static void Run(string line)
	{
		System.Console.WriteLine("> " + line);
		string command = line.Split(' ')[0];
		string argument = line.Substring(command.Length).Trim();
		switch(command)
		{
		case "wait":
			// Adds up frame time until it reaches the seconds given. If deltaTime were 0.25, "wait
			// 1" would run four frames, and "wait 0" runs none.
			for(float i = 0; i < float.Parse(argument); i += Time.deltaTime)
			{
				Engine.Frame();
			}
			return;
		case "show":
			Engine.Frame();
			foreach(string control in GUI.Controls)
			{
				System.Console.WriteLine(control);
			}
			return;
		case "click":
			int number;
			// A whole number goes to the int overload of GUI.Press and any other text to the
			// string one.
			if(int.TryParse(argument, out number))
			{
				GUI.Press(number);
			}
			else
			{
				GUI.Press(argument);
			}
			break;
		case "set":
			// "set 3 some text" calls SetValue(3, "some text"), keeping spaces in the value. "set
			// 3" sets an empty string.
			string[] setting = argument.Split(new char[] { ' ' }, 2);
			GUI.SetValue(int.Parse(setting[0]), setting.Length > 1 ? setting[1] : string.Empty);
			break;
		case "key":
			// The name must match a KeyCode member exactly, or Enum.Parse throws.
			Input.Press((KeyCode)System.Enum.Parse(typeof(KeyCode), argument));
			break;
		case "touch":
			List<Touch> touches = new List<Touch>();
			// Each x,y pair becomes one touch, so "touch 10,20 30,40" sets two. A bare "touch"
			// sets an empty array.
			foreach(string point in argument.Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries))
			{
				Touch touch = new Touch();
				touch.position = new Vector2(float.Parse(point.Split(',')[0]), float.Parse(point.Split(',')[1]));
				touches.Add(touch);
			}
			Input.touches = touches.ToArray();
			break;
		case "type":
			ForcedKeyboardManager.TypeText(argument);
			break;
		case "enter":
			ForcedKeyboardManager.Done();
			break;
		case "tap":
			GameObject tapped = GameObject.Find(argument);
			if(tapped == null || tapped.collider == null || tapped.layer == 2)
			{
				System.Console.WriteLine("Nothing to tap at " + argument);
			}
			else
			{
				tapped.SendMessage("OnInputDown");
				tapped.SendMessage("OnInputUp");
			}
			break;
		case "send":
			// OBJECT METHOD [ARG]; a name with spaces is quoted.
			int nameEnd = argument.StartsWith("\"") ? argument.IndexOf('"', 1) + 1 : argument.IndexOf(' ');
			string[] message = argument.Substring(nameEnd).Trim().Split(new char[] { ' ' }, 2);
			GameObject receiver = GameObject.Find(argument.Substring(0, nameEnd).Trim('"'));
			if(receiver == null)
			{
				System.Console.WriteLine("No object " + argument.Substring(0, nameEnd));
				return;
			}
			receiver.SendMessage(message[0], message.Length > 1 ? message[1] : string.Empty);
			break;
		case "menu":
			SystemGUI.StartInGameMenu();
			break;
		default:
			System.Console.WriteLine("Unknown command");
			return;
		}
		Engine.Frame();
	}
}
