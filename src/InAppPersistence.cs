/*
 * Records the purchase state of each product in PlayerPrefs, keyed by the product enum's name.
 */
using UnityEngine;

public class InAppPersistence
{

    public static bool IsProductPurchased(InAppProductName inAppProductName)
    {
        // A key never written reads as 1, cast to InAppPurchase. Only InAppPurchase.True counts as
        // purchased.
        InAppPurchase inAppPurchaseStatus = (InAppPurchase)PlayerPrefs.GetInt(inAppProductName.ToString(), 1);

        bool flag = inAppPurchaseStatus == InAppPurchase.True ? true : false;

        return flag;
    }

    public static void SetProductPurchased(InAppProductName inAppProductName)
    {
        PlayerPrefs.SetInt(inAppProductName.ToString(), (int)InAppPurchase.True);
    }

    public static void SetProductConsumed(InAppProductName inAppProductName)
    {
        PlayerPrefs.SetInt(inAppProductName.ToString(), (int)InAppPurchase.False);
    }
}
