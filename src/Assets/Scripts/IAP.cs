using UnityEngine;
using UnityEngine.Purchasing;

// the in-app store: declares the products whose prices the store screen shows
public class IAP : MonoBehaviour, IStoreListener
{
    public static IStoreController m_StoreController;

    static readonly string[] consumableProducts = { "10000_gold", "100000_gold", "10_emeralds", "50_emeralds", "100_emeralds" };

    void Start()
    {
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
}
