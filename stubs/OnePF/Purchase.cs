// Stand-in for OpenIAB's Purchase: one bought product.
namespace OnePF
{
    public class Purchase
    {
        public readonly string Sku;

        internal Purchase(string sku)
        {
            Sku = sku;
        }
    }
}
