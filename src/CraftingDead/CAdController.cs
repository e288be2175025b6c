/*
 * Schedules interstitial ads during play as a persistent singleton: Init loads the saved
 * lastAdTime and builds the ad providers, StartDisplayingAds arms the schedule, and Update counts
 * game-timer seconds only while an in-game controller exists and is not paused. The first ad comes
 * after a delay that can carry over between sessions through the lastAdTime preference, then one
 * ad follows every 140 counted seconds. Each ad runs as a coroutine that shows a countdown screen,
 * shows the AdMob interstitial, steps its close-wait enumerator once per frame, logs an analytics
 * event and hides the screen.
 */
using System;
using System.Collections;
using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
    public class CAdController : MonoSingletonPersistent<CAdController>
    {
        private enum EState
        {
            /// <summary>
            /// Nelze ukázat.
            /// </summary>
            Disabled,
            /// <summary>
            /// Uživatel teprve spustil hru
            /// </summary>
            InitialWaiting,
            /// <summary>
            /// Nyní zobrazujeme reklamy pravidelně
            /// </summary>
            WaitingBetweenAds,
        }

        private AdMob adMob;
        private AdColonyAds adColony;
        /// <summary>
        /// Starts as Disabled, the enum default, until StartDisplayingAds is called.
        /// </summary>
        private EState state;
        /// <summary>
        /// Seconds summed from CTimer.deltaTime since the state began or the last ad; reset to 0
        /// after each ad.
        /// </summary>
        private float time;
        /// <summary>
        /// Seconds of play already counted toward the first ad, persisted under "lastAdTime"; -1
        /// means the first ad has been shown, and 0 is the default when nothing is saved.
        /// </summary>
        private float lastAdTime;
        /// <summary>
        /// True in the main menu, where no CInGameController exists, or while the game is paused;
        /// Update returns early then, so the ad timer stops.
        /// </summary>
        private bool inMenuOrGamePaused { get { return MonoSingleton<CInGameController>.IsNull || MonoSingleton<CInGameController>.GetInstance().paused; } }

        public override void OnLoaded()
        {
            base.OnLoaded();
            Init();
        }

        public void Init()
        {
            lastAdTime = PlayerPrefsX.GetFloat("lastAdTime", 0);
            adColony = new AdColonyAds();
            adMob = new AdMob();
            // The game timer is initialised here because Update reads its deltaTime.
            MonoSingletonPersistent<CTimer>.GetInstance().Init();
            // The interstitial is created ahead of time so ShowAdInstantly has one ready.
            adMob.CreateInterstitialAd();
        }

        public void StartDisplayingAds()
        {
            // A stored -1 means the first ad already ran, so the regular cycle starts at once;
            // otherwise only a Disabled controller moves to InitialWaiting, so a repeated call
            // leaves a running wait alone.
            if (lastAdTime == -1)
            {
                state = EState.WaitingBetweenAds;
            }
            else if (state == EState.Disabled)
            {
                state = EState.InitialWaiting;
            }
        }

        void Update()
        {
            if(AutoSerializedAsset<CConfigDebug>.GetInstance().noShowAds || inMenuOrGamePaused)
                return;

            switch (state)
            {
                case EState.InitialWaiting:
                    {
                        // Example: 30 saved seconds give 120 - 30 = 90 seconds to wait, the
                        // default 0 gives 120, and a negative value gives 140.
                        float waitForNextAd = lastAdTime >= 0 ? 120 - lastAdTime : 140;
                        time += MonoSingletonPersistent<CTimer>.GetInstance().deltaTime;
                        if (time >= waitForNextAd)
                        {
                            ShowRandomAd();
                            time = 0;
                            state = EState.WaitingBetweenAds;
                            // Writing -1 makes later sessions skip the initial wait and go
                            // straight to the 140-second cycle.
                            if (lastAdTime >= 0)
                            {
                                lastAdTime = -1;
                                PlayerPrefsX.SetFloat("lastAdTime", lastAdTime);
                            }
                        }
                        else
                        {
                            if (lastAdTime >= 0)
                            {
                                // While waiting, the saved value is the loaded start plus
                                // CInGameController.gameTime, so quitting early resumes the
                                // countdown next session; the in-memory lastAdTime is not changed,
                                // so waitForNextAd stays fixed for this session.
                                PlayerPrefsX.SetFloat("lastAdTime", lastAdTime + MonoSingleton<CInGameController>.GetInstance().gameTime);
                            }
                        }
                        break;
                    }
                case EState.WaitingBetweenAds:
                    {
                        time += MonoSingletonPersistent<CTimer>.GetInstance().deltaTime;
                        if (time >= 140)
                        {
                            ShowRandomAd();
                            time = 0;
                        }
                        break;
                    }
                default:
                    break;
            }
        }

        public void ShowRandomAd()
        {
            StartCoroutine(ShowAdCoroutine());
        }

        private IEnumerator ShowAdCoroutine()
        {
            CUICommercialBreak screen = MonoSingleton<CInGameController>.GetInstance().commercialBreakScreen;
            screen.Show();
            // Displays 2 then 1: timer starts at 3, the test 3 > 1 passes and leaves 2, then 2 > 1
            // leaves 1, and 1 > 1 ends the loop, so about two seconds pass.
            for (float timer = 3f; timer-- > 1f; )
            {
                screen.SetText((int)timer);
                yield return new WaitForSeconds(1f);
            }

            IEnumerator enumerator = null;
            var randomAds = UnityEngine.Random.Range(0, 3);
            randomAds = 0;
            switch (randomAds)
            {
                case 0:
                    adMob.ShowAdInstantly();
                    enumerator = adMob.WaitForClose();
                    AnalyticsSendAdEvent("AdMob");
                    break;
                case 1:
                    adColony.ShowAd();
                    enumerator = adColony.WaitForAdClose();
                    AnalyticsSendAdEvent("AdColony");
                    break;
            }

            // The provider's wait enumerator is stepped by hand, one MoveNext per frame, so the
            // countdown screen stays up until it finishes; values it yields are not interpreted.
            while (enumerator.MoveNext())
            {
                yield return null;
            }

            screen.Hide();
        }

        private void AnalyticsSendAdEvent(string pAdName)
        {
            // Logs one event with category AdImpression, the provider name as action and value 0.
            MonoSingletonPersistent<CGoogleAnalytics>.Instance.SendLogEvent(new EventHitBuilder()
                    .SetEventCategory("AdImpression")
                    .SetEventAction(pAdName)
                    .SetEventValue(0));
        }
    }
}
