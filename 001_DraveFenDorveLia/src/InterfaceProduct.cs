/*
 * Keeps per-interface state for one product: the interface name, a product info record, a result
 * code, error and warning texts, a download time and two before-values. The three constructors set
 * the same defaults apart from the result code, the interface type and where ProductInfo comes
 * from. Clear resets most fields but leaves InterfaceType and DownloadTime as they are.
 */
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    sealed partial class InterfaceProduct
    {
        public InterfaceProduct()
        {
            Interface = "";
            ProductInfo = new ProductInfo();
            Result = ERROR_CODES.UNSPECIFIED_ERROR;
            ErrorCode = "";
            WarningText = "";
            PDFLangBefore = 0;
            InterfaceType = INTERFACE_TYPE.UNDEFINED;
            WifiConfiguredBefore = false;
        }

        public InterfaceProduct(string InterfaceName, INTERFACE_TYPE type)
        {
            Interface = InterfaceName;
            ProductInfo = new ProductInfo();
            // Unlike the other two constructors, this one starts with
            // PRODUCTID_INVALID_OR_NOT_FOUND rather than UNSPECIFIED_ERROR.
            Result = ERROR_CODES.PRODUCTID_INVALID_OR_NOT_FOUND;
            ErrorCode = "";
            WarningText = "";
            PDFLangBefore = 0;
            InterfaceType = type;
            WifiConfiguredBefore = false;
        }

        public InterfaceProduct(string InterfaceName, ProductInfo Product)
        {
            Interface = InterfaceName;
            // Stores the result of Functions.DeepClone rather than the Product reference itself.
            ProductInfo = Functions.DeepClone<ProductInfo>(Product);
            Result = ERROR_CODES.UNSPECIFIED_ERROR;
            ErrorCode = "";
            WarningText = "";
            PDFLangBefore = 0;
            InterfaceType = INTERFACE_TYPE.UNDEFINED;
            WifiConfiguredBefore = false;
        }

        public string Interface { get; set; }
        public ProductInfo ProductInfo;
        public ERROR_CODES Result { get; set; }
        /// <summary>
        /// No constructor and not Clear assigns DownloadTime, so it stays at the int default of 0
        /// until set.
        /// </summary>
        public int DownloadTime { get; set; }
        public string ErrorCode { get; set; }
        public string WarningText { get; set; }
        public uint PDFLangBefore;
        public INTERFACE_TYPE InterfaceType { get; set; }
        public bool WifiConfiguredBefore;

        public void Clear()
        {
            // A fresh ProductInfo replaces the old object instead of emptying it in place.
            ProductInfo = new ProductInfo();
            Interface = string.Empty;
            Result = ERROR_CODES.UNSPECIFIED_ERROR;
            ErrorCode = "";
            WarningText = "";
            PDFLangBefore = 0;
            WifiConfiguredBefore = false;
        }
    }
}
