// Stand-in for the billing SDK (Unibiller): no store is reachable, so every purchase answers failed
// (unpaid) unless a test has set the next one paid.
using System;
using UnityEngine;

public static class Unibiller
{
    public static event Action<string> onPurchaseCompleted;
    public static event Action<string> onPurchaseFailed;

    private static bool nextPaid;

    public static void initiatePurchase(string itemId)
    {
        Debug.Log("[Billing] purchase requested: " + itemId);
        if (nextPaid)
        {
            nextPaid = false;
            Debug.Log("[Billing] purchase completed: " + itemId);
            if (onPurchaseCompleted != null)
                onPurchaseCompleted(itemId);
        }
        else
        {
            Debug.Log("[Billing] purchase failed (unpaid): " + itemId);
            if (onPurchaseFailed != null)
                onPurchaseFailed(itemId);
        }
    }

    // test-only: makes the next purchase complete (paid) or fail (unpaid).
    public static void hostSetPaid(bool paid)
    {
        nextPaid = paid;
    }
}
