// Stand-in for Unity IAP (UnityEngine.Purchasing): initializes with the products that IAP declares, but has
// no store's price catalogue (every price string is empty) and takes no payment.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }

    public class ProductMetadata
    {
        public string localizedPriceString = "";
        public string isoCurrencyCode = "";
    }

    public class Product
    {
        public string id;
        public ProductMetadata metadata = new ProductMetadata();
    }

    public class ProductCollection
    {
        internal List<Product> all = new List<Product>();
        public Product WithID(string id) { return all.FirstOrDefault(p => p.id == id); }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.all.Add(new Product { id = id });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        class StoreController : IStoreController
        {
            public ProductCollection products { get; set; }
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            listener.OnInitialized(new StoreController { products = builder.products });
        }
    }
}
