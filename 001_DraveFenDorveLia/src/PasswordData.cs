/*
 * Pairs a sender object with a product info record; both start as null.
 */
namespace DraveFen.DorveLia
{
    internal sealed class PasswordData
    {
        internal PasswordData()
        {
            Sender = null;
            ProductInfo = null;
        }

        internal object Sender { get; set; }
        internal SDK.DraveFenIO.ProductInfo ProductInfo { get; set; }
    }
}
