// Stand-in for Unity IAP's products and purchase arguments.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        /// <summary>
        /// Type is dropped; Unity IAP keeps it as definition.type.
        /// </summary>
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            storeSpecificId = id;
        }

        public string id { get; }
        public string storeSpecificId { get; }
    }

    public class Product
    {
        public Product(ProductDefinition definition)
        {
            this.definition = definition;
            // Always purchasable; in Unity IAP the store sets this.
            availableToPurchase = true;
        }

        public ProductDefinition definition { get; }
        public bool availableToPurchase { get; }
    }

    public class ProductCollection
    {
        private readonly List<Product> all;

        internal ProductCollection(List<Product> all)
        {
            this.all = all;
        }

        public Product WithID(string id)
        {
            return all.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; }
    }
}
