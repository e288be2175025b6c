using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Object = UnityEngine.Object;

namespace Host
{
	/// <summary>
	/// The host's commands: each acts like the player's finger or the engine, then runs the frames it needs.
	/// </summary>
	public static class Commands
	{
		/// <summary>
		/// Runs one command line and writes what it reports to pOut; false after `quit`.
		/// </summary>
		public static bool Run(string pLine, TextWriter pOut)
		{
			string[] tArgs = pLine.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (tArgs.Length == 0)
				return true;
			try
			{
				switch (tArgs[0])
				{
					case "click": Click(string.Join(" ", tArgs, 1, tArgs.Length - 1), pOut); break;
					case "set": Set(tArgs[1], string.Join(" ", tArgs, 2, tArgs.Length - 2), pOut); break;
					case "key":
						// Held for SECONDS (default one frame): pressed again for each of its frames, then let go for one.
						for (int i = tArgs.Length > 2 ? (int)Math.Ceiling(Number(tArgs[2]) / 0.02 - 1e-4) : 1; i > 0; i--)
						{
							Input.PressKey(Enum.Parse<KeyCode>(tArgs[1], true));
							Engine.Frame();
						}
						Engine.Frame();
						break;
					case "touch":
						Input.TouchDown(new Vector2(Number(tArgs[1]), Number(tArgs[2])));
						Engine.Frames(tArgs.Length > 3 ? Number(tArgs[3]) : 0.1f);
						Input.TouchUp();
						Engine.Frame();
						break;
					case "drag": Drag(Number(tArgs[1]), Number(tArgs[2])); break;
					case "walk":
						CrossPlatformInputManager.SetAxis("Horizontal", Number(tArgs[1]));
						CrossPlatformInputManager.SetAxis("Vertical", Number(tArgs[2]));
						Engine.Frames(Number(tArgs[3]));
						CrossPlatformInputManager.SetAxis("Horizontal", 0);
						CrossPlatformInputManager.SetAxis("Vertical", 0);
						break;
					case "wait": Engine.Frames(Number(tArgs[1])); break;
					case "show": Show(pOut); break;
					case "look": Look(pOut); break;
					case "quit": return false;
					default: pOut.WriteLine("unknown command: " + tArgs[0]); break;
				}
			}
			catch (Exception e)
			{
				// As the engine logs an exception and goes on, the host reports it and reads the next line.
				pOut.WriteLine("error: " + pLine + ": " + e.Message);
				Console.Error.WriteLine(e);
			}
			return true;
		}

		private static float Number(string pText)
		{
			return float.Parse(pText, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The first active component of that type on an object called pName, else null.
		/// </summary>
		private static T Find<T>(string pName) where T : Component
		{
			foreach (T tComponent in Object.FindObjectsOfType<T>())
				if (tComponent.name == pName)
					return tComponent;
			return null;
		}

		private static void Click(string pName, TextWriter pOut)
		{
			Selectable tTarget = (Selectable)Find<Button>(pName) ?? Find<Toggle>(pName);
			if (tTarget == null)
				pOut.WriteLine("no button or toggle: " + pName);
			else if (!tTarget.interactable)
				pOut.WriteLine("not interactable: " + pName);
			else if (tTarget is Button)
				((Button)tTarget).onClick.Invoke();
			else
				((Toggle)tTarget).isOn = true;
			Engine.Frame();
		}

		/// <summary>
		/// Sets a slider or scrollbar to the number pValue, or types pValue into a text.
		/// </summary>
		private static void Set(string pName, string pValue, TextWriter pOut)
		{
			Slider tSlider = Find<Slider>(pName);
			Scrollbar tScrollbar = Find<Scrollbar>(pName);
			Text tText = Find<Text>(pName);
			if (tSlider != null)
				tSlider.value = Number(pValue);
			else if (tScrollbar != null)
				tScrollbar.value = Number(pValue);
			else if (tText != null)
				tText.text = pValue;
			else
				pOut.WriteLine("no slider or text: " + pName);
			Engine.Frame();
		}

		/// <summary>
		/// A finger goes down at the screen centre, moves by pX,pY over five frames and lifts.
		/// </summary>
		private static void Drag(float pX, float pY)
		{
			Input.TouchDown(new Vector2(Screen.width / 2f, Screen.height / 2f));
			Engine.Frame();
			for (int i = 0; i < 5; i++)
			{
				Input.TouchMove(new Vector2(pX / 5, pY / 5));
				Engine.Frame();
			}
			Input.TouchUp();
			Engine.Frame();
		}

		private static void Show(TextWriter pOut)
		{
			SolvoTix.CMenuManager[] tManagers = Object.FindObjectsOfType<SolvoTix.CMenuManager>();
			string tMenu = tManagers.Length > 0 ? tManagers[0].GetActualMenu() : null;
			pOut.WriteLine("menu: " + (string.IsNullOrEmpty(tMenu) ? "(none)" : tMenu));
			foreach (Text tText in Object.FindObjectsOfType<Text>())
				pOut.WriteLine(tText.name + ": " + tText.text);
		}

		/// <summary>
		/// What the ray through the screen centre hits, with the block behind the hit face.
		/// </summary>
		private static void Look(TextWriter pOut)
		{
			RaycastHit tHit;
			if (Camera.main == null || !Physics.Raycast(Camera.main.ScreenPointToRay(new Vector2(Screen.width / 2f, Screen.height / 2f)), out tHit, float.PositiveInfinity))
			{
				pOut.WriteLine("look: nothing");
				return;
			}
			Vector3 tBlock = tHit.point - tHit.normal * 0.5f;
			pOut.WriteLine("look: " + tHit.collider.gameObject.name + " " + Mathf.RoundToInt(tBlock.x) + " " + Mathf.RoundToInt(tBlock.y) + " " + Mathf.RoundToInt(tBlock.z));
		}
	}
}
