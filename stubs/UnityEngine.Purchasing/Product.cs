// Stands in for Unity IAP's Product, its definition and metadata, and the purchase event.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id;
        public ProductType type;
    }

    // What the store says about a product; no store is reached here, so only the title is known.
    public class ProductMetadata
    {
        public string localizedPriceString = "";
        public string localizedTitle = "";
        public string isoCurrencyCode = "";
        public decimal localizedPrice;
    }

    public class Product
    {
        public ProductDefinition definition = new ProductDefinition();
        public ProductMetadata metadata = new ProductMetadata();
        public bool availableToPurchase = true;
        public string receipt;
        public string transactionID;
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }
}
