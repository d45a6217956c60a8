// Stand-in for OpenIAB's Purchase: one bought product.
namespace OnePF
{
    public class Purchase
    {
        public string Sku { get; private set; }

        readonly string mOrderId;

        internal Purchase(string sku, string orderId)
        {
            Sku = sku;
            mOrderId = orderId;
        }

        public override string ToString()
        {
            return "Purchase " + mOrderId + " of " + Sku;
        }
    }
}
