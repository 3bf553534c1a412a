/*
 * Holds counter and starting-value settings as a flat bag of nullable strings, one property per
 * numbering series, with no behavior of its own. Every value is text, so code that advances a
 * counter has to parse it and write it back as a string, and a null means the series was never
 * set. Most series come in pairs of a current value and a Start value, and the invoice series
 * differ only by a two-letter suffix.
 */
namespace ZensaRo.Domain.Entities.Settings
{
    public class CounterSettingsDto
    {
        /// <summary>
        /// The B-prefixed properties mirror the unprefixed KendiCekim, KendiSenedim, MusteriCeki
        /// and MusteriSenedi properties further down, including the 2 variants. The two sets are
        /// separate values, and nothing here keeps them in step.
        /// </summary>
        public string? BKendiCekim { get; set; }
        public string? BKendiSenedim { get; set; }
        public string? BMusteriCeki { get; set; }
        public string? BMusteriSenedi { get; set; }
        public string? BMusteriCeki2 { get; set; }
        public string? BMusteriSenedi2 { get; set; }
        public string? CustomerTransactionDocumentNo { get; set; }
        public string? CustomerTransactionDocumentNoLetter { get; set; }
        public string? CustomerCode { get; set; }
        public string? CustomerCodeStart { get; set; }
        public string? CheckNoteStart { get; set; }
        public string? CheckNoteNo { get; set; }
        public string? CheckNoteTrackNo { get; set; }
        /// <summary>
        /// Each two-letter invoice series pairs a number with a Start value, except CT and MF,
        /// which have no Start property.
        /// </summary>
        public string? InvoiceNoAC { get; set; }
        public string? InvoiceNoACStart { get; set; }
        public string? InvoiceNoAF { get; set; }
        public string? InvoiceNoAFStart { get; set; }
        public string? InvoiceNoAG { get; set; }
        public string? InvoiceNoAGStart { get; set; }
        public string? InvoiceNoAI { get; set; }
        public string? InvoiceNoAIStart { get; set; }
        public string? InvoiceNoCT { get; set; }
        public string? InvoiceNoDT { get; set; }
        public string? InvoiceNoDTStart { get; set; }
        public string? InvoiceNoMF { get; set; }
        public string? InvoiceNoMO { get; set; }
        public string? InvoiceNoMOStart { get; set; }
        public string? InvoiceNoRS { get; set; }
        public string? InvoiceNoRSStart { get; set; }
        public string? InvoiceNoSF { get; set; }
        public string? InvoiceNoSFStart { get; set; }
        public string? InvoiceNoSI { get; set; }
        public string? InvoiceNoSIStart { get; set; }
        public string? InvoiceNoSO { get; set; }
        public string? InvoiceNoSOStart { get; set; }
        public string? InvoiceNoTK { get; set; }
        public string? InvoiceNoTKStart { get; set; }
        public string? InvoiceNoTL { get; set; }
        public string? InvoiceNoTLStart { get; set; }
        public string? InvoiceNoUS { get; set; }
        public string? InvoiceNoUSStart { get; set; }
        public string? ServiceCode { get; set; }
        public string? KendiCekim { get; set; }
        public string? KendiSenedim { get; set; }
        public string? ExpenseSlip { get; set; }
        public string? MusteriCeki { get; set; }
        public string? MusteriSenedi { get; set; }
        public string? MusteriCeki2 { get; set; }
        public string? MusteriSenedi2 { get; set; }
        /// <summary>
        /// AppointmentStart with AppointmentNo, and ServiceStart with ServiceNo, follow the same
        /// start-and-number pairing.
        /// </summary>
        public string? AppointmentStart { get; set; }
        public string? AppointmentNo { get; set; }
        public string? VirtualDesk { get; set; }
        public string? ServiceStart { get; set; }
        public string? ServiceNo { get; set; }
        public string? StockCode { get; set; }
        public string? StockCodeStart { get; set; }
    }
}
