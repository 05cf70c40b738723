/*
 * Central hub of UnityEvents through which game code requests purchases, ads, analytics and
 * achievements, while listeners attached to each event do the actual work. Callers use the public
 * methods, and each one fires its matching event. The analytics methods first copy their arguments
 * into public fields, so listeners read the request from those fields instead of receiving
 * parameters. Each call overwrites those shared fields, so a listener should read them during the
 * Invoke, before the next Send call. The class derives from a generic Singleton base.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
namespace PlatformPackage
{
    public class PlatformEvent : Singleton<PlatformEvent>
    {
        // IAP
        public UnityEvent initInAppPurchase = new UnityEvent();
        public UnityEvent restoreInAppPurchase = new UnityEvent();


        // Products
        public UnityEvent buyRemoveAds = new UnityEvent();
        public UnityEvent buyGem80 = new UnityEvent();
        public UnityEvent buyGem300 = new UnityEvent();
        public UnityEvent buyGem600 = new UnityEvent();
        public UnityEvent buyGem2000	= new UnityEvent();
        public UnityEvent buyGem5000	= new UnityEvent();

        public UnityEvent showRewardVideo = new UnityEvent();

        // Banner Ads
        public UnityEvent hideBannerAds = new UnityEvent();
        public UnityEvent showBannerAds = new UnityEvent();
        public UnityEvent moveBannerAdsToTop = new UnityEvent();
        public UnityEvent showBannerAdsBot = new UnityEvent();
        public UnityEvent destroyBannerAds = new UnityEvent();


        // Interstital Ads
        public UnityEvent showInterstitalAds = new UnityEvent();

        // Analytic
        public UnityEvent analyticView = new UnityEvent();
        public UnityEvent analyticEvent = new UnityEvent();

        // Example analyticView
        public string analyticViewName = string.Empty;

        // Example analyticEvent
        public string analyticCataloryName = string.Empty;
        public string analyticActionName = string.Empty;
        public string analyticLabelName = string.Empty;

        /// <summary>
        /// Only the six-argument SendEvent writes this field and the key and value names below.
        /// </summary>
        public long analyticValue;

        // Example OtherEvent
        public string analyticKeyName = string.Empty;
        public string analyticValName = string.Empty;

        // Achievement
        public UnityEvent openAchievementUI = new UnityEvent();
        public UnityEvent gamesServicesConnected = new UnityEvent();
        public UnityEvent achievementUnlockMission5 = new UnityEvent();
        public UnityEvent achievementUnlockMission10 = new UnityEvent();
        public UnityEvent achievementUnlockMission15 = new UnityEvent();
        public UnityEvent achievementUnlockMission20 = new UnityEvent();
        public UnityEvent achievementMissionCompleted = new UnityEvent();




        /// <summary>
        /// Each Buy and Show method only fires its event, and with no listener attached
        /// UnityEvent.Invoke does nothing.
        /// </summary>
        public void BuyRemoveAds()
        {
            buyRemoveAds.Invoke();
        }

        public void BuyGem80()
        {
            buyGem80.Invoke();
        }

        public void BuyGem300()
        {
            buyGem300.Invoke();
        }

        public void BuyGem600()
        {
            buyGem600.Invoke();
        }

        public void BuyGem2000()
        {
            buyGem2000.Invoke();
        }

        public void BuyGem5000()
        {
            buyGem5000.Invoke();
        }

        public void ShowRewardVideo()
        {
            showRewardVideo.Invoke();
        }

        /// <summary>
        /// The name is stored before the event fires, so listeners see the new value.
        /// </summary>
        public void SendView(string viewName)
        {
            analyticViewName = viewName;
            analyticView.Invoke();
        }

        public void SendEvent(string cataloryName, string actionName, string labelName)
        {
            analyticCataloryName = cataloryName;
            analyticActionName = actionName;
            analyticLabelName = labelName;
            analyticEvent.Invoke();
        }

        /// <summary>
        /// Unlike the three-argument overload, this also sets analyticValue, analyticKeyName and
        /// analyticValName. After a three-argument call those three fields still hold whatever the
        /// last six-argument call left in them.
        /// </summary>
        public void SendEvent(string cataloryName, string actionName, string labelName, long value, string keyName, string valueName)
        {
            analyticCataloryName = cataloryName;
            analyticActionName = actionName;
            analyticLabelName = labelName;
            analyticValue = value;
            analyticKeyName = keyName;
            analyticValName = valueName;
            analyticEvent.Invoke();
        }

        /// <summary>
        /// The argument is matched one below the number in each event name: 4 fires
        /// achievementUnlockMission5 and 19 fires achievementUnlockMission20. 21 fires
        /// achievementMissionCompleted, and any other value, including 20, fires nothing.
        /// </summary>
        public void UnlockAchievement(int mission)
        {
            switch (mission)
            {
                case 4:
                    achievementUnlockMission5.Invoke();

                    break;

                case 9:
                    achievementUnlockMission10.Invoke();

                    break;

                case 14:
                    achievementUnlockMission15.Invoke();

                    break;

                case 19:
                    achievementUnlockMission20.Invoke();

                    break;

                case 21:
                    achievementMissionCompleted.Invoke();

                    break;
            }
        }

        /// <summary>
        /// Fires the event that asks listeners to show the achievements screen.
        /// </summary>
        public void OpenAchievementUI()
        {
            openAchievementUI.Invoke();
        }
    }

}
