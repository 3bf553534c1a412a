/*
 * Holds a rendered preview as a raw byte array, plus the file name to return with it.
 */
namespace ZensaRo.Application.Features.PrintAndDesignSettings.CustomerTransactionListExtrePreview
{
    public class CustomerTransactionListExtrePreviewResponse
    {
        public byte[] PdfBytes
        {
            get;
            set;
        }

        public string FileName
        {
            get;
            set;
        }
    }
}
