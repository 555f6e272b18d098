/*
 * Static helpers wrap Unity Ads: initAds applies Config's ad setup and initializes the SDK once
 * with the platform's game ID, and showAds plays a video on a play-count schedule. Both show
 * methods silently skip when no ad is ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI; 

public class AdsManager : MonoBehaviour {

    public static int eachTimeToShow = 2;

    public static void initAds() { 
        Config.setupShowingAds();
        if(Advertisement.isInitialized == false) {
            if(Config.isAndroid()) {
                Advertisement.Initialize("YOUR_ANDROID_GAME_ID", false); 
            } else {
                Advertisement.Initialize("YOUR_IOS_GAME_ID", false); 
            }
        }  
    }

    public static void showAds() {
        // With eachTimeToShow at 2, numOfPlay 1 gives 2 % 2 == 0 and shows, while numOfPlay 2
        // skips, so an ad appears every second play.
        if((Config.numOfPlay + 1)   %  eachTimeToShow == 0 && Config.isShowingAds) {
            showVideoAds(); 
        }
    }

    public static void showVideoAds() {
        if(isVideoReady()) {
            Advertisement.Show("defaultZone"); 
        }
    }

    public static void showRewardVideoAds() {
        if(isVideoReady()) {
            Advertisement.Show("rewardedVideoZone");  
        }
    }

    public static bool isVideoReady() {
        return Advertisement.IsReady();
    }
    
}
