// Stand-in for the Android native plug-in the scripts call (singletons, events, Google Play
// sign-in, leaderboards and achievements, sharing, billing, analytics, AdMob, dialogs, +1 button).
// These are outside services: nothing here talks to a device or a server; each call is recorded and
// answered the way the plug-in answers, and billing never takes a payment (a purchase always fails).
using System;
using System.Collections.Generic;
using UnityEngine;

public class CEvent
{
    public string name;
    public object data;
    public CEvent(string name, object data) { this.name = name; this.data = data; }
}

// Listeners by event name, as the plug-in's dispatcher keeps them.
public class EventDispatcher
{
    readonly Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

    public void addEventListener(string eventName, Action handler) { Add(eventName, handler); }
    public void addEventListener(string eventName, Action<CEvent> handler) { Add(eventName, handler); }
    public void removeEventListener(string eventName, Action handler) { Remove(eventName, handler); }
    public void removeEventListener(string eventName, Action<CEvent> handler) { Remove(eventName, handler); }

    void Add(string eventName, Delegate handler)
    {
        if (!listeners.ContainsKey(eventName)) listeners[eventName] = new List<Delegate>();
        listeners[eventName].Add(handler);
    }
    void Remove(string eventName, Delegate handler)
    {
        if (listeners.ContainsKey(eventName)) listeners[eventName].Remove(handler);
    }

    public void dispatch(string eventName, object data = null)
    {
        if (!listeners.ContainsKey(eventName)) return;
        foreach (Delegate d in listeners[eventName].ToArray())
        {
            if (d is Action) ((Action)d)();
            else ((Action<CEvent>)d)(new CEvent(eventName, data));
        }
    }
}

public class SA_Singleton<T> : EventDispatcher where T : new()
{
    static T single;
    public static T instance { get { if (single == null) single = new T(); return single; } }
}

public enum GPConnectionState { STATE_UNCONFIGURED, STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
    public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;

    public void connect()
    {
        // Connects at once, with no sign-in screen and no way to fail, unlike the plug-in.
        state = GPConnectionState.STATE_CONNECTED;
        dispatch("player_connected");
    }
    public void disconnect()
    {
        state = GPConnectionState.STATE_DISCONNECTED;
        dispatch("player_disconnected");
    }
}

public class GP_GamesResult
{
    public string leaderboardId;
    public bool isSuccess = true;
    public GP_GamesResult(string leaderboardId) { this.leaderboardId = leaderboardId; }
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
    public static event Action<GP_GamesResult> ActionSoreSubmited = delegate { };
    public readonly Dictionary<string, long> scores = new Dictionary<string, long>();
    public readonly Dictionary<string, int> achievements = new Dictionary<string, int>();
    public int leaderBoardsShown;

    public void SubmitScore(string leaderboardId, long score)
    {
        scores[leaderboardId] = score;
        // The result is queued in Host.answers rather than dispatched, so listeners get it only
        // when the host runs it, and it is always marked successful.
        Host.answers.Add(() => ActionSoreSubmited(new GP_GamesResult(leaderboardId)));
    }
    public void IncrementAchievementById(string achievementId, int steps)
    {
        int had;
        achievements.TryGetValue(achievementId, out had);
        achievements[achievementId] = had + steps;
    }
    /// <summary>
    /// Only counts calls; the plug-in opens the Google Play leaderboards screen.
    /// </summary>
    public void ShowLeaderBoardsUI() { leaderBoardsShown++; }
}

public static class AndroidSocialGate
{
    public static string caption, message;
    public static Texture2D image;
    public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern)
    {
        AndroidSocialGate.caption = caption;
        AndroidSocialGate.message = message;
        image = texture;
    }
}

public class AndroidMessage
{
    public static readonly List<string> shown = new List<string>();
    public string title, message;
    public static AndroidMessage Create(string title, string message)
    {
        // Only records the text; the plug-in shows a native dialog.
        shown.Add(title + (message == "" ? "" : ": " + message));
        return new AndroidMessage { title = title, message = message };
    }
}

public class GooglePurchaseTemplate { public string SKU; }

public class GoogleProductTemplate { public string SKU, price; }

public class BillingResult
{
    public const int BILLING_RESPONSE_RESULT_OK = 0, BILLING_RESPONSE_RESULT_USER_CANCELED = 1;
    public int response;
    public string message;
    public GooglePurchaseTemplate purchase;
    public BillingResult(int response, string message) { this.response = response; this.message = message; }
    public bool isSuccess { get { return response == BILLING_RESPONSE_RESULT_OK; } }
}

public class AndroidInventory
{
    public readonly Dictionary<string, GoogleProductTemplate> products = new Dictionary<string, GoogleProductTemplate>();
    public GoogleProductTemplate GetProductDetails(string SKU)
    {
        GoogleProductTemplate p;
        return products.TryGetValue(SKU, out p) ? p : null;
    }
}

// The store: its catalog (SKU -> price) is set by the host, as a store console would be.
public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
    public readonly Dictionary<string, string> catalog = new Dictionary<string, string>();
    public readonly AndroidInventory inventory = new AndroidInventory();
    public readonly List<string> consumed = new List<string>();

    public void loadStore() { dispatch("on_billing_setup_finished", new BillingResult(BillingResult.BILLING_RESPONSE_RESULT_OK, "Setup successful.")); }
    public void retrieveProducDetails()
    {
        foreach (KeyValuePair<string, string> p in catalog)
            inventory.products[p.Key] = new GoogleProductTemplate { SKU = p.Key, price = p.Value };
        dispatch("on_retrieve_produc_finished", new BillingResult(BillingResult.BILLING_RESPONSE_RESULT_OK, "Products retrieved."));
    }
    // No payment can be taken here: every purchase comes back unpaid.
    public void purchase(string SKU)
    {
        BillingResult r = new BillingResult(BillingResult.BILLING_RESPONSE_RESULT_USER_CANCELED, "Purchase not paid.");
        r.purchase = new GooglePurchaseTemplate { SKU = SKU };
        dispatch("on_product_purchased", r);
    }
    public void consume(string SKU) { consumed.Add(SKU); }
}

public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics>
{
    public bool tracking;
    public readonly List<string> sent = new List<string>();
    public void StartTracking() { tracking = true; }
    /// <summary>
    /// Events and views are only recorded here; nothing is sent to Google Analytics.
    /// </summary>
    public void SendEvent(string category, string action, string label) { sent.Add(category + "/" + action + "/" + label); }
    public void SendView(string screen) { sent.Add("view/" + screen); }
}

// Interstitials: a load always brings one placeholder ad, which a show opens.
public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
{
    public string bannersUnitId, interstitialsUnitId;
    public bool started;
    public int interstitialsShown;
    public void Init(string adUnitId) { bannersUnitId = adUnitId; }
    public void SetInterstisialsUnitID(string adUnitId) { interstitialsUnitId = adUnitId; }
    public void StartInterstitialAd() { started = true; }
    public void LoadInterstitialAd() { dispatch("on_interstitial_ad_loaded"); }
    public void ShowInterstitialAd()
    {
        interstitialsShown++;
        dispatch("on_interstitial_ad_opened");
    }
}

public enum AN_PlusBtnSize { SIZE_SMALL, SIZE_MEDIUM, SIZE_TALL, SIZE_STANDARD }
public enum AN_PlusBtnAnnotation { ANNOTATION_INLINE, ANNOTATION_BUBBLE, ANNOTATION_NONE }

// The native +1 button; Click is the user's tap on it (the host's part).
public class AN_PlusButton
{
    public static readonly List<AN_PlusButton> buttons = new List<AN_PlusButton>();
    public event Action ButtonClicked = delegate { };
    public string url;
    public TextAnchor gravity;
    public bool visible = true;
    public AN_PlusButton(string url, AN_PlusBtnSize size, AN_PlusBtnAnnotation annotation) { this.url = url; buttons.Add(this); }
    public void SetGravity(TextAnchor anchor) { gravity = anchor; }
    public void Show() { visible = true; }
    public void Hide() { visible = false; }
    public void Click() { ButtonClicked(); }
}
