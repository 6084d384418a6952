/*
 * Sells in-app products through Unity IAP and forwards each completed purchase to the game's
 * unlock logic. Start registers one consumable and four non-consumable products, and OnInitialized
 * stores the controller and extension provider that every later purchase needs. Buy maps a menu
 * index to a product ID and starts the purchase. ProcessPurchase matches the purchased ID against
 * the same fields to call the matching unlock method. Callers read State: Finished after a matched
 * purchase, Failded when the store is not ready, the product is unavailable, the ID is unknown or
 * the store reports a failure.
 */
using UnityEngine.Purchasing;
using UnityEngine;

namespace CALNELIA.Purchase
{
    public class PurchaseManager : ControllerSingleton<PurchaseManager>, IStoreListener
    {
        /// <summary>
        /// State is never reset to Null here, so a caller must clear it before a new purchase to
        /// tell the new result from the last one.
        /// </summary>
        public enum PurchaseState { Null, Finished, Failded };
        public PurchaseState State;

        BuyPrizeBase _buy;

        /// <summary>
        /// The only consumable product, so it can be bought repeatedly; ProcessPurchase treats each
        /// purchase as one hero.
        /// </summary>
        string _productID_hero = "com.welvania.crawlingworm2.hero";
        /// <summary>
        /// Order matters: Buy and ProcessPurchase share these indices, with 0 removing ads via
        /// Purchase_Double, 1 unlocking all heroes, 2 all items and 3 everything.
        /// </summary>
        string[] _productID_other = new string[] { "com.welvania.crawlingworm2.noads", "com.welvania.crawlingworm2.unlockheros", "com.welvania.crawlingworm2.unlockitems", "com.welvania.crawlingworm2.unlockall" };
        private IStoreController m_StoreController;

        private IExtensionProvider m_StoreExtensionProvider;

        void Start()
        {
            _buy = BuyPrizeBase.Instance;

            //开启初始化产品信息
            if (m_StoreController == null)
            {
                InitializePurchasing();
            }
        }

        public void InitializePurchasing()
        {
            // Both store objects are set together in OnInitialized, so a null one means
            // initialisation has not finished or has failed.
            if (IsInitialized())
            {
                return;
            }

            //申请产品属性实体
            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            //添加产品
            builder.AddProduct(_productID_hero, ProductType.Consumable);
            for (int i = 0; i < _productID_other.Length; i++)
            {
                builder.AddProduct(_productID_other[i], ProductType.NonConsumable);
            }

            UnityPurchasing.Initialize(this, builder);
        }

        private bool IsInitialized()
        {
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }

        public void Buy(int id)
        {
            // Index 4 selects the hero product; any other index reads _productID_other directly,
            // so Buy(1) requests the unlock-all-heroes product.
            if(id == 4)
                BuyProductID(_productID_hero);
            else
                BuyProductID(_productID_other[id]);
        }

        private void BuyProductID(string productId)
        {
            if (IsInitialized())
            {
                Product product = m_StoreController.products.WithID(productId);
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    // The result arrives later through ProcessPurchase or OnPurchaseFailed, not
                    // from this call.
                    m_StoreController.InitiatePurchase(product);
                }
                else
                {
                    State = PurchaseState.Failded;
                }
            }
            else
            {
                State = PurchaseState.Failded;
            }
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            //购买一个英雄!
            if (string.Equals(args.purchasedProduct.definition.id, _productID_hero, System.StringComparison.Ordinal))
            {
                Debug.Log("购买一个英雄!");
                AvatarPurchasing.Instance.mPurchaseFinished();
                State = PurchaseState.Finished;
            }
            //去广告!
            else if (string.Equals(args.purchasedProduct.definition.id, _productID_other[0], System.StringComparison.Ordinal))
            {
                Debug.Log("去广告!");
                _buy.Purchase_Double();
                State = PurchaseState.Finished;
            }
            //解锁所有英雄!
            else if (string.Equals(args.purchasedProduct.definition.id, _productID_other[1], System.StringComparison.Ordinal))
            {
                Debug.Log("解锁所有英雄!");
                _buy.Purchase_HeroUnlockAll();
                State = PurchaseState.Finished;
            }
            //解锁所有道具
            else if (string.Equals(args.purchasedProduct.definition.id, _productID_other[2], System.StringComparison.Ordinal))
            {
                Debug.Log("解锁所有道具!");
                _buy.Purchase_PropsUnlockAll();
                State = PurchaseState.Finished;
            }
            //解锁所有(你看到的所有东西!)
            else if (string.Equals(args.purchasedProduct.definition.id, _productID_other[3], System.StringComparison.Ordinal))
            {
                Debug.Log("解锁所有一切你看到的东西!");
                _buy.Purchase_UnlockAll();
                State = PurchaseState.Finished;
            }
            //购买失败!
            else
            {
                Debug.Log("购买失败了!");
                State = PurchaseState.Failded;
            }
            // Complete is returned for every ID, including unmatched ones, so the store treats
            // each delivered purchase as done.
            return PurchaseProcessingResult.Complete;
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            Debug.Log("OnInitialized: PASS");
            m_StoreController = controller;
            m_StoreExtensionProvider = extensions;
        }

        /// <summary>
        /// The controller stays null, so every later Buy ends in Failded.
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
            State = PurchaseState.Failded;
        }
    }
}
