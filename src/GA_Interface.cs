using UnityEngine;
using GameAnalyticsSDK;
using GameAnalyticsSDK.Setup;

public class GA_Interface
{
    private static GA_Interface sharedInstance = null ;
    public static GA_Interface Instance {
        get
        {
            if( sharedInstance == null)
            {
                sharedInstance = new GA_Interface ();
            }
            return sharedInstance;
        }
    }

    public void BusinessEvent(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature="")
    {
        #if UNITY_ANDROID
		GameAnalytics.NewBusinessEventGooglePlay(currency, amount, itemType, itemId, cartType, receipt, signature);
		#endif
    }

    // Custom resource events
    public void ResourceEvent(int flowType, string currency, float amount, string itemType, string itemId)
    {
        GameAnalytics.NewResourceEvent((GA_Resource.GAResourceFlowType)flowType, currency, amount, itemType, itemId);
    }

    // Custom progression events
    public void ProgressionEvent(int progressionStatus, string progression01)
    {
        GameAnalytics.NewProgressionEvent((GA_Progression.GAProgressionStatus)progressionStatus, progression01); 
    }

    // Custom progression events
    public void ProgressionEvent(int progressionStatus, string progression01, string progression02)
    {
        Debug.Log("@@@ ProgressionEvent:" + progressionStatus + "," + progression01 + "," + progression02);
        GameAnalytics.NewProgressionEvent((GA_Progression.GAProgressionStatus)progressionStatus, progression01, progression02);
    }

    // Custom progression events
    public void ProgressionEvent(int progressionStatus, string progression01, string progression02, string progression03)
    {
        GameAnalytics.NewProgressionEvent((GA_Progression.GAProgressionStatus)progressionStatus, progression01, progression02, progression03);
    }

    // Custom progression events
    public void ProgressionEvent(int progressionStatus, string progression01, int score)
    {
        GameAnalytics.NewProgressionEvent((GA_Progression.GAProgressionStatus)progressionStatus, progression01, score);
    }

    // Custom progression events
    public void ProgressionEvent(int progressionStatus, string progression01, string progression02, int score)
    {
        GameAnalytics.NewProgressionEvent((GA_Progression.GAProgressionStatus)progressionStatus, progression01, progression02, score);
    }

    // Custom progression events
    public void ProgressionEvent(int progressionStatus, string progression01, string progression02, string progression03, int score)
    {
        GameAnalytics.NewProgressionEvent((GA_Progression.GAProgressionStatus)progressionStatus, progression01, progression02, progression03, score);
    }

    // Custom design events
    public void DesignEvent(string eventName)
    {
        GameAnalytics.NewDesignEvent(eventName);
    }

    // Custom design events
    public void DesignEvent(string eventName, float eventValue)
    {
        GameAnalytics.NewDesignEvent(eventName, eventValue);
    }

    public void ErrorEvent(int severity, string message)
    {
        GameAnalytics.NewErrorEvent((GA_Error.GAErrorSeverity)severity, message);
    }
}
