/*
 * Wraps Unity IAP to buy and restore the products listed in InAppSettings, showing a loader and
 * messages and raising success or failure events. PurchaseProduct and RestorePurchase record the
 * pending request in currentRequestType and, if the store is not set up yet, call Initialize;
 * OnInitialized then resumes that request. purchaseInProgress blocks overlapping requests and is
 * cleared by ProcessPurchase, OnPurchaseFailed and the restore callbacks. Completed purchases are
 * saved through InAppPersistence, so a later attempt to buy the same product is refused as already
 * purchased.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

#region IN APP PRODUCTDATA
[Serializable]
public class InAppProductData
{
    public InAppProductName InAppProductName;
    public ProductType InAppProductType;
    public string InAppProductID;
}

/// <summary>
/// Filled from the matching InAppProductData. If no configured ID matches, the product fields keep
/// their defaults.
/// </summary>
public class PurchaseResultEventArgs : EventArgs
{
    public InAppProductName InAppProductName;
    public ProductType InAppProductType;
    public string InAppProductID;
    public InAppRequestType InAppRequestType;
    public InAppResult InAppResult;
}
#endregion

public class InAppPurchaseController : MonoBehaviour, IStoreListener
{
    public Canvas InAppCanvas;
    public InAppMsg InAppMsg;
    public InAppLoader InAppLoader;
    public InAppSettings InAppSettings;

    #region DELEGATE

    /// <summary>
    /// Raised for both purchases and restores. InAppRequestType in the args tells them apart.
    /// </summary>
    public event EventHandler<PurchaseResultEventArgs> InAppPurchaseSuccess;

    protected void OnInAppPurchaseSuccess(PurchaseResultEventArgs args)
    {
        if (InAppPurchaseSuccess != null)
        {
            InAppPurchaseSuccess(this, args);
        }
    }

    public event EventHandler<EventArgs> InAppPurchaseFailed;

    protected void OnInAppPurchaseFailed(EventArgs args)
    {
        if (InAppPurchaseFailed != null)
        {
            InAppPurchaseFailed(this, args);
        }
    }
    #endregion

    #region IN APP PRODUCT DATALIST

    /// <summary>
    /// Copy of the InAppSettings list, built in Awake. It maps product names to store IDs and types
    /// in both directions.
    /// </summary>
    private List<InAppProductData> InAppProductDataList;
    #endregion

    #region IN APP VARIABLE

    private IStoreController storeController;
    private IExtensionProvider storeExtensionProvider;
    private IAppleExtensions iAppleExtensions;
    /// <summary>
    /// Holds the pending request across the asynchronous Initialize call, so OnInitialized and
    /// ProcessPurchase know which request to finish.
    /// </summary>
    private InAppRequestType currentRequestType;
    private InAppProductName currentProductName;

    /// <summary>
    /// True from the moment a purchase or restore is sent to the store until a store callback or
    /// the nothing-to-restore check resolves it.
    /// </summary>
    private bool purchaseInProgress;

    private string lastTransationID;
    private string lastReceipt;

    #endregion

    #region REGISTER ACTION

    /// <summary>
    /// Store callback after UnityPurchasing.Initialize succeeds. It keeps the controller and
    /// extensions that IsInitialized checks, then runs the request queued by PurchaseProduct or
    /// RestorePurchase.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
        storeExtensionProvider = extensions;
        iAppleExtensions = extensions.GetExtension<IAppleExtensions>();
        iAppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);

        Debug.Log("#######  Initialize Success");

        if (currentRequestType == InAppRequestType.Purchase)
        {
            PurchaseProductAction();
        }

        if (currentRequestType == InAppRequestType.Restore)
        {
            RestorePurchaseAction();
        }
    }
    /// <summary>
    /// Hides the loader shown by Initialize. purchaseInProgress was not set before initialization,
    /// so nothing else needs resetting.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("#######  Initialize Failed : " + error);

        InAppLoader.Hide();

        InAppMsg.ShowMandatory(" Connection Failer");

        OnInAppPurchaseFailed(EventArgs.Empty);
    }

    /// <summary>
    /// Called by the store for each completed transaction, including those replayed by a restore.
    /// It saves the product as purchased, then builds the event args.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs eventArgs)
    {
        // Clearing this flag is what tells CheckForNothingToRestore that at least one restored
        // transaction arrived.
        purchaseInProgress = false;
        InAppLoader.Hide();

        foreach (InAppProductData inAppProductData in InAppProductDataList)
        {
            if (inAppProductData.InAppProductID == eventArgs.purchasedProduct.definition.id)
            {
                InAppPersistence.SetProductPurchased(inAppProductData.InAppProductName);
                break;
            }
        }

        //RAISE EVENT
        PurchaseResultEventArgs purchaseResultEventArgs = new PurchaseResultEventArgs();
        purchaseResultEventArgs.InAppResult = InAppResult.Success;
        foreach (InAppProductData inAppProductData in InAppProductDataList)
        {
            if (inAppProductData.InAppProductID == eventArgs.purchasedProduct.definition.id)
            {
                purchaseResultEventArgs.InAppProductID = inAppProductData.InAppProductID;
                purchaseResultEventArgs.InAppProductName = inAppProductData.InAppProductName;
                purchaseResultEventArgs.InAppProductType = inAppProductData.InAppProductType;
                break;
            }
        }

        // If neither request type is current, no message or event is raised, though the purchase
        // is still saved and reported complete.
        if (currentRequestType == InAppRequestType.Purchase)
        {
            purchaseResultEventArgs.InAppRequestType = InAppRequestType.Purchase;

            InAppMsg.ShowOptional(InAppRequestType.Purchase, InAppResult.Success);

            OnInAppPurchaseSuccess(purchaseResultEventArgs);
        }

        if (currentRequestType == InAppRequestType.Restore)
        {
            purchaseResultEventArgs.InAppRequestType = InAppRequestType.Restore;

            InAppMsg.ShowMandatory("Restore Success");

            OnInAppPurchaseSuccess(purchaseResultEventArgs);
        }

        // Complete tells Unity IAP the transaction is finished, so it is not delivered again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product item, PurchaseFailureReason error)
    {
        purchaseInProgress = false;
        InAppLoader.Hide();
        InAppMsg.ShowOptional(InAppRequestType.Purchase, InAppResult.Failer);

        OnInAppPurchaseFailed(EventArgs.Empty);
    }

    #endregion

    #region I_APPLE_EXTENSION

    void OnDeferred(Product item)
    {
    }

    /// <summary>
    /// Callback for RestoreTransactions. Failure ends the restore at once, while success waits for
    /// CheckForNothingToRestore.
    /// </summary>
    void OnTransactionsRestored(bool success)
    {
        if (success)
        {
            StartCoroutine(CheckForNothingToRestore());
        }

        if (!success)
        {
            purchaseInProgress = false;
            InAppLoader.Hide();
            InAppMsg.ShowOptional(InAppRequestType.Restore, InAppResult.Failer);

            OnInAppPurchaseFailed(EventArgs.Empty);
        }
    }

    IEnumerator CheckForNothingToRestore()
    {
        // Gives ProcessPurchase 0.2 seconds to receive restored transactions. If
        // purchaseInProgress is still true after that, none came and the restore is reported as
        // empty.
        yield return new WaitForSeconds(0.2f);

        if (purchaseInProgress)
        {
            purchaseInProgress = false;
            InAppLoader.Hide();
            InAppMsg.ShowMandatory("Nothing To Restore");

            OnInAppPurchaseFailed(EventArgs.Empty);
        }
    }
    #endregion

    #region SELF METHOD CALLER

    void Awake()
    {
        // Enables the canvas but starts with both the message and the loader hidden.
        InAppCanvas.enabled = true;

        InAppMsg.Hide();
        InAppLoader.Hide();

        InAppProductDataList = new List<InAppProductData>();

        // Each entry is copied into a new InAppProductData object.
        foreach (var item in InAppSettings.InAppProductDataList)
        {
            InAppProductData temp = new InAppProductData();
            temp.InAppProductName = item.InAppProductName;
            temp.InAppProductType = item.InAppProductType;
            temp.InAppProductID = item.InAppProductID;

            InAppProductDataList.Add(temp);
        }
    }

    /// <summary>
    /// OnInitialized sets both store objects together, so either being null means initialization
    /// has not finished.
    /// </summary>
    bool IsInitialized()
    {
        return storeController != null && storeExtensionProvider != null;
    }
    void Initialize()
    {
        if (storeController == null)
        {
            InAppLoader.Show();

            // Registers each configured product ID with its type before initialization starts.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (var item in InAppProductDataList)
            {
                builder.AddProduct(item.InAppProductID, item.InAppProductType);
            }

            // Now kick off approval service with selected products
            UnityPurchasing.Initialize(this, builder);
        }
    }

    /// <summary>
    /// Looks up the store product for currentProductName by its configured ID, then starts the
    /// purchase. The result comes back through ProcessPurchase or OnPurchaseFailed.
    /// </summary>
    void PurchaseProductAction()
    {
        Product product = null;

        foreach (var item in InAppProductDataList)
        {
            if (currentProductName == item.InAppProductName)
            {
                product = storeController.products.WithID(item.InAppProductID);
                break;
            }
        }

        InAppLoader.Show();

        purchaseInProgress = true;
        storeController.InitiatePurchase(product);
    }

    /// <summary>
    /// Checks run in order. With no network it fails at once. While another request runs, it shows
    /// an in-progress message. A product already saved as purchased is refused. Otherwise the store
    /// is initialized first, or the purchase starts directly.
    /// </summary>
    public void PurchaseProduct(InAppProductName productName)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            InAppMsg.ShowMandatory(" Network Failer");
            OnInAppPurchaseFailed(EventArgs.Empty);
            return;
        }

        if (purchaseInProgress)
        {
            InAppMsg.ShowOptional(InAppRequestType.Purchase, InAppResult.InProgress);
        }
        else
        {
            if (InAppPersistence.IsProductPurchased(productName))
            {
                InAppMsg.ShowOptional(InAppRequestType.Purchase, InAppResult.AlreadyPurchased);
            }
            else
            {
                if (!IsInitialized())
                {
                    currentProductName = productName;
                    currentRequestType = InAppRequestType.Purchase;
                    Initialize();
                }
                else
                {
                    currentProductName = productName;
                    currentRequestType = InAppRequestType.Purchase;
                    PurchaseProductAction();
                }
            }
        }
    }

    void RestorePurchaseAction()
    {
        // A restore only starts on iOS players. On other platforms nothing happens and no event is
        // raised.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            InAppLoader.Show();

            purchaseInProgress = true;
            currentRequestType = InAppRequestType.Restore;
            iAppleExtensions.RestoreTransactions(OnTransactionsRestored);
        }
    }

    /// <summary>
    /// Uses the same checks as PurchaseProduct, without the already-purchased test.
    /// </summary>
    public void RestorePurchase()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            InAppMsg.ShowMandatory(" Network Failer");
            OnInAppPurchaseFailed(EventArgs.Empty);
            return;
        }

        if (purchaseInProgress)
        {
            InAppMsg.ShowOptional(InAppRequestType.Purchase, InAppResult.InProgress);
        }
        else
        {
            if (!IsInitialized())
            {
                currentRequestType = InAppRequestType.Restore;
                Initialize();
            }
            else
            {
                currentRequestType = InAppRequestType.Restore;
                RestorePurchaseAction();
            }
        }
    }
    #endregion

    #region Demo Methods
    /// <summary>
    /// testMode 2 selects the success path, which simulates a purchase after 0.5 seconds without
    /// the store. A value of 1 would simulate a failure.
    /// </summary>
    public void PurchaseProductDemo(InAppProductName productName)
    {
        var testMode = 2;
        currentProductName = productName;
        switch (testMode)
        {
            case 1:
                {
                    StartCoroutine(OnInAppPurchaseFailedEventRaise());
                    break;
                }
            case 2:
                {
                    StartCoroutine(OnInAppPurchaseSuccessWithSuccess());
                    break;
                }
        }
    }
    IEnumerator OnInAppPurchaseFailedEventRaise()
    {
        InAppMsg.ShowMandatory("Network Failer");

        yield return new WaitForSeconds(0.5f);
        OnInAppPurchaseFailed(EventArgs.Empty);
    }

    IEnumerator OnInAppPurchaseSuccessWithSuccess()
    {
        InAppLoader.Show();

        yield return new WaitForSeconds(0.5f);

        InAppLoader.Hide();
        // Saves the purchase just as ProcessPurchase does, so a later real PurchaseProduct call
        // treats this product as already purchased.
        InAppPersistence.SetProductPurchased(currentProductName);

        //RAISE EVENT
        PurchaseResultEventArgs purchaseResultEventArgs = new PurchaseResultEventArgs();
        purchaseResultEventArgs.InAppRequestType = InAppRequestType.Purchase;
        purchaseResultEventArgs.InAppProductName = currentProductName;
        purchaseResultEventArgs.InAppResult = InAppResult.Success;
        OnInAppPurchaseSuccess(purchaseResultEventArgs);
    }
    #endregion
}
