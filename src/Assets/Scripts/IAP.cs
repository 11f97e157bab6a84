/*
 * Registers one non-consumable and five consumable products with Unity IAP and grants each
 * purchase to the saved progress. Initialization starts only while no store controller is stored.
 * ProcessPurchase adds gold or emeralds, or sets the permanent gold bonus, saves at once, switches
 * to the gold-and-emerald store screen and reports the purchase as complete. The confirmation
 * panel waits for the screen transition to go back to Idle, because the screen's refresh hides
 * panels.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Purchasing;

// the in-app store: declares the products whose prices the store screen shows, buys them and gives what they name
public class IAP : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// It is static, so a controller set through one instance serves later ones and stops them from
    /// initializing again.
    /// </summary>
    public static IStoreController m_StoreController;

    static readonly string[] consumableProducts = { "10000_gold", "100000_gold", "10_emeralds", "50_emeralds", "100_emeralds" };

    MenuManager menuManager;

    void Start()
    {
        menuManager = GetComponent<MenuManager>();

        if (m_StoreController == null)
        {
            ConfigurationBuilder builder = new ConfigurationBuilder();
            builder.AddProduct("constant_gold_bonus", ProductType.NonConsumable);
            foreach (string productId in consumableProducts)
            {
                builder.AddProduct(productId, ProductType.Consumable);
            }
            UnityPurchasing.Initialize(this, builder);
        }
    }

    public void OnInitialized(IStoreController controller)
    {
        m_StoreController = controller;
    }

    // what a product's button in the store calls
    public void BuyProductID(string productId)
    {
        // Before initialization has succeeded, a button press does nothing; an id the store
        // doesn't know does nothing either.
        if (m_StoreController == null)
        {
            return;
        }

        Product product = m_StoreController.products.WithID(productId);
        if (product != null)
        {
            m_StoreController.InitiatePurchase(product);
        }
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        GameAndCharacterData gameAndCharacterData = menuManager.gameAndCharacterData;
        string productId = args.purchasedProduct.id;

        // Unlike the currency products, this one starts no confirmation panel.
        if (productId == "constant_gold_bonus")
        {
            gameAndCharacterData.data2 = 1f;
        }
        else if (productId == "10000_gold" || productId == "100000_gold")
        {
            // Gold is added both to the current balance and to the lifetime total.
            long gold = productId == "10000_gold" ? 10000 : 100000;
            gameAndCharacterData.totalGoldInPosession += gold;
            gameAndCharacterData.totalGoldEarned += gold;
            StartCoroutine(ShowPurchaseConfirmationPanelAfterTransition(true, gold));
        }
        else
        {
            // Every other product id lands here: 10 and 50 by name, and any remaining id gives
            // 100. The emeralds are added to data5.
            int emeralds = productId == "10_emeralds" ? 10 : productId == "50_emeralds" ? 50 : 100;
            gameAndCharacterData.data5 += emeralds;
            StartCoroutine(ShowPurchaseConfirmationPanelAfterTransition(false, emeralds));
        }

        // Saved before Complete is returned, so the granted amount is already on disk when the
        // store closes the purchase.
        gameAndCharacterData.SaveData();
        menuManager.SwitchScreenToThis(menuManager.store2GoldAndEmeraldScreen);

        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        PrintWrapper.Print("purchase of " + product.id + " failed: " + failureReason);
    }

    // the screen's refresh turns all panels off when its transition finishes: the panel shows after it
    IEnumerator ShowPurchaseConfirmationPanelAfterTransition(bool trueForGoldAndFalseForEmeralds, long value)
    {
        // Skips one frame, then polls the transition animator once per frame until it is back in
        // Idle.
        yield return null;

        Animator transitionAnimator = menuManager.cameraBlackObjectForTransitions.GetComponent<Animator>();
        while (transitionAnimator.GetCurrentAnimatorStateInfo(0).IsName("Idle") == false)
        {
            yield return null;
        }

        menuManager.ShowPurchaseConfirmationPanel(trueForGoldAndFalseForEmeralds, value);
    }
}
