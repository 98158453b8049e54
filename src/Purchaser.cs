/*
 * Wraps Unity IAP as an IStoreListener. Init registers every id as a consumable product and starts
 * initialization, and Unity IAP then calls OnInitialized or OnInitializeFailed, which report 1 or
 * 0 through the init callback. Each purchase is handed to the processPurchase callback and left
 * Pending, so the store keeps it open until it is confirmed. The controller and extensions are
 * static, so a second Purchaser sees the first one as initialized.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Unity IAP 商店: 初始化商品, 把商店的购买结果交给 PurcharseIOS。
/// 购买只挂起(Pending), 等服务器验证后由 PurcharseIOS 调 ConfirmPendingPurchase 完成
/// </summary>
public class Purchaser : IStoreListener
{
    public static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    public List<string> ProductConsumeableIDList = new List<string>();

    private Action<int> mInitCallback;
    private Action<object> mProcessPurchase;
    private Action<string> mOnPurchaseFailed;

    /// <summary>
    /// initCallback: 1 初始化成功, 0 失败
    /// </summary>
    public void Init(List<string> productIds, Action<int> initCallback, Action<object> processPurchase, Action<string> onPurchaseFailed)
    {
        // The product list and callbacks are replaced on every call, even when the store is
        // already initialized.
        ProductConsumeableIDList = productIds;
        mInitCallback = initCallback;
        mProcessPurchase = processPurchase;
        mOnPurchaseFailed = onPurchaseFailed;
        // When the store is already initialized, no Unity IAP callback follows, so initCallback is
        // not called on this path.
        if (IsInitialized())
        {
            return;
        }

        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        for (int i = 0; i < productIds.Count; i++)
        {
            builder.AddProduct(productIds[i], ProductType.Consumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
        if (mInitCallback != null)
        {
            mInitCallback(1);
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        if (mInitCallback != null)
        {
            mInitCallback(0);
        }
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        mProcessPurchase(args);
        // Pending keeps the transaction unfinished until ConfirmPendingPurchase is called for it.
        return PurchaseProcessingResult.Pending;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.id, failureReason));
        // The callback receives the failure reason as its enum name.
        mOnPurchaseFailed(failureReason.ToString());
    }
}
