// Stand-in for the Tapjoy offer-wall plug-in: connecting always succeeds, and the points the host
// says the user earned on the offer wall are handed out when the game asks for them.
using System;
using System.Collections.Generic;

public static class TapjoyPlugin
{
    public static event Action connectCallSucceeded = delegate { };
    public static event Action connectCallFailed = delegate { };
    public static event Action<int> tapPointsEarned = delegate { };
    public static event Action showOffersFailed = delegate { };
    public static int pendingPoints, offersShown, alertsShown;

    public static void RequestTapjoyConnect(string appId, string secretKey, Dictionary<string, object> flags) { connectCallSucceeded(); }
    public static void GetTapPoints()
    {
        int points = pendingPoints;
        pendingPoints = 0;
        if (points > 0) tapPointsEarned(points);
    }
    public static void ShowOffers() { offersShown++; }
    public static void ShowDefaultEarnedCurrencyAlert() { alertsShown++; }
}
