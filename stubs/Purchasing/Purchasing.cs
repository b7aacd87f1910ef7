// Stand-in for Unity IAP (UnityEngine.Purchasing): the catalogue Shop builds is the store's, and the store answers unpaid.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }

    public enum PurchaseFailureReason { PaymentDeclined, ProductUnavailable }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly Dictionary<string, string> idByStore = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores) idByStore[store] = id;
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return idByStore.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ProductDefinition
    {
        public string id { get; }

        internal ProductDefinition(string id)
        {
            this.id = id;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }
    }

    public class ConfigurationBuilder
    {
        readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            ConfigurationBuilder builder = new ConfigurationBuilder();
            // Unity IAP has no such link; in this stub each new builder becomes the Store's
            // catalogue, so the last builder made wins.
            Store.catalogue = builder.products;
            return builder;
        }

        /// <summary>
        /// The product type and store-specific ids are dropped here, while Unity's
        /// ProductDefinition keeps both.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            products.Add(new ProductDefinition(id));
            return this;
        }
    }

    /// <summary>
    /// The store: its catalogue is what the last ConfigurationBuilder was given. A purchase of an id in it is answered
    /// unpaid, so no Product is handed over; only a test's own call sets paid.
    /// </summary>
    public static class Store
    {
        public static List<ProductDefinition> catalogue = new List<ProductDefinition>();
        public static bool paid;

        public static Product Purchase(string id, out PurchaseFailureReason failure)
        {
            ProductDefinition definition = catalogue.Find(p => p.id == id);
            failure = definition == null ? PurchaseFailureReason.ProductUnavailable : PurchaseFailureReason.PaymentDeclined;
            return definition != null && paid ? new Product(definition) : null;
        }
    }
}
