/*
 * Drives a loaded scene from text commands. The constructor resets the host, registers every scene
 * and loads one; each Do call parses a line and then advances time, invokes a behaviour method,
 * seeds the random generator or prints state. Time moves only in whole frames of 1/60 second, so
 * waits are rounded to a frame count. Press reads the toggles and buttons tables that Scenes
 * fills.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
	/// <summary>
	/// The host's part: registers the scenes, loads one and runs frames on commands: wait S,
	/// press Type.Method [Object], key Jump|Q|W, seed N, show [Object].
	/// </summary>
	public class Session
	{
		const float Frame = 1f / 60f;

		public Session(string scene)
		{
			Host.Reset();
			Scenes.Register();
			Host.LoadScene(scene);
		}

		public void Do(string line)
		{
			// Splits on spaces with empty entries dropped; only the first two or three words are
			// used.
			string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			string argument = words.Length > 1 ? words[1] : null;
			switch (words[0])
			{
				case "wait":
					Wait(float.Parse(argument, CultureInfo.InvariantCulture));
					break;
				case "press":
					Press(argument, words.Length > 2 ? words[2] : null);
					break;
				case "key":
					// A key press is followed by exactly one frame, so the press is processed
					// before the next command.
					Input.Press(argument);
					Host.Frame(Frame);
					break;
				case "seed":
					UnityEngine.Random.InitState(int.Parse(argument, CultureInfo.InvariantCulture));
					break;
				case "show":
					if (argument == null) Show();
					else Show(argument);
					break;
				default:
					Console.WriteLine("unknown command: " + line);
					break;
			}
		}

		public void Wait(float seconds)
		{
			// Rounds to the nearest frame: 0.5 s gives 30 frames, 0.01 s gives 1, and 0.005 s
			// gives 0 because 0.3 rounds down.
			for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Host.Frame(Frame);
		}

		/// <summary>A click on a button wired to a public method of the active behaviour of that type.</summary>
		void Press(string target, string objectName)
		{
			string[] parts = target.Split('.');
			// Takes the first enabled behaviour whose type name matches; disabled ones are
			// skipped.
			MonoBehaviour behaviour = Array.Find(UnityEngine.Object.FindObjectsOfType<MonoBehaviour>(), b => b.GetType().Name == parts[0] && b.enabled);
			MethodInfo method = behaviour?.GetType().GetMethod(parts[1], BindingFlags.Instance | BindingFlags.Public);
			if (method == null)
			{
				Console.WriteLine("nothing to press: " + target);
				return;
			}
			// A method listed in buttons can be pressed only while at least one of its objects is
			// active in the hierarchy.
			if (Scenes.buttons.TryGetValue(target, out GameObject[] wired) && !Array.Exists(wired, b => b.activeInHierarchy))
			{
				Console.WriteLine("the button is hidden: " + target);
				return;
			}
			object[] arguments = null;
			// A method taking one parameter receives the named active object as that argument.
			if (method.GetParameters().Length == 1)
			{
				GameObject go = GameObject.Find(objectName ?? "");
				if (go == null)
				{
					Console.WriteLine("no active object " + objectName);
					return;
				}
				arguments = new object[] { go };
			}
			// The toggle is flipped before the call, so the method reads its new state.
			if (Scenes.toggles.TryGetValue(target, out Toggle toggle)) toggle.isOn = !toggle.isOn;
			try
			{
				// Exceptions thrown inside the method arrive wrapped; the inner one is printed and
				// the session carries on.
				method.Invoke(behaviour, arguments);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine("error: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + target);
			}
		}

		void Show()
		{
			Console.WriteLine("scene: " + Host.sceneName);
			foreach (Graphic g in UnityEngine.Object.FindObjectsOfType<Graphic>())
			{
				// Newlines are escaped so that each graphic prints on a single line.
				if (g is Text text) Console.WriteLine(g.name + ": " + text.text.Replace("\n", "\\n"));
				else if (g is Image image)
					Console.WriteLine(g.name + ": " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + " " + (image.sprite == null ? "none" : image.sprite.name));
			}
		}

		void Show(string name)
		{
			GameObject go = GameObject.Find(name);
			if (go == null)
			{
				Console.WriteLine("no active object " + name);
				return;
			}
			Transform t = go.transform;
			var renderer = go.GetComponent<Renderer>();
			var audio = go.GetComponent<AudioSource>();
			Console.WriteLine(name + ": position " + t.position + " rotation " + t.eulerAngles + " scale " + t.localScale
				+ (renderer == null ? "" : " colour " + renderer.material.color)
				+ (audio == null ? "" : " sound " + (audio.clip == null ? "none" : audio.clip.name) + (audio.isPlaying ? " playing" : " stopped")
					+ (audio.mute ? " muted" : "") + (audio.lastOneShot == null ? "" : " last " + audio.lastOneShot.name)));
		}
	}
}
