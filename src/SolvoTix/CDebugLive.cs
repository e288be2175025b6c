/*
 * Draws an on-screen debug panel with frames per second and the latest value logged under each
 * tag. Log writes into a static dictionary shared by all callers, and OnGUI redraws every entry on
 * each GUI pass. FPS comes from Update counting frames and HandleFPS sampling that count once a
 * second through a name-based repeating invoke.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

namespace SolvoTix {
	public class CDebugLive : MonoSingleton<CDebugLive> {
		[SerializeField, TooltipAttribute("velikost písma")]
		private float fontSize = 4;
		
		[SerializeField, Range(0,1), TooltipAttribute("pozice debugovacího okna")]
		private float debugPosition;
		
		[SerializeField, TooltipAttribute("odsazení od okraje"), Range(0,1)]
		private float debugMarginTop;

		[TooltipAttribute("UTF-8 font (nutné pro android)")]
		[SerializeField]
		private Font customFont;

		private int frames = 0;
		private float fps = 0;
		private GUIStyle fpsCounterStyle, logStyle;
		private bool isInited = false;

		static Dictionary<string, string> stack = new Dictionary<string, string>();
		public bool enableDraw = true;

		void Start() {
			this.InitGUIStyle();
			this.Init();
			this.isInited = true;
		}
		void OnEnable() {
			// OnEnable runs before Start on the first activation, so the flag keeps the repeating
			// invoke from starting twice; later re-enables restart it after OnDisable cancelled
			// it.
			if (this.isInited) {
				this.Init();
			}
		}
		void OnDisable() {
			if (this.IsInvokingX(this.HandleFPS)) {
				this.CancelInvokeX();
			}
		}

		void Init() {
            this.InvokeRepeatingX(this.HandleFPS, 0f, 1f);
		}

		void InitGUIStyle() {
			this.fpsCounterStyle = new GUIStyle();
			this.fpsCounterStyle.font = this.customFont;
			this.fpsCounterStyle.fontSize = this.UpdateResolution(this.fontSize*1.1f);
			this.fpsCounterStyle.fontStyle = FontStyle.Bold;
			this.fpsCounterStyle.normal.textColor = Color.white;
			this.logStyle = new GUIStyle();
			this.logStyle.font = this.customFont;
			this.logStyle.fontSize = this.UpdateResolution(this.fontSize);
			this.logStyle.normal.textColor = Color.white;
		}

		void Update() {
			this.frames++;
		}

		/// <summary>
		/// Treats pSize as millimetres: at 300 dpi a fontSize of 4 gives 300*4/25.4 = 47.2,
		/// truncated to 47 pixels. A reported dpi of 0 falls back to 300.
		/// </summary>
		int UpdateResolution(float pSize) {
			float dpi;
			float inch = 25.4f;
			
			 Screen.SetResolution(Screen.width, Screen.height, Screen.fullScreen);
			if (Screen.dpi == 0) {
				dpi = 300;
			} else {
				dpi = Screen.dpi;
			}

			return (int)(dpi * pSize / inch);
		}

		void HandleFPS() {
			// Runs once a second, so the frames counted since the last call equal the frame rate.
			this.fps = this.frames;
			this.frames = 0;
		}
		
		[System.Diagnostics.Conditional("DEBUG_ENABLED")]
		public static void Log(string pTag, object pLog) {
			CDebugLive.GetInstance();
			if (CDebugLive.stack.ContainsKey(pTag)){
				// A repeated tag overwrites the earlier text, so each tag shows only its latest
				// value; a null pLog throws on ToString.
				CDebugLive.stack[pTag] = pLog.ToString();
			}else{
				CDebugLive.stack.Add(pTag, pLog.ToString());
			}
		}

		[System.Diagnostics.Conditional("DEBUG_ENABLED")]
		void OnGUI() {
			if(!this.enableDraw){
				return;
			}
			// The area runs from fractions of the screen to its right and bottom edges: 1920 wide
			// with debugPosition 0.7 starts at x 1344 and is 576 wide.
			GUILayout.BeginArea(new Rect(Screen.width * this.debugPosition, Screen.height * this.debugMarginTop, Screen.width * (1 - this.debugPosition), Screen.height * (1 - this.debugMarginTop)));
			GUILayout.BeginVertical("box", GUILayout.MaxWidth(1));
			GUILayout.Label("FPS : " + this.fps, this.fpsCounterStyle);
			GUILayout.Label("Debugger output:", this.logStyle);
			if (CDebugLive.stack.Count > 0){
				foreach(KeyValuePair<string, string> entry in CDebugLive.stack.Reverse()){
					GUILayout.Label(entry.Key + ": " + entry.Value, this.logStyle);
				}
			}
			GUILayout.EndVertical();
			GUILayout.EndArea();		
		}
	}
}
