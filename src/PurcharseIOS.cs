/*
 * iOS App Store purchase flow on Unity IAP through a Purchaser wrapper. BuyProduct remembers the
 * product id and asks the game server for a pay order; the S2C_CreatePayOrder reply starts the
 * store purchase through BuyProductID. The store answers through ProcessPurchase, which sends the
 * receipt to the server for verification, or through OnPurchaseFailed. The S2C_VerifyPayOrder
 * reply reports success to PurchaseMgr and then confirms the pending store purchase. Init must
 * have created mPurchaser before BuyProduct, BuyProductID or confirmation are called.
 */
using LitJson;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;

public class PurcharseIOS
{

    /// <summary>
    /// Created once by Init; the store controller itself is read from the static
    /// Purchaser.m_StoreController.
    /// </summary>
    public Purchaser mPurchaser;
    /// <summary>
    /// Only the latest product id is kept, so a second BuyProduct before the order reply replaces
    /// the first.
    /// </summary>
    private string mCurProductId;
    private string mPayOrderIdx;

    public PurcharseIOS()
    {
    }
    /// <summary>
    /// Repeated calls keep the first Purchaser and its callbacks but register the verify handler
    /// again.
    /// </summary>
    public void Init(List<string> productList, Action<int> initCallback)
    {
        if (mPurchaser == null)
        {
            mPurchaser = new Purchaser();
            mPurchaser.Init(productList, initCallback, ProcessPurchase, OnPurchaseFailed);
        }

        if (GameClient.Instance != null)
        {
            GameClient.Instance.RegisterNetCodeHandlerSym(SymmetricEnum.VerifyPayOrder, S2C_VerifyPayOrder);
        }
    }

    public void ProcessPurchase(object argsObj)
    {
        PurchaseEventArgs args = (PurchaseEventArgs)argsObj;
        if (GameClient.Instance != null)
        {
            // Registering again here means the verify reply is handled even if Init ran while
            // GameClient.Instance was null.
            GameClient.Instance.RegisterNetCodeHandlerSym(SymmetricEnum.VerifyPayOrder, S2C_VerifyPayOrder);
        }
        // Only ids in ProductConsumeableIDList are accepted; a match with a null receipt falls
        // through to the failure path like an unknown id.
        for (int i = 0; i < mPurchaser.ProductConsumeableIDList.Count; i++)
        {
            if (args.purchasedProduct.definition.id.Equals(mPurchaser.ProductConsumeableIDList[i]))
            {
                if (args.purchasedProduct.receipt != null)
                {
                    // The receipt JSON is mapped to PurcharseReceipt to get the Store,
                    // TransactionID and Payload sent to the server.
                    PurcharseReceipt pr = JsonMapper.ToObject<PurcharseReceipt>(args.purchasedProduct.receipt);
                    Debug.Log(string.Format("购买返回，向服务器请求. Product: '{0}' | {1}", args.purchasedProduct.definition.id, args.purchasedProduct.receipt.Length));
                    Debug.Log(string.Format("购买返回，向服务器请求.{0}|{1}|{2}", pr.Store, pr.TransactionID, pr.Payload.Length));

                    // The method returns after sending, which skips the failure message and error
                    // log below.
                    GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_VerifyPayOrder(args.purchasedProduct.definition.id, pr.TransactionID, pr.Store, pr.Payload), false);
                    return;
                }
            }
        }
        if (UIRootMgr.Instance != null)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(LangMgr.GetByCnText("购买失败,商品错误"), Color.red);
        }

        Debug.LogError(string.Format("ProcessPurchase: 失败. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
    }

    public void OnPurchaseFailed(string failureReason)
    {
        if (UIRootMgr.Instance != null)
        {
            UIRootMgr.Instance.IsLoading = false;
            // Clears the loading state set by BuyProductID before showing the store's reason.
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(LangMgr.GetTextFormat("购买失败({0})", failureReason.ToString()), Color.red);
        }
    }

    public void BuyProductID(string productId)
    {
        if (mPurchaser.IsInitialized())
        {
            if (UIRootMgr.Instance != null)
            {
                // Loading stays on until OnPurchaseFailed or S2C_VerifyPayOrder clears it.
                UIRootMgr.Instance.IsLoading = true;
            }
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = Purchaser.m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("正在购买 product : '{0}'", product.definition.id)); // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                Purchaser.m_StoreController.InitiatePurchase(product);
            }
            else {
                // ... report the unavailability of the product.
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else {
            Debug.LogError("BuyProductID FAIL. Not initialized.");
            if (UIRootMgr.Instance != null)
            {
                UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(LangMgr.GetByCnText("购买失败,商品初始化失败"), Color.red);
            }
            if (UIRootMgr.Instance != null)
            {
                UIRootMgr.Instance.IsLoading = false;
            }
        }
    }
    public void BuyProduct(int rechargeId, string productId)
    {
        if (!mPurchaser.IsInitialized())
        {
            if (UIRootMgr.Instance != null)
            {
                UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(LangMgr.GetByCnText("商店初始失败"), Color.red);
            }
        }

        if (GameClient.Instance != null)
        {
            // The create-order handler is registered only here, so S2C_CreatePayOrder is handled
            // only after a BuyProduct call.
            GameClient.Instance.RegisterNetCodeHandlerSym(SymmetricEnum.CreatePayOrder, S2C_CreatePayOrder);
        }
        mCurProductId = productId;
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_CreatePayOrder(PurchaserChannel.AppStore, rechargeId, string.Empty), true);
    }

    private void S2C_CreatePayOrder(BinaryReader ios)
    {
        SymmetricPacket.S2C_CreatePayOrder packet = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_CreatePayOrder>(SymmetricEnum.CreatePayOrder, ios);
        Debug.Log("收到S2C_CreatePayOrder:" + packet.OrderIdx);

        // mPayOrderIdx is stored, then the store purchase starts for the id saved by BuyProduct.
        mPayOrderIdx = packet.OrderIdx;
        BuyProductID(mCurProductId);
    }

    private void S2C_VerifyPayOrder(BinaryReader ios)
    {
        if (UIRootMgr.Instance != null)
        {
            UIRootMgr.Instance.IsLoading = false;
        }
        SymmetricPacket.S2C_VerifyPayOrder packet = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_VerifyPayOrder>(SymmetricEnum.VerifyPayOrder, ios);
        Debug.Log("收到自身服务器购买返回 ,success:" + packet.IsSuccess);
        if (packet.IsSuccess)
        {
            PurchaseMgr.Instance.BuySuccess(packet.ProductId);
        }
        // Confirmation runs whether or not verification succeeded, so the store transaction is
        // finished in both cases.
        ComfirmPendingProductID(packet.ProductId);
    }

    private void ComfirmPendingProductID(string productId)
    {
        if (mPurchaser.IsInitialized())
        {
            Product product = Purchaser.m_StoreController.products.WithID(productId);
            // Confirmation needs the product to be found and still available; otherwise only a log
            // line is written.
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("正在确认购买 product : '{0}'", product.definition.id));
                Purchaser.m_StoreController.ConfirmPendingPurchase(product);
            }
            else {
                // ... report the unavailability of the product.
                Debug.Log(string.Format("BuyProductID: FAIL. Not purchasing product: {0}   availableToPurchase:{1}", productId, product != null && product.availableToPurchase));
            }
        }
        else {
            Debug.LogError("BuyProductID FAIL. Not initialized.");
            if (UIRootMgr.Instance != null)
            {
                UIRootMgr.Instance.IsLoading = false;
                UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(LangMgr.GetByCnText("购买失败,商品初始化失败"), Color.red);
            }
        }
    }

}
