/*
 * Runs a looping day and night clock in real seconds and shows it as 24-hour time. Start works out
 * the cycle lengths, sets the clock to 07:00 on day 1 and disables the component until
 * OnGameStarted. After that, each unpaused Update advances the clock in TimeLoop, sets ambient
 * light and fog from the stage percentage in ChangeLight, and refreshes the clock text. Crossing
 * 21:00 or 07:00 swaps the skybox and fog colour and notifies the NPC manager. Awake and
 * OnLanguageChange read the translated stage labels.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace CraftingDead
{
    public class CDayController : CMonoBehaviour
    {
        private string C_DAY;
        private string C_NIGHT;

        private readonly Color C_DAY_FOG_COLOR = new Color(0.5f, 0.5f, 0.5f);

        private readonly Color C_NIGHT_FOG_COLOR = new Color(0f, 0f, 0f);


        public bool isDay { get; private set; }

        public bool isNight
        {
            get
            {
                return !this.isDay;
            }
        }

        public float seconds { get; private set; }

        public int dayCount { get; private set; }

        public TimeSpan timeSpan
        {
            get
            {
                // Scales the clock to a 24-hour day: with the normal 240-second cycle, second 70
                // maps to 86400*70/240 = 25200 s, which is 07:00.
                return TimeSpan.FromSeconds(86400 * seconds / this.totalSeconds);
            }
        }

        public string dayStage
        {
            get
            {
                return this.isDay ? C_DAY : C_NIGHT;
            }
        }

        /// <summary>
        /// Fraction of the current stage that has passed, from 0 to 1. Day runs from 70 to 210 s,
        /// so 140 s gives 0.5. Night spans the wrap: at 220 s it is (220-210)/100 = 0.1, and after
        /// the wrap, at 20 s, it is (240+20-210)/100 = 0.5.
        /// </summary>
        public float dayStagePercentage
        {
            get
            {
                if (this.isDay)
                {
                    return (this.seconds - this.dayStartSeconds) / this.dayRealSecondsDuration;
                }
                if (this.seconds > this.nightStartSeconds)
                {
                    return (this.seconds - this.nightStartSeconds) / this.nightRealSecondsDuration;
                }
                return (this.totalSeconds + this.seconds - this.nightStartSeconds) / this.nightRealSecondsDuration;
            }
        }

        [SerializeField, Tooltip("Zadava se material nocniho skyboxu")]
        private Material skyboxNight;

        [SerializeField, Tooltip("Zadava se material deniho skyboxu")]
        private Material skyboxDay;

        [SerializeField, Tooltip("Zadava TEXT kde bude informace ohledně dne/noci")]
        private Text uiText;
        
        private CNpcManager npcManager;

        /// <summary>
        /// Starts at zero, so the first refresh writes the text unless the clock reads 00:00.
        /// </summary>
        private TimeSpan lastUiTime;

        private float dayStartSeconds;
        private float nightStartSeconds;

        private float dayRealSecondsDuration;
        private float nightRealSecondsDuration;
        private float totalSeconds;

        void Awake()
        {
            this.npcManager = CInGameController.Instance.npcManager;
			this.C_DAY = MonoSingletonPersistent<CTranslation>.Instance.GetText("DayController.Day");
			this.C_NIGHT = MonoSingletonPersistent<CTranslation>.Instance.GetText("DayController.Night");
        }

        void Start()
        {
            // A 14-hour day and a 10-hour night. With the normal 140 s day, night lasts 140*10/14
            // = 100 s and the cycle 240 s; day starts at 240*7/24 = 70 s and night at 210 s, so
            // 07:00 to 21:00 covers exactly the 140 s day.
            int dayHoursDuration = 14;
            int nightHoursDuration = 24 - dayHoursDuration;

            if (AutoSerializedAsset<CConfigDebug>.Asset.quickDay)
            {
                this.dayRealSecondsDuration = 10;
            }
            else
            {
                this.dayRealSecondsDuration = 140f;
            }

            this.nightRealSecondsDuration = this.dayRealSecondsDuration * nightHoursDuration / dayHoursDuration;
            this.totalSeconds = this.dayRealSecondsDuration + this.nightRealSecondsDuration;

            this.dayStartSeconds = this.totalSeconds * 7 / 24;
            this.nightStartSeconds = this.totalSeconds * 21 / 24;

            // Any value passed to Init before Start runs is overwritten here. The clock stays off
            // until CInGameController calls OnGameStarted after the world is ready.
            this.Init(dayStartSeconds, true, 1);
            this.enabled = false;
        }

        public void Init(float pSeconds, bool pIsDay, int pDayCount)
        {
            this.seconds = pSeconds;
            this.isDay = pIsDay;
            this.dayCount = pDayCount;
        }
        
        public void OnGameStarted()
        {
            this.enabled = true;
        }

        void Update()
        {
            if (CInGameController.Instance.paused)
            {
                return;
            }

            this.TimeLoop();
            this.ChangeLight();
            this.UpdateUI();
        }

        private void TimeLoop()
        {
            this.seconds += Time.deltaTime;

            if (this.isDay)
            {
                if (this.seconds > this.nightStartSeconds)
                {
                    this.isDay = false;
                    this.OnNightStart();
                }
            }
            else
            {
                // Night is the only stage that crosses totalSeconds, so the wrap happens here. It
                // runs before the day test, so a step from 239.9 s to 240.1 s becomes 0.1 s and
                // stays night until the clock passes 70 s.
                if (this.seconds > this.totalSeconds)
                {
                    this.seconds -= this.totalSeconds;
                }

                // Each switch to day adds one to dayCount before OnDayStart, so the analytics
                // event carries the new day number.
                if (this.seconds > this.dayStartSeconds && this.seconds < this.nightStartSeconds)
                {
                    this.isDay = true;
                    this.dayCount++;
                    this.OnDayStart();
                }
            }
        }

        private void ChangeLight()
        {
            float percentage = this.dayStagePercentage;

            if (this.isDay)
            {
                // Day brightness rises from 0.4 at 07:00 to 0.9 at midday and falls back to 0.4 at
                // 21:00. Ambient intensity therefore runs from 0.65 to 1.15, and fog density is
                // 0.02 times the same value.
                float realPercentage = percentage > 0.5f ? 1.4f - percentage : 0.4f + percentage;

                RenderSettings.ambientIntensity = realPercentage + 0.25f;
                RenderSettings.fogDensity = 0.02f * realPercentage;
            }
            else
            {
                // Night mirrors the day curve: 0.4 at 21:00, down to -0.1 halfway through the
                // night, and back to 0.4 at 07:00, so both stages meet at the same value at each
                // switch.
                float realPercentage = percentage > 0.5f ? percentage - 0.6f : 0.4f - percentage;

                RenderSettings.ambientIntensity = realPercentage + 0.25f;
                RenderSettings.fogDensity = 0.02f * realPercentage;
            }
        }

        private void UpdateUI()
        {
            TimeSpan time = this.timeSpan;

            // Rewrites the text only when the shown hour or minute changes; with the 240-second
            // cycle one game minute lasts 1/6 of a real second.
            if (time.Minutes != this.lastUiTime.Minutes || time.Hours != this.lastUiTime.Hours)
            {
                this.uiText.text = string.Format("{0:00}:{1:00}, {2} {3}", time.Hours, time.Minutes, this.dayStage, this.dayCount);
                this.lastUiTime = time;
            }
        }

        /// <summary>
        /// Skybox and fog colour are set only at these switches, so the scene's own settings hold
        /// until the first nightfall.
        /// </summary>
        private void OnDayStart()
	    {
            this.npcManager.OnDayStart();
            RenderSettings.skybox = this.skyboxDay;
            RenderSettings.fogColor = this.C_DAY_FOG_COLOR;

            MonoSingletonPersistent<CGoogleAnalytics>.Instance.SendLogEvent(new EventHitBuilder()
                .SetEventCategory("DayController")
                .SetEventAction("NewDay")
                .SetEventValue(dayCount));
        }

        private void OnNightStart()
        {
            this.npcManager.OnNightStart();
            RenderSettings.skybox = this.skyboxNight;
            RenderSettings.fogColor = this.C_NIGHT_FOG_COLOR;
        }

		/// <summary>
		/// The clock text picks up the new labels only at its next minute change, since UpdateUI
		/// redraws only then.
		/// </summary>
		public void OnLanguageChange()
		{
			this.C_DAY = MonoSingletonPersistent<CTranslation>.Instance.GetText("DayController.Day");
			this.C_NIGHT = MonoSingletonPersistent<CTranslation>.Instance.GetText("DayController.Night");
		}
    }
}
