/*
 * Start registers a no-ads product plus one product per shop item of the CDataMenu on Scripts,
 * then starts Unity IAP. OnInitialized stores the controller and extensions, and BuyProductID and
 * RestorePurchases only print until that has happened. ProcessPurchase grants each purchase and
 * reports it complete.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;

namespace UnityServises
{
    /// <summary>
    /// Buys through Unity IAP. The products are "noads" and the shop items by name: a bought or restored
    /// "noads" turns ads off for good, any other product is granted as a shop item.
    /// </summary>
    public class Purchaser : MonoBehaviour, IStoreListener
    {
        public static Purchaser Instance;
        const string k_noAds = "noads";
        CDataMenu mcDataMenu;
        IStoreController mController;
        IExtensionProvider mExtensions;

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            // Of the scenes built in Scenes, only the menu has both a Purchaser and a CDataMenu on
            // Scripts.
            mcDataMenu = GameObject.Find("Scripts").GetComponent<CDataMenu>();
            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            builder.AddProduct(k_noAds, ProductType.NonConsumable);
            foreach (ShopItem item in mcDataMenu.MlShopItemStance)
            {
                builder.AddProduct(item.itemStance.name, ProductType.NonConsumable);
            }
            // Initialization finishes later, through OnInitialized or OnInitializeFailed.
            UnityPurchasing.Initialize(this, builder);
        }

        public void BuyProductID(string productId)
        {
            // Before OnInitialized there is no controller, so every id counts as not buyable.
            Product product = mController == null ? null : mController.products.WithID(productId);
            if (product != null && product.availableToPurchase)
            {
                mController.InitiatePurchase(product);
            }
            else
            {
                print("BuyProductID: " + productId + " can't be bought now");
            }
        }

        public void RestorePurchases()
        {
            if (mExtensions == null)
            {
                print("RestorePurchases: the store is not ready");
                return;
            }
            // Restored transactions are delivered through ProcessPurchase.
            mExtensions.GetExtension<IGooglePlayStoreExtensions>().RestoreTransactions(result => print("RestorePurchases: " + result));
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            mController = controller;
            mExtensions = extensions;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            print("OnInitializeFailed: " + error);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            string productId = args.purchasedProduct.definition.id;
            if (productId == k_noAds)
            {
                AdmobManager.Instance.DisableAllAds();
                // Init hides the remove-ads button now that ads are off.
                ManagerGoogle.Instance.Init();
            }
            else if (!mcDataMenu.MlShopItemStance.Any(item => item.itemStance.name == productId && item.itemStance.isElementBuy))
            {
                // Reached for any id other than noads, unless a shop item of that name already has
                // isElementBuy set. An id that matches no shop item also lands here.
                CSHop.Instance.AddItem(productId);
            }
            // Every branch returns Complete, so IAP treats each purchase as delivered.
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            print("OnPurchaseFailed: " + product.definition.id + ", " + failureReason);
        }
    }
}
