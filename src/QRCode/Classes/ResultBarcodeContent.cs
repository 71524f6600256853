/*
 * Holds one decoded barcode result: its type name, its raw text, and its type and detail type as
 * BarcodeContent.BarcodeType values.
 */
using System;

namespace QRCode.Classes
{
    public class ResultBarcodeContent
    {
        /// <summary>
        /// Values set through this constructor and the properties are stored exactly as given,
        /// without lower-casing.
        /// </summary>
        public ResultBarcodeContent() { }

        /// <summary>
        /// Stores the type string lower-cased, and a null type string throws here. The detail type
        /// is NONE when omitted.
        /// </summary>
        public ResultBarcodeContent(string barcodeContentTypeString, string barcodeContentValue, BarcodeContent.BarcodeType barcodeContentType, BarcodeContent.BarcodeType barcodeContentDetailType = BarcodeContent.BarcodeType.NONE)
        {
            this.BarcodeContentTypeString = barcodeContentTypeString.ToLower();
            this.BarcodeContentValue = barcodeContentValue;
            this.BarcodeContentType = barcodeContentType;
            this.BarcodeContentDetailType = barcodeContentDetailType;
        }


        public string BarcodeContentTypeString { get; set; }
        public string BarcodeContentValue { get; set; }

        public BarcodeContent.BarcodeType BarcodeContentType { get; set; }
        public BarcodeContent.BarcodeType BarcodeContentDetailType { get; set; }
    }
}
