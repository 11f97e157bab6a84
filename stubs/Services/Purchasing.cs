// Stand-in for Unity IAP (UnityEngine.Purchasing): initializes with the products that IAP declares, but has
// no store's price catalogue (every price string is empty) and takes no payment: every purchase is answered
// as declined. Only a test's own call (AnswerPaidInThisTest) makes it answer paid, until the next scene.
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
        void InitiatePurchase(Product product);
    }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum PurchaseFailureReason { PaymentDeclined }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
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
        static bool answerPaid;

        class StoreController : IStoreController
        {
            public ProductCollection products { get; set; }
            public IStoreListener listener;

            public void InitiatePurchase(Product product)
            {
                if (answerPaid)
                {
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                }
                else
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            }
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            answerPaid = false;
            listener.OnInitialized(new StoreController { products = builder.products, listener = listener });
        }

        // a test's own call: purchases of this store are answered paid
        public static void AnswerPaidInThisTest()
        {
            answerPaid = true;
        }
    }
}
