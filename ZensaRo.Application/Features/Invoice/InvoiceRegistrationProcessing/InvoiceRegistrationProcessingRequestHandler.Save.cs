/*
 * Handles one MediatR request that either deletes a document or creates or updates one of the kind
 * named by fatIslem. It works through a chain of stored procedures on _faturaDal and calls on the
 * repositories. For e-documents it first gathers every missing or inconsistent field into one
 * message and throws it. It then checks the user's rights for the document kind and record action.
 * Deletion removes the header and the records tied to its number, then returns. Saving checks
 * credit, numbers the document and writes the header. After the header come each line with its
 * serials, then deductions, instalments, customer posting, tax rows, payment split and dispatch
 * details, all keyed by the id that the header save writes back into request.InvoiceId.
 */
using ZensaRo.Application.Enums;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.PrintAndDesignSettings.Entity;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Entities.Customer;
using ZensaRo.Domain.Entities.Invoice;
using ZensaRo.Domain.Repositories;
using MediatR;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Features.Invoice.InvoiceRegistrationProcessing
{
    public partial class InvoiceRegistrationProcessingRequestHandler : IRequestHandler<InvoiceRegistrationProcessingRequest, Response<InvoiceRegistrationProcessingResponse>>
    {
        /// <summary>
        /// Returns a success response that carries the document id and, on save, one entry per
        /// stored line. Every rule failure is raised as an exception rather than returned in the
        /// response. The method relies on instance state that is already prepared before it runs:
        /// resultcustomer with the customer row, the parameter sets _parametre, _faturaParametre
        /// and _parametrestok, and _userPermissions, _branchId and _UserName. It also writes back
        /// into the request: InvoiceNumber when a number is generated here, and InvoiceId after the
        /// header save. Later steps read those values instead of the caller's originals.
        /// </summary>
        private async Task<Response<InvoiceRegistrationProcessingResponse>> KaydetAsync(InvoiceRegistrationProcessingRequest request, CancellationToken cancellationToken)
        {
            // Holds the return invoice references (ID, FaturaNo, FaturaTarihi) of the document
            // being edited. Two later steps read it. The return-type validation requires at least
            // one row for İade and Tevkifatİade customers. After the header is saved, rows whose
            // ID is empty are stored as refund invoice records against the saved id. The column
            // types fix what each row may hold, so a value that does not fit int, string or
            // DateTime fails when the row is added.
            DataTable dtInvoiceReturnInformation = new DataTable();
            dtInvoiceReturnInformation.Columns.Add("ID", typeof(int));
            dtInvoiceReturnInformation.Columns.Add("FaturaNo", typeof(string));
            dtInvoiceReturnInformation.Columns.Add("FaturaTarihi", typeof(DateTime));

            // -1 marks a new document. A new document has no stored return references, so the
            // table stays empty and every later check that needs return rows sees zero of them.
            if (request.InvoiceId != -1)
            {
                var InvoiceReturnInformation = await _invoiceRepository.InvoiceReturnInformation(request.InvoiceId.Value);
                foreach (var rowReturnInformation in InvoiceReturnInformation)
                {
                    dtInvoiceReturnInformation.Rows.Add(
                         rowReturnInformation.ID,
                         rowReturnInformation.FaturaNo,
                         rowReturnInformation.FaturaTarihi
                        );
                }
            }


            // The e-document validation block runs only when the request asks for e-documents and
            // the company uses the matching feature. A SatisFaturasi needs e-invoice or
            // interactive use plus a CustomerType other than the not-liable text. A
            // SatisIrsaliyesi needs e-dispatch use. Every other document kind, and any request
            // with EDocuments false, skips straight to the permission switch, and then the GIB
            // type fields below are not derived in this call.
            if (((_parametre.EFaturaKullan || _parametre.InteraktifKullan) && request.fatIslem.ToString() == "SatisFaturasi" && request.CustomerType != "E-Fatura Mükelefi Değil" && request.EDocuments)
                || (_parametre.EIrsaliyeKullan && request.fatIslem.ToString() == "SatisIrsaliyesi" && request.EDocuments))
            {
                // When editing of already sent e-documents is switched off, an existing document
                // is checked first. If the first value the procedure returns is true, the request
                // is refused before any field validation runs. A document with id -1 is never sent
                // to this check.
                if (!_faturaParametre.GonderilmisEBelgeDuzenlemeYapilsin && request.InvoiceId.ToString() != "-1")
                {
                    var GonderimKontrolParams = new Dictionary<string, object>{
                { "@FaturaID", request.InvoiceId }};
                    // The procedure result is read as a list of bool. An empty list makes
                    // FirstOrDefault return false, so the document is treated as not sent and the
                    // save continues.
                    var GonderimKontrol = await _faturaDal.ExecuteQueryAsync<bool>(Enums.StoreProcedures.p_EDonusum_EBelgeGonderimKontrol, GonderimKontrolParams);

                    if (GonderimKontrol.Data.FirstOrDefault() == true)
                        throw new Exceptions.GlobalException("Bu Belge Gib Portalına Gönderilmiş. Düzenleme Yapılamaz !!!");
                }

                // Derives the GIB document type and mailbox into the instance fields
                // txtGibBelgeTipi and txtGibPostaKutusu from the first customer row. Both values
                // are validated further down, and the type is later stored as @GibBelgeTipi. A
                // dispatch note always gets TEMELIRSALIYE. It uses the customer's
                // EIrsaliyeMailKutusu only when EIrsaliyeKullanicisi is true, otherwise
                // MailKutusu. Reading .Value requires EIrsaliyeKullanicisi to be set on the
                // customer row.
                if (request.fatIslem == InvoiceOperation.SatisIrsaliyesi)
                {
                    txtGibBelgeTipi = "TEMELIRSALIYE";
                    if (resultcustomer.Data.FirstOrDefault().EIrsaliyeKullanicisi.Value)
                        txtGibPostaKutusu = resultcustomer.Data.FirstOrDefault().EIrsaliyeMailKutusu;
                    else
                        txtGibPostaKutusu = resultcustomer.Data.FirstOrDefault().MailKutusu;
                }
                else
                {
                    // For invoices the customer's FaturaTipi picks the type. E-Fatura gives
                    // E-FATURA and İnternet Satış gives İNTERNET SATIŞ. Every other value falls to
                    // E-ARŞİV, including İade, Tevkifat, İstisna and an empty value. All three
                    // invoice types take the mailbox from MailKutusu.
                    if (resultcustomer.Data.FirstOrDefault().FaturaTipi == "E-Fatura")
                    {
                        txtGibBelgeTipi = "E-FATURA";
                        txtGibPostaKutusu = resultcustomer.Data.FirstOrDefault().MailKutusu;

                    }
                    else
                    {
                        if (resultcustomer.Data.FirstOrDefault().FaturaTipi == "İnternet Satış")
                        {
                            txtGibBelgeTipi = "İNTERNET SATIŞ";
                        }
                        else
                        {
                            txtGibBelgeTipi = "E-ARŞİV";
                        }
                        txtGibPostaKutusu = resultcustomer.Data.FirstOrDefault().MailKutusu;


                    }

                }

                // The field checks run only when islem is Kaydet or converts to 0. A Sil request,
                // or any other record action, passes through this block with only the
                // sent-document check above and the type derivation applied.
                if (request.islem == RecordOperation.Kaydet || Convert.ToInt32(request.islem) == 0)
                {
                    // blnKontrol and txtKontrol collect every failure instead of stopping at the
                    // first one. Each check appends a new line starting with "\n*" and clears the
                    // flag. One exception with the whole list is thrown at the end, so the user
                    // sees all problems at once. A new check should follow the same pattern,
                    // because throwing inside the block would hide the messages of the checks
                    // after it.
                    bool blnKontrol = true;
                    string txtKontrol = "";
                    if (txtGibBelgeTipi == "")
                    {
                        txtKontrol = txtKontrol + "\n*Gib Belge Tipini Kontrol Ediniz.";
                        blnKontrol = false;

                    }

                    // An empty GIBDocumentTour is reported here. Because the type and tour
                    // consistency checks further down run only when both values are present, an
                    // empty tour is reported once and not again.
                    if (request.GIBDocumentTour == "")
                    {
                        txtKontrol = txtKontrol + "\n*Gib Belge Türünü Kontrol Ediniz.";
                        blnKontrol = false;

                    }


                    // The customer's VergiNumarasi must be exactly 10 or 11 characters long. For
                    // example, a 10-character or 11-character value passes, while 9 or 12
                    // characters fail. Only the length is tested, not whether the characters are
                    // digits.
                    if (resultcustomer.Data.FirstOrDefault().VergiNumarasi.Length != 11 && resultcustomer.Data.FirstOrDefault().VergiNumarasi.Length != 10)
                    {
                        txtKontrol = txtKontrol + "\n*Vergi Numarasını ve ya Tc Kimlik Numarasını Kontrol Ediniz.";
                        blnKontrol = false;

                    }

                    // Name and FaturaTipi must not be the empty string. These are exact
                    // comparisons with "", so a value made only of spaces passes.
                    if (resultcustomer.Data.FirstOrDefault().CariIsim == "")
                    {
                        txtKontrol = txtKontrol + "\n*Cari İsmini Kontrol Ediniz.";
                        blnKontrol = false;
                    }


                    if (resultcustomer.Data.FirstOrDefault().FaturaTipi == "")
                    {
                        txtKontrol = txtKontrol + "\n*Fatura Tipini Kontrol Ediniz.";
                        blnKontrol = false;

                    }

                    // For İade and Tevkifatİade customers the stored return references must exist.
                    // The table is filled only for an existing id, so a new document (id -1) with
                    // one of these types always fails this check. The message repeats the
                    // customer's FaturaTipi so the user can see which type triggered it.
                    if (resultcustomer.Data.FirstOrDefault().FaturaTipi == "İade" || resultcustomer.Data.FirstOrDefault().FaturaTipi == "Tevkifatİade")
                    {
                        if (dtInvoiceReturnInformation.Rows.Count < 1)
                        {
                            txtKontrol = txtKontrol + "\n*Fatura tipi " + resultcustomer.Data.FirstOrDefault().FaturaTipi + " seçildiğinde iade fatura bilgileri girilmesi gerekir.";
                            blnKontrol = false;

                        }

                    }


                    // Operator precedence groups this as (SatisIrsaliyesi and the customer is an
                    // e-dispatch user) or SatisFaturasi. So every sales invoice gets the country,
                    // address, tax office and mailbox checks. A dispatch note to a customer who is
                    // not an e-dispatch user skips them.
                    if (request.fatIslem == InvoiceOperation.SatisIrsaliyesi && resultcustomer.Data.FirstOrDefault().EIrsaliyeKullanicisi.Value || request.fatIslem == InvoiceOperation.SatisFaturasi)
                    {
                        if (resultcustomer.Data.FirstOrDefault().Ulke == "")
                        {
                            txtKontrol = txtKontrol + "\n*Cari Ulke Bilgisini Kontrol Ediniz.";
                            blnKontrol = false;
                        }

                        if (resultcustomer.Data.FirstOrDefault().UlkeKodu == "")
                        {
                            txtKontrol = txtKontrol + "\n*Cari Ulke Kod Bilgisini Kontrol Ediniz.";
                            blnKontrol = false;
                        }

                        if (resultcustomer.Data.FirstOrDefault().Adres == "")
                        {
                            txtKontrol = txtKontrol + "\n*Cari Adres Bilgisini Kontrol Ediniz.";
                            blnKontrol = false;
                        }

                        if (resultcustomer.Data.FirstOrDefault().VergiDairesi == "")
                        {
                            txtKontrol = txtKontrol + "\n*Vergi Dairesi Bilgisini Kontrol Ediniz.";
                            blnKontrol = false;
                        }

                        // txtGibPostaKutusu is the mailbox derived above from the customer row,
                        // not the GibMailbox sent in the request. An empty derived mailbox fails
                        // here even when the request carries one.
                        if (txtGibPostaKutusu == "")
                        {
                            txtKontrol = txtKontrol + "\n*Gib Posta Kutusunu Kontrol Ediniz.";
                            blnKontrol = false;
                        }
                    }

                    // The allowed-value checks run only when both type and tour are present.
                    // E-FATURA accepts the tours TEMEL, TICARI, IHRACAT, KAMU and YOLCU
                    // BERABER(IHRACAT). E-ARŞİV accepts only EARSIV. İNTERNET SATIŞ and
                    // TEMELIRSALIYE have no tour rule here, so any non-empty tour passes for them.
                    if ((txtGibBelgeTipi != "") && (request.GIBDocumentTour != ""))
                    {
                        if (txtGibBelgeTipi != "E-FATURA" && txtGibBelgeTipi != "E-ARŞİV" && txtGibBelgeTipi != "İNTERNET SATIŞ" && txtGibBelgeTipi != "TEMELIRSALIYE")
                        {
                            txtKontrol = txtKontrol + "\n*Gib Belge Tipi Bilgisini Kontrol Ediniz.";
                            blnKontrol = false;

                        }

                        if (txtGibBelgeTipi == "E-FATURA" && (request.GIBDocumentTour != "TEMEL" && request.GIBDocumentTour != "TICARI" && request.GIBDocumentTour != "IHRACAT" && request.GIBDocumentTour != "KAMU" && request.GIBDocumentTour != "YOLCU BERABER(IHRACAT)"))
                        {
                            txtKontrol = txtKontrol + "\n*Gib Belge Türü Bilgisini Kontrol Ediniz.'TEMEL,TICARI' Belge Türü Seçimlerinden Birini Seçmelisiniz.";
                            blnKontrol = false;

                        }

                        if (txtGibBelgeTipi == "E-ARŞİV" && request.GIBDocumentTour != "EARSIV")
                        {
                            txtKontrol = txtKontrol + "\n*Gib Belge Türü Bilgisini Kontrol Ediniz.'EARSIV' Belge Türünü Seçmelisiniz.";
                            blnKontrol = false;

                        }

                    }
                    // A KAMU tour needs a spending-unit tax number in ExpenditureUnitTaxNumber.
                    // Because of the Trim, a value made only of whitespace counts as empty. For
                    // example, "   " is reported, while "123" passes.
                    if (request.GIBDocumentTour == "KAMU" && request.ExpenditureUnitTaxNumber.Trim().Length == 0)
                    {
                        txtKontrol = txtKontrol + "\n*Harcama birimi vergi numarasını kontrol ediniz.";
                        blnKontrol = false;

                    }
                    // For Tevkifat and Tevkifatİade customers, one line with a non-empty
                    // withholding code is enough, and the loop stops at the first one. A request
                    // with no lines leaves the flag false, so the error is added.
                    if (resultcustomer.Data.FirstOrDefault().FaturaTipi == "Tevkifat" || resultcustomer.Data.FirstOrDefault().FaturaTipi == "Tevkifatİade")
                    {
                        bool blnTevkifatKod = false;
                        for (int i = 0; i < request.invoiceItemDtos.Count(); i++)
                        {
                            if (Convert.ToString(request.invoiceItemDtos[i].WithholdingCode) != "")
                            {
                                blnTevkifatKod = true;
                                break;
                            }
                        }
                        if (blnTevkifatKod == false)
                        {
                            txtKontrol = txtKontrol + "\n*Fatura Tipini TEVKİFAT Olarak Seçtiniz. Fatura Satırında Tevkifat Kodunu Giriniz.";
                            blnKontrol = false;

                        }

                    }

                    // Same rule for İstisna customers, using ExemptionCode: at least one line must
                    // carry a non-empty code, and an empty line list fails.
                    if (resultcustomer.Data.FirstOrDefault().FaturaTipi == "İstisna")
                    {
                        bool blnIstisnaKod = false;
                        for (int i = 0; i < request.invoiceItemDtos.Count(); i++)
                        {
                            if (Convert.ToString(request.invoiceItemDtos[i].ExemptionCode) != "")
                            {
                                blnIstisnaKod = true;
                                break;
                            }
                        }
                        if (blnIstisnaKod == false)
                        {
                            txtKontrol = txtKontrol + "\n*Fatura Tipini İSTİSNA Olarak Seçtiniz. Fatura Satırında İstisna Kodunu Giriniz.";
                            blnKontrol = false;

                        }

                    }

                    // Per-line checks, each message naming the line's stock code so the user can
                    // find the row. Every line in the request is checked here, including rows with
                    // no stock code or name. The save loop later skips those rows, but a failure
                    // found on them here still blocks the save.
                    for (int i = 0; i < request.invoiceItemDtos.Count(); i++)
                    {
                        string strstokkodu = Convert.ToString(request.invoiceItemDtos[i].StockCode);

                        // On a sales invoice, a line whose Vat converts to the text "0" must carry
                        // an exemption code. For example, Vat 0 with no ExemptionCode is reported,
                        // while Vat 0 with an exemption code passes.
                        if (request.fatIslem == InvoiceOperation.SatisFaturasi && Convert.ToString(request.invoiceItemDtos[i].Vat) == "0" && Convert.ToString(request.invoiceItemDtos[i].ExemptionCode) == "")
                        {
                            txtKontrol = txtKontrol + "\n*" + strstokkodu + " Kodlu Stokta Kdv Oranı Sıfır Olduğundan İstisna Kodu Seçiniz.";
                            blnKontrol = false;
                        }

                        // This is the reverse of the zero-VAT rule. On a sales invoice, a line
                        // that carries an exemption code is rejected unless the request's
                        // InvoiceType is İstisna or İhraçKayıtlı, so exemption codes and invoice
                        // type stay consistent.
                        if (request.fatIslem == InvoiceOperation.SatisFaturasi && request.InvoiceType != Enums.InvoiceType.İstisna && request.InvoiceType != Enums.InvoiceType.İhraçKayıtlı && Convert.ToString(request.invoiceItemDtos[i].ExemptionCode) != "")
                        {
                            txtKontrol = txtKontrol + "\n*" + strstokkodu + " Kodlu Stokta İstisna Kodu Seçilmiş. Fatura Tipini İSTİSNA Olarak Seçiniz!!!";
                            blnKontrol = false;
                        }

                        // A line with an ÖİV rate above zero needs OivCode. A null Oiv converts to
                        // 0 and needs no code.
                        if (Convert.ToDecimal(request.invoiceItemDtos[i].Oiv) > 0 && Convert.ToString(request.invoiceItemDtos[i].OivCode) == "")
                        {
                            txtKontrol = txtKontrol + "\n*ÖİV Kodunu Giriniz. (Stok Kodu = " + strstokkodu + " )";
                            blnKontrol = false;
                        }

                        // A line with ÖTV needs OtvCode when either the ÖTV rate or the
                        // ÖTV-inclusive amount is above zero. For example, Otv 0 with OtvTaxAmount
                        // 50 still requires a code.
                        if (Convert.ToDecimal(request.invoiceItemDtos[i].Otv) > 0 || Convert.ToDecimal(request.invoiceItemDtos[i].OtvTaxAmount) > 0)
                        {
                            if (Convert.ToString(request.invoiceItemDtos[i].OtvCode) == "")
                            {
                                txtKontrol = txtKontrol + "\n*ÖTV Kodunu Giriniz. (Stok Kodu = " + strstokkodu + " )";
                                blnKontrol = false;
                            }
                        }

                        // For İhraçKayıtlı invoices every line needs an exemption code. A line
                        // with exemption code 702 also needs GtipNo, whatever the invoice type.
                        if (request.InvoiceType == Enums.InvoiceType.İhraçKayıtlı && Convert.ToString(request.invoiceItemDtos[i].ExemptionCode) == "")
                        {
                            txtKontrol = txtKontrol + "\n*İstisna Kodunu Giriniz. (Stok Kodu = " + strstokkodu + " )";
                            blnKontrol = false;
                        }

                        if (Convert.ToString(request.invoiceItemDtos[i].ExemptionCode) == "702" && Convert.ToString(request.invoiceItemDtos[i].GtipNo) == "")
                        {
                            txtKontrol = txtKontrol + "\n*702 Muafiyet sebepli IHRACKAYITLI fatura tipi için GTİP No Giriniz. (Stok Kodu = " + strstokkodu + " )";
                            blnKontrol = false;
                        }

                        // Withholding data on a sales invoice line is rejected unless the invoice
                        // type is Tevkifat or Tevkifatİade. Withholding data here means a share
                        // above zero, a denominator above zero or a code. Together with the
                        // type-level check above, this keeps line withholding and invoice type in
                        // step in both directions.
                        if (request.fatIslem == InvoiceOperation.SatisFaturasi && request.InvoiceType != Enums.InvoiceType.Tevkifat && request.InvoiceType != Enums.InvoiceType.Tevkifatİade && (Convert.ToDecimal(request.invoiceItemDtos[i].WithholdingShare) > 0 || Convert.ToDecimal(request.invoiceItemDtos[i].WithholdingDenominator) > 0 || Convert.ToString(request.invoiceItemDtos[i].WithholdingCode) != ""))
                        {
                            txtKontrol = txtKontrol + "\n*" + strstokkodu + " Kodlu Stokta Tevkifat Kodu Seçilmiş. Fatura Tipini TEVKİFAT Olarak Seçiniz!!!";
                            blnKontrol = false;
                        }


                        // For the IHRACAT tour every line needs a delivery condition, a GTIP
                        // number, a transport method and a box quantity. A null BoxQuantity
                        // converts to 0 and is reported like an explicit zero.
                        if (request.GIBDocumentTour == "IHRACAT")
                        {
                            if (Convert.ToString(request.invoiceItemDtos[i].DeliveryCondition) == "")
                            {
                                txtKontrol = txtKontrol + "\n*Teslim Şartı Giriniz. (Stok Kodu = " + strstokkodu + " )";
                                blnKontrol = false;
                            }
                            if (Convert.ToString(request.invoiceItemDtos[i].GtipNo) == "")
                            {
                                txtKontrol = txtKontrol + "\n*GTİP No Giriniz. (Stok Kodu = " + strstokkodu + " )";
                                blnKontrol = false;
                            }
                            if (Convert.ToString(request.invoiceItemDtos[i].TransportMethod) == "")
                            {
                                txtKontrol = txtKontrol + "\n*Taşıma Şekli Giriniz. (Stok Kodu = " + strstokkodu + " )";
                                blnKontrol = false;
                            }
                            if (Convert.ToInt32(request.invoiceItemDtos[i].BoxQuantity) == 0)
                            {
                                txtKontrol = txtKontrol + "\n*Koli Adeti Giriniz. (Stok Kodu = " + strstokkodu + " )";
                                blnKontrol = false;
                            }
                        }

                    }

                    // For e-dispatch notes, the delivery location and shipment details must be
                    // filled. These are city, district, address, postal code, shipment date,
                    // dispatch time and carrier tax number. The checks are exact comparisons with
                    // "", so whitespace-only values pass.
                    if (_parametre.EIrsaliyeKullan && request.fatIslem == InvoiceOperation.SatisIrsaliyesi)
                    {

                        if (request.DeliveryCity == "")
                        {
                            txtKontrol = txtKontrol + "\n*Teslimat İl Bilgisini Kontrol Ediniz.";
                            blnKontrol = false;
                        }

                        if (request.DeliveryDistrict == "")
                        {
                            txtKontrol = txtKontrol + "\n*Teslimat İçe Bilgisini Kontrol Ediniz.";
                            blnKontrol = false;
                        }
                        if (request.DeliveryAddress == "")
                        {
                            txtKontrol = txtKontrol + "\n*Teslimat Adres Bilgisini Kontrol Ediniz.";
                            blnKontrol = false;
                        }
                        if (request.DeliveryPostalCode == "")
                        {
                            txtKontrol = txtKontrol + "\n*Teslimat Posta Kodu Bilgisini Kontrol Ediniz.";
                            blnKontrol = false;
                        }

                        if (request.ShipmentDate.ToString() == "")
                        {
                            txtKontrol = txtKontrol + "\n*Sevk Tarih Bilgisini Kontrol Ediniz.";
                            blnKontrol = false;
                        }

                        if (request.DispatchTime == "")
                        {
                            txtKontrol = txtKontrol + "\n*Sevk Saat Bilgisini Kontrol Ediniz.";
                            blnKontrol = false;
                        }
                        if (request.CarrierTaxNumber == "")
                        {
                            txtKontrol = txtKontrol + "\n*Taşıyıcı VKN/TCKN Bilgisini Kontrol Ediniz.";
                            blnKontrol = false;
                        }
                    }

                    // Throws one plain Exception whose message lists every failure, each on its
                    // own line. This method has not called any save or delete procedure yet, so a
                    // rejected request stops before writing.
                    if (blnKontrol == false)
                    {
                        throw new Exception(txtKontrol);

                    }
                }
            }

            // Rights are checked per document kind and record action. For each kind, Kaydet and
            // Yeni both need the save right, and also the edit right when InvoiceId is above 0. So
            // a new document (-1), or a null id that Convert.ToInt32 turns into 0, needs only the
            // save right. Sil needs the delete right. The check throws before any change is made.
            switch (request.fatIslem)
            {
                case InvoiceOperation.SatisFaturasi:
                    switch (request.islem)
                    {
                        case RecordOperation.Kaydet:
                            if (_userPermissions.SatisFaturasiKaydet == false)
                                throw new Exception("Yetki kısıtı, işlem yapamazsınız.");
                            if (_userPermissions.SatisFaturasiDuzenle == false && Convert.ToInt32(request.InvoiceId) > 0)
                                throw new Exception("Düzenleme Yetkiniz Yok, işlem yapamazsınız.");
                            break;
                        case RecordOperation.Yeni:
                            if (_userPermissions.SatisFaturasiKaydet == false)
                                throw new Exception("Yetki kısıtı, işlem yapamazsınız.");
                            if (_userPermissions.SatisFaturasiDuzenle == false && Convert.ToInt32(request.InvoiceId) > 0)
                                throw new Exception("Düzenleme Yetkiniz Yok, işlem yapamazsınız.");
                            break;
                        case RecordOperation.Sil:
                            if (_userPermissions.SatisFaturasiSil == false)
                                throw new Exception("Yetki kısıtı, işlem yapamazsınız.");
                            break;
                    }
                    break;
                case InvoiceOperation.AlisFaturasi:
                    switch (request.islem)
                    {
                        case RecordOperation.Kaydet:
                            if (_userPermissions.AlisFaturasiKaydet == false)
                                throw new Exception("Yetki kısıtı, işlem yapamazsınız.");
                            if (_userPermissions.AlisFaturasiDuzenle == false && Convert.ToInt32(request.InvoiceId) > 0)
                                throw new Exception("Düzenleme Yetkiniz Yok, işlem yapamazsınız.");
                            break;
                        case RecordOperation.Yeni:
                            if (_userPermissions.AlisFaturasiKaydet == false)
                                throw new Exception("Yetki kısıtı, işlem yapamazsınız.");
                            if (_userPermissions.AlisFaturasiDuzenle == false && Convert.ToInt32(request.InvoiceId) > 0)
                                throw new Exception("Düzenleme Yetkiniz Yok, işlem yapamazsınız.");
                            break;
                        case RecordOperation.Sil:
                            if (_userPermissions.AlisFaturasiSil == false)
                                throw new Exception("Yetki kısıtı, işlem yapamazsınız.");
                            break;
                    }
                    break;
                case InvoiceOperation.SatisIrsaliyesi:
                    switch (request.islem)
                    {
                        case RecordOperation.Kaydet:
                            if (_userPermissions.SatisIrsaliyesiKaydet == false)
                                throw new Exception("Yetki kısıtı, işlem yapamazsınız.");
                            if (_userPermissions.SatisIrsaliyesiDuzenle == false && Convert.ToInt32(request.InvoiceId) > 0)
                                throw new Exception("Düzenleme Yetkiniz Yok, işlem yapamazsınız.");
                            break;
                        case RecordOperation.Yeni:
                            if (_userPermissions.SatisIrsaliyesiKaydet == false)
                                throw new Exception("Yetki kısıtı, işlem yapamazsınız.");
                            if (_userPermissions.SatisIrsaliyesiDuzenle == false && Convert.ToInt32(request.InvoiceId) > 0)
                                throw new Exception("Düzenleme Yetkiniz Yok, işlem yapamazsınız.");
                            break;
                        case RecordOperation.Sil:
                            if (_userPermissions.SatisIrsaliyesiSil == false)
                                throw new Exception("Yetki kısıtı, işlem yapamazsınız.");
                            break;
                    }
                    break;
                case InvoiceOperation.AlisIrsaliyesi:
                    switch (request.islem)
                    {
                        case RecordOperation.Kaydet:
                            if (_userPermissions.AlisIrsaliyesiKaydet == false)
                                throw new Exception("Yetki kısıtı, işlem yapamazsınız.");
                            if (_userPermissions.AlisIrsaliyesiDuzenle == false && Convert.ToInt32(request.InvoiceId) > 0)
                                throw new Exception("Düzenleme Yetkiniz Yok, işlem yapamazsınız.");
                            break;
                        case RecordOperation.Yeni:
                            if (_userPermissions.AlisIrsaliyesiKaydet == false)
                                throw new Exception("Yetki kısıtı, işlem yapamazsınız.");
                            if (_userPermissions.AlisIrsaliyesiDuzenle == false && Convert.ToInt32(request.InvoiceId) > 0)
                                throw new Exception("Düzenleme Yetkiniz Yok, işlem yapamazsınız.");
                            break;
                        case RecordOperation.Sil:
                            if (_userPermissions.AlisIrsaliyesiSil == false)
                                throw new Exception("Yetki kısıtı, işlem yapamazsınız.");
                            break;
                    }
                    break;
                // AlinanSiparis and VerilenSiparis share the Siparis flags, so a user who may save
                // one kind of order may save the other.
                case InvoiceOperation.AlinanSiparis:
                    switch (request.islem)
                    {
                        case RecordOperation.Kaydet:
                            if (_userPermissions.SiparisKaydet == false)
                                throw new Exception("Yetki kısıtı, işlem yapamazsınız.");
                            if (_userPermissions.SiparisDuzenle == false && Convert.ToInt32(request.InvoiceId) > 0)
                                throw new Exception("Düzenleme Yetkiniz Yok, işlem yapamazsınız.");
                            break;
                        case RecordOperation.Yeni:
                            if (_userPermissions.SiparisKaydet == false)
                                throw new Exception("Yetki kısıtı, işlem yapamazsınız.");
                            if (_userPermissions.SiparisDuzenle == false && Convert.ToInt32(request.InvoiceId) > 0)
                                throw new Exception("Düzenleme Yetkiniz Yok, işlem yapamazsınız.");
                            break;
                        case RecordOperation.Sil:
                            if (_userPermissions.SiparisSil == false)
                                throw new Exception("Yetki kısıtı, işlem yapamazsınız.");
                            break;
                    }
                    break;
                case InvoiceOperation.VerilenSiparis:
                    switch (request.islem)
                    {
                        case RecordOperation.Kaydet:
                            if (_userPermissions.SiparisKaydet == false)
                                throw new Exception("Yetki kısıtı, işlem yapamazsınız.");
                            if (_userPermissions.SiparisDuzenle == false && Convert.ToInt32(request.InvoiceId) > 0)
                                throw new Exception("Düzenleme Yetkiniz Yok, işlem yapamazsınız.");
                            break;
                        case RecordOperation.Yeni:
                            if (_userPermissions.SiparisKaydet == false)
                                throw new Exception("Yetki kısıtı, işlem yapamazsınız.");
                            if (_userPermissions.SiparisDuzenle == false && Convert.ToInt32(request.InvoiceId) > 0)
                                throw new Exception("Düzenleme Yetkiniz Yok, işlem yapamazsınız.");
                            break;
                        case RecordOperation.Sil:
                            if (_userPermissions.SiparisSil == false)
                                throw new Exception("Yetki kısıtı, işlem yapamazsınız.");
                            break;
                    }
                    break;
                // Talep and Teklif each use a single flag for save and delete, with a separate
                // flag for editing existing documents.
                case InvoiceOperation.Talep:
                    switch (request.islem)
                    {
                        case RecordOperation.Kaydet:
                            if (_userPermissions.Talep == false)
                                throw new Exception("Yetki kısıtı, işlem yapamazsınız.");
                            if (_userPermissions.TalepDuzenle == false && Convert.ToInt32(request.InvoiceId) > 0)
                                throw new Exception("Düzenleme Yetkiniz Yok, işlem yapamazsınız.");
                            break;
                        case RecordOperation.Yeni:
                            if (_userPermissions.Talep == false)
                                throw new Exception("Yetki kısıtı, işlem yapamazsınız.");
                            if (_userPermissions.TalepDuzenle == false && Convert.ToInt32(request.InvoiceId) > 0)
                                throw new Exception("Düzenleme Yetkiniz Yok, işlem yapamazsınız.");
                            break;
                        case RecordOperation.Sil:
                            if (_userPermissions.Talep == false)
                                throw new Exception("Yetki kısıtı, işlem yapamazsınız.");
                            break;
                    }
                    break;
                case InvoiceOperation.Teklif:
                    switch (request.islem)
                    {
                        case RecordOperation.Kaydet:
                            if (_userPermissions.Teklif == false)
                                throw new Exception("Yetki kısıtı, işlem yapamazsınız.");
                            if (_userPermissions.TeklifDuzenle == false && Convert.ToInt32(request.InvoiceId) > 0)
                                throw new Exception("Düzenleme Yetkiniz Yok, işlem yapamazsınız.");
                            break;
                        case RecordOperation.Yeni:
                            if (_userPermissions.Teklif == false)
                                throw new Exception("Yetki kısıtı, işlem yapamazsınız.");
                            if (_userPermissions.TeklifDuzenle == false && Convert.ToInt32(request.InvoiceId) > 0)
                                throw new Exception("Düzenleme Yetkiniz Yok, işlem yapamazsınız.");
                            break;
                        case RecordOperation.Sil:
                            if (_userPermissions.Teklif == false)
                                throw new Exception("Yetki kısıtı, işlem yapamazsınız.");
                            break;
                    }
                    break;
                // Both warehouse slip kinds use AmbarGirisCikis for every action, and no separate
                // edit right is checked for them.
                case InvoiceOperation.AmbarCikis:
                    switch (request.islem)
                    {
                        case RecordOperation.Kaydet:
                            if (_userPermissions.AmbarGirisCikis == false)
                                throw new Exception("Yetki kısıtı, işlem yapamazsınız.");
                            break;
                        case RecordOperation.Yeni:
                            if (_userPermissions.AmbarGirisCikis == false)
                                throw new Exception("Yetki kısıtı, işlem yapamazsınız.");
                            break;
                        case RecordOperation.Sil:
                            if (_userPermissions.AmbarGirisCikis == false)
                                throw new Exception("Yetki kısıtı, işlem yapamazsınız.");
                            break;
                    }
                    break;
                case InvoiceOperation.AmbarGiris:
                    switch (request.islem)
                    {
                        case RecordOperation.Kaydet:
                            if (_userPermissions.AmbarGirisCikis == false)
                                throw new Exception("Yetki kısıtı, işlem yapamazsınız.");
                            break;
                        case RecordOperation.Yeni:
                            if (_userPermissions.AmbarGirisCikis == false)
                                throw new Exception("Yetki kısıtı, işlem yapamazsınız.");
                            break;
                        case RecordOperation.Sil:
                            if (_userPermissions.AmbarGirisCikis == false)
                                throw new Exception("Yetki kısıtı, işlem yapamazsınız.");
                            break;
                    }
                    break;
            }

            // The second dispatch on the record action. Sil deletes and returns early. Yeni,
            // Kaydet, Vazgec and any other value all fall into the save path below.
            switch (request.islem)
            {
                case RecordOperation.Sil:
                    // Before deleting a dispatch note or an order, the linkage procedure is
                    // queried for this id. Any row at all counts as carried forward. Dispatch
                    // notes are then always locked. Orders are locked only while
                    // FaturalandirilanSiparisKitlenmesin is false. Invoices, quotes and warehouse
                    // slips skip this check.
                    if (request.fatIslem == InvoiceOperation.AlisIrsaliyesi || request.fatIslem == InvoiceOperation.SatisIrsaliyesi || request.fatIslem == InvoiceOperation.AlinanSiparis || request.fatIslem == InvoiceOperation.VerilenSiparis)
                    {
                        var FaturalastirilmisIrsaliyeParameters = new Dictionary<string, object>{
                        { "@ID", request.InvoiceId }};
                        var FaturalastirilmisIrsaliyeSonuc = await _faturaDal.ExecuteQueryAsync<string>(Enums.StoreProcedures.p_fat_FaturalastirilmisIrsaliyeKontrolu, FaturalastirilmisIrsaliyeParameters);
                        if (Convert.ToInt32(FaturalastirilmisIrsaliyeSonuc.Data.Count()) > 0)
                        {
                            if (request.fatIslem == InvoiceOperation.AlisIrsaliyesi || request.fatIslem == InvoiceOperation.SatisIrsaliyesi)
                                throw new Exception("Faturalaştırılmış irsaliye. Hiçbir değişiklik yapamazsınız.");
                            if (request.fatIslem == InvoiceOperation.AlinanSiparis || request.fatIslem == InvoiceOperation.VerilenSiparis)
                                if (_faturaParametre.FaturalandirilanSiparisKitlenmesin == false)
                                    throw new Exception("İrsaliyeleştirilmiş sipariş. Hiçbir değişiklik yapamazsınız.");
                        }

                    }
                    // The header delete runs first and must succeed, otherwise a GlobalException
                    // carries the procedure's message and nothing else is removed. The user name
                    // goes with it as @Kullanici.
                    var faturaSilParameters = new Dictionary<string, object>
                    {
                        { "@FaturaID", request.InvoiceId }, {"@Kullanici",_UserName}
                    };
                    var faturaSilResult = await _faturaDal.ExecuteQueryAsync<int>(Enums.StoreProcedures.p_fat_FaturaSil, faturaSilParameters);
                    if (!faturaSilResult.IsSuccess)
                        throw new GlobalException("Fatura Silmede Hata Oluştu : " + faturaSilResult.ErrorMessage);
                    // Clean-up of records tied to the document, run only after the header delete
                    // succeeded. Appointments tagged "CS", warehouse exit records and stock
                    // transaction records are removed by InvoiceNumber, where a null number is
                    // sent as empty text. Additional deductions are removed by id, and
                    // InvoiceId.Value requires a non-null id. The results of these four calls are
                    // not checked.
                    await _invoiceRepository.AppointmentsDeleteByBelgeNo(request.InvoiceNumber ?? "", "CS");
                    await _invoiceRepository.DeleteTheWarehouseExitRecordByBelgeNo(request.InvoiceNumber ?? "");
                    await _invoiceRepository.DeleteTheStockTransactionRecordByBelgeNo(request.InvoiceNumber ?? "");
                    await _invoiceRepository.DeleteInvoiceAdditionalDeductions(request.InvoiceId.Value);
                    // The delete response echoes the requested id with an empty line list, so
                    // callers can treat both paths the same way.
                    InvoiceRegistrationProcessingResponse invoiceRegisterationResponse1 = new InvoiceRegistrationProcessingResponse();
                    invoiceRegisterationResponse1.InvoiceId = request.InvoiceId.Value;
                    invoiceRegisterationResponse1.invoiceRegistrationProcessingLines = new List<InvoiceRegistrationProcessingLine>();
                    return Response<InvoiceRegistrationProcessingResponse>.SuccessResult(invoiceRegisterationResponse1);

                case RecordOperation.Yeni:
                case RecordOperation.Kaydet:
                case RecordOperation.Vazgec:
                default:
                    switch (request.fatIslem)
                    {
                        case InvoiceOperation.SatisFaturasi:
                            // Credit risk is checked only for sales invoices and sales dispatch
                            // notes, and only when the customer is set to stop on overrun. The
                            // repository receives the stop and warn flags, the risk limit (0 when
                            // missing), the request's GeneralTotal and the customer id. If it
                            // answers Durdur, its RiskAciklama becomes the error message before
                            // any save procedure has run.
                            if (resultcustomer.Data.FirstOrDefault().KrediAsimindaDurdur == true)
                            {
                                var cr = await _customerRepository.CustomerRiskLimitControl(resultcustomer.Data.FirstOrDefault().KrediAsimindaDurdur == true, resultcustomer.Data.FirstOrDefault().KrediAsimindaUyar == true, resultcustomer.Data.FirstOrDefault()?.RiskLimiti ?? 0, (decimal)request.GeneralTotal, request.CustomerId.Value);
                                if (cr.Durdur == true)
                                    throw new Exception(cr.RiskAciklama);
                            }
                            break;
                        case InvoiceOperation.SatisIrsaliyesi:
                            if (resultcustomer.Data.FirstOrDefault().KrediAsimindaDurdur == true)
                            {
                                var cr = await _customerRepository.CustomerRiskLimitControl(resultcustomer.Data.FirstOrDefault().KrediAsimindaDurdur == true, resultcustomer.Data.FirstOrDefault().KrediAsimindaUyar == true, resultcustomer.Data.FirstOrDefault()?.RiskLimiti ?? 0, (decimal)request.GeneralTotal, request.CustomerId.Value);
                                if (cr.Durdur == true)
                                    throw new Exception(cr.RiskAciklama);
                            }
                            break;
                        default:
                            break;
                    }
                    // blnInvoiceNoGenerate records whether the number was created in this request.
                    // A later failure on a missing warehouse uses it to clear that number from the
                    // request, while a number the caller supplied is left alone.
                    bool blnInvoiceNoGenerate = false;
                    // A null, empty or whitespace number gets a new one. The call to
                    // p_fat_FaturaNoOlustur sends @ID -1 and the operation's two-letter @TIP. The
                    // result is written into request.InvoiceNumber, and the header, stock lines,
                    // links and customer posting all use it. A supplied number is kept unchanged,
                    // also on edits.
                    if (string.IsNullOrWhiteSpace(request.InvoiceNumber))
                    {
                        blnInvoiceNoGenerate = true;
                        var faturaNoParams = new Dictionary<string, object>{
                          { "@ID", -1 }
                        };
                        // An operation with no case here adds no @TIP parameter, and the procedure
                        // is called without it.
                        switch (request.fatIslem)
                        {
                            case InvoiceOperation.SatisFaturasi:
                                faturaNoParams.Add("@TIP", "SF");
                                break;
                            case InvoiceOperation.AlisFaturasi:
                                faturaNoParams.Add("@TIP", "AF");
                                break;
                            case InvoiceOperation.SatisIrsaliyesi:
                                faturaNoParams.Add("@TIP", "SI");
                                break;
                            case InvoiceOperation.AlisIrsaliyesi:
                                faturaNoParams.Add("@TIP", "AI");
                                break;
                            case InvoiceOperation.AlinanSiparis:
                                faturaNoParams.Add("@TIP", "MO");
                                break;
                            case InvoiceOperation.VerilenSiparis:
                                faturaNoParams.Add("@TIP", "SO");
                                break;
                            case InvoiceOperation.Talep:
                                faturaNoParams.Add("@TIP", "TL");
                                break;
                            case InvoiceOperation.Teklif:
                                faturaNoParams.Add("@TIP", "TK");
                                break;
                            case InvoiceOperation.AmbarCikis:
                                faturaNoParams.Add("@TIP", "AC");
                                break;
                            case InvoiceOperation.AmbarGiris:
                                faturaNoParams.Add("@TIP", "AG");
                                break;
                            case InvoiceOperation.Masraf:
                                faturaNoParams.Add("@TIP", "MF");
                                break;
                        }
                        string faturaNo = (await _faturaDal.ExecuteQueryAsync<string>(Enums.StoreProcedures.p_fat_FaturaNoOlustur, faturaNoParams)).Data.FirstOrDefault();
                        request.InvoiceNumber = faturaNo;
                    }
                    else
                    {
                        blnInvoiceNoGenerate = false;
                    }
                    // The same carried-forward lock as in the delete path, repeated before saving.
                    // Here the first returned value, read as an int, must be above 0 to block. A
                    // new document sends its -1 id to the procedure as well.
                    if (request.fatIslem == InvoiceOperation.AlisIrsaliyesi || request.fatIslem == InvoiceOperation.SatisIrsaliyesi || request.fatIslem == InvoiceOperation.AlinanSiparis || request.fatIslem == InvoiceOperation.VerilenSiparis)
                    {
                        var FaturalastirilmisIrsaliyeParameters = new Dictionary<string, object>{
    { "@ID", request.InvoiceId }};

                        var FaturalastirilmisIrsaliyeSonuc = await _faturaDal.ExecuteQueryAsync<int>(Enums.StoreProcedures.p_fat_FaturalastirilmisIrsaliyeKontrolu, FaturalastirilmisIrsaliyeParameters);

                        if (FaturalastirilmisIrsaliyeSonuc.Data.FirstOrDefault() > 0)
                        {
                            if (request.fatIslem == InvoiceOperation.AlisIrsaliyesi || request.fatIslem == InvoiceOperation.SatisIrsaliyesi)
                                throw new Exception("Faturalaştırılmış irsaliye. Hiçbir değişiklik yapamazsınız.");
                            if (request.fatIslem == InvoiceOperation.AlinanSiparis || request.fatIslem == InvoiceOperation.VerilenSiparis)
                                if (_faturaParametre.FaturalandirilanSiparisKitlenmesin == false)
                                    throw new Exception("İrsaliyeleştirilmiş sipariş. Hiçbir değişiklik yapamazsınız.");
                        }

                    }

                    // Builds the header parameters for p_fat_FaturaKaydet. @FaturaID is -1 for a
                    // new document and the existing id otherwise. A null InvoiceId converts to
                    // empty text, so it is sent as null rather than -1.
                    var parametersFatura = new Dictionary<string, object>();

                    if (Convert.ToString(request.InvoiceId) == "-1")
                    {
                        parametersFatura.Add("@FaturaID", -1);
                    }
                    else
                    {
                        parametersFatura.Add("@FaturaID", request.InvoiceId);
                    }
                    parametersFatura.Add("@SubeID", _branchId);

                    // The same operation-to-code table appears for numbering, @FaturaTuru, the
                    // line @Tip, the customer posting @Tip and the closed-part @Tip. A new
                    // operation must be added to each of these switches, or its records are saved
                    // without the code.
                    switch (request.fatIslem)
                    {
                        case InvoiceOperation.SatisFaturasi:
                            parametersFatura.Add("@FaturaTuru", "SF");
                            break;
                        case InvoiceOperation.AlisFaturasi:
                            parametersFatura.Add("@FaturaTuru", "AF");
                            break;
                        case InvoiceOperation.SatisIrsaliyesi:
                            parametersFatura.Add("@FaturaTuru", "SI");
                            break;
                        case InvoiceOperation.AlisIrsaliyesi:
                            parametersFatura.Add("@FaturaTuru", "AI");
                            break;
                        case InvoiceOperation.AlinanSiparis:
                            parametersFatura.Add("@FaturaTuru", "MO");
                            break;
                        case InvoiceOperation.VerilenSiparis:
                            parametersFatura.Add("@FaturaTuru", "SO");
                            break;
                        case InvoiceOperation.Talep:
                            parametersFatura.Add("@FaturaTuru", "TL");
                            break;
                        case InvoiceOperation.Teklif:
                            parametersFatura.Add("@FaturaTuru", "TK");
                            break;
                        case InvoiceOperation.AmbarCikis:
                            parametersFatura.Add("@FaturaTuru", "AC");
                            break;
                        case InvoiceOperation.AmbarGiris:
                            parametersFatura.Add("@FaturaTuru", "AG");
                            break;
                        case InvoiceOperation.Masraf:
                            parametersFatura.Add("@FaturaTuru", "MF");
                            break;
                    }
                    // InvoiceType maps to a one-letter @FaturaTipi. A type with no case here, such
                    // as SatisFaturasi, adds no @FaturaTipi parameter at all.
                    switch (request.InvoiceType)
                    {
                        case Enums.InvoiceType.Fatura:
                            parametersFatura.Add("@FaturaTipi", "F");
                            break;
                        case Enums.InvoiceType.İrsaliye:
                            parametersFatura.Add("@FaturaTipi", "I");
                            break;
                        case Enums.InvoiceType.TalepTeklif:
                            parametersFatura.Add("@FaturaTipi", "T");
                            break;
                        case Enums.InvoiceType.İade:
                            parametersFatura.Add("@FaturaTipi", "İ");
                            break;
                        case Enums.InvoiceType.Proforma:
                            parametersFatura.Add("@FaturaTipi", "P");
                            break;
                        case Enums.InvoiceType.Konsinye:
                            parametersFatura.Add("@FaturaTipi", "K");
                            break;
                        case Enums.InvoiceType.HızlıSatış:
                            parametersFatura.Add("@FaturaTipi", "H");
                            break;
                        case Enums.InvoiceType.Restaurant:
                            parametersFatura.Add("@FaturaTipi", "R");
                            break;
                        case Enums.InvoiceType.Siparis:
                            parametersFatura.Add("@FaturaTipi", "S");
                            break;
                        case Enums.InvoiceType.AmbarGirisCikis:
                            parametersFatura.Add("@FaturaTipi", "A");
                            break;
                        case Enums.InvoiceType.Tevkifat:
                            parametersFatura.Add("@FaturaTipi", "V");
                            break;
                        case Enums.InvoiceType.İstisna:
                            parametersFatura.Add("@FaturaTipi", "N");
                            break;
                        case Enums.InvoiceType.İhraçKayıtlı:
                            parametersFatura.Add("@FaturaTipi", "Ç");
                            break;
                        case Enums.InvoiceType.Tevkifatİade:
                            parametersFatura.Add("@FaturaTipi", "U");
                            break;
                    }
                    parametersFatura.Add("@FaturaNo", request.InvoiceNumber);
                    // The date is cut to midnight by formatting it as yyyy-MM-dd and parsing it
                    // back, which drops any time part. The time goes separately to @FaturaSaati,
                    // falling back to the current time of day when Time is null or empty. The
                    // maturity date on the next lines is cut the same way, and the maturity day is
                    // converted to int, so a null becomes 0.
                    parametersFatura.Add("@FaturaTarihi", Convert.ToDateTime(Convert.ToDateTime(request.Date).ToString("yyyy-MM-dd")));
                    parametersFatura.Add("@FaturaSaati", !string.IsNullOrEmpty(request.Time)
                        ? request.Time
                        : DateTime.Now.TimeOfDay.ToString());
                    parametersFatura.Add("@VadeGunu", Convert.ToInt32(request.MaturityDay));
                    parametersFatura.Add("@VadeTarihi", Convert.ToDateTime(Convert.ToDateTime(request.MaturityDate).ToString("yyyy-MM-dd")));
                    // @AK is "K" when the request has at least one closed-part line and "A"
                    // otherwise. A null list counts as none, which avoids reading Count on null.
                    bool closedInvoiceInfosChanged = request.closedInvoiceInfos != null && request.closedInvoiceInfos.Count > 0;
                    parametersFatura.Add("@AK", closedInvoiceInfosChanged ? "K" : "A");
                    parametersFatura.Add("@GrupKodu1ID", request.GroupCode1ID);
                    parametersFatura.Add("@GrupKodu2ID", request.GroupCode2ID);
                    parametersFatura.Add("@Muhasebelestirilmis", request.Accounted);
                    parametersFatura.Add("@FaturasiKesilmis", request.Invoiced);
                    parametersFatura.Add("@FaturasiIptal", request.InvoiceCancelled);
                    parametersFatura.Add("@CariHareketineIslensin", request.ProcessToCustomerTransaction);
                    parametersFatura.Add("@StokHareketineIslensin", request.ProcessToStockTransaction);
                    // Nullable discount amount, discount rate and default currency rate fall back
                    // to 0. The totals that follow are passed exactly as sent, without being
                    // recalculated from the lines.
                    parametersFatura.Add("@IskontoTutari", request.DiscountAmount ?? 0);
                    parametersFatura.Add("@IskontoOrani", request.DiscountRate ?? 0);
                    parametersFatura.Add("@Dovizli", request.ForeignCurrency);
                    parametersFatura.Add("@DovizVarsayilanID", request.DefaultCurrencyId);
                    parametersFatura.Add("@DovizVarsayilanKur", request.DefaultCurrencyRate ?? 0);
                    parametersFatura.Add("@Toplam", (request.Total));
                    parametersFatura.Add("@AraToplam", (request.SubTotal));
                    parametersFatura.Add("@SatirIskontosu", (request.LineDiscount));
                    parametersFatura.Add("@HesaplananKdv", (request.CalculatedVat));
                    parametersFatura.Add("@AltIskonto", (request.AdditionalDiscount));
                    parametersFatura.Add("@TevkifatTutari", (request.WithholdingAmount));
                    parametersFatura.Add("@ToplamIskonto", (request.TotalDiscount));
                    parametersFatura.Add("@OdenecekKdv", (request.PayableVat));
                    parametersFatura.Add("@GenelToplam", (request.GrandTotal));
                    parametersFatura.Add("@PlasiyerID", request.SalesmanId);
                    parametersFatura.Add("@CariID", request.CustomerId);
                    parametersFatura.Add("@CariIsim", request.CustomerName);
                    parametersFatura.Add("@CariAdres", request.CustomerAddress);
                    parametersFatura.Add("@CariVergiDairesi", request.CustomerTaxOffice);
                    parametersFatura.Add("@CariVergiNumarasi", request.CustomerTaxNumber);
                    parametersFatura.Add("@CariTelefon", request.CustomerPhone);
                    parametersFatura.Add("@CariCepTelefonu", request.CustomerMobilePhone);
                    parametersFatura.Add("@CariIlce", request.CustomerDistrict);
                    parametersFatura.Add("@CariIl", request.CustomerCity);
                    parametersFatura.Add("@CariUlke", request.CustomerCountry);
                    parametersFatura.Add("@TeslimCariID", request.DeliveryCustomerId);
                    parametersFatura.Add("@TeslimCariIsim", request.DeliveryCustomerName);
                    parametersFatura.Add("@TeslimCariAdres", request.DeliveryCustomerAddress);
                    parametersFatura.Add("@TeslimCariIlce", request.DeliveryCustomerDistrict);
                    parametersFatura.Add("@TeslimCariIl", request.DeliveryCustomerCity);
                    parametersFatura.Add("@TeslimCariUlke", request.DeliveryCustomerCountry);
                    parametersFatura.Add("@TeslimCariTelefon", request.DeliveryCustomerPhone);
                    parametersFatura.Add("@TeslimCariCepTelefonu", request.DeliveryCustomerMobilePhone);
                    parametersFatura.Add("@Aciklama1", request.Note1);
                    parametersFatura.Add("@Aciklama2", request.Note2);
                    parametersFatura.Add("@Aciklama3", request.Note3);
                    parametersFatura.Add("@Aciklama4", request.Note4);
                    parametersFatura.Add("@Aciklama5", request.Note5);
                    parametersFatura.Add("@Aciklama6", request.Note6);
                    // The current user is recorded as the creator on the header, and again on each
                    // line, instalment, posting and payment record below.
                    parametersFatura.Add("@KayitYapanKullanici", _UserName);
                    parametersFatura.Add("@GelenIrsaliye", request.IncomingDeliveryNote);
                    parametersFatura.Add("@Gecici", request.Temporary);
                    // @GeciciID is always -1, while @Gecici carries the request's Temporary flag.
                    parametersFatura.Add("@GeciciID", -1);
                    // The line and closed-part tables are not sent with the header. Both go as
                    // ParamHelpers.VarBinary(null), and the lines and closed parts are written one
                    // call at a time after the header id is known.
                    parametersFatura.Add("@dtKalemler", ParamHelpers.VarBinary(null));
                    parametersFatura.Add("@dtFaturaKapali", ParamHelpers.VarBinary(null));
                    parametersFatura.Add("@EkKesintiler", request.AdditionalDeductions);
                    parametersFatura.Add("@OtvTutari", request.OtvAmount);
                    parametersFatura.Add("@CariDovizHareketineIsle", request.ProcessToCustomerCurrencyTransaction);
                    parametersFatura.Add("@Yuvarlama", request.Rounding);
                    parametersFatura.Add("@G_BirimFiyat", request.G_UnitPrice);
                    parametersFatura.Add("@G_FiyatAktar", request.G_PriceTransfer);
                    parametersFatura.Add("@G_FiyatOran", request.G_PriceRate);
                    parametersFatura.Add("@G_FiyatOranArttir", request.G_IncreasePriceRate);
                    parametersFatura.Add("@G_IskontoOrani1", request.G_DiscountRate1);
                    parametersFatura.Add("@G_IskontoOrani2", request.G_DiscountRate2);
                    parametersFatura.Add("@G_IskontoOrani3", request.G_DiscountRate3);
                    parametersFatura.Add("@G_IskontoOrani4", request.G_DiscountRate4);
                    parametersFatura.Add("@G_IskontoOrani5", request.G_DiscountRate5);
                    parametersFatura.Add("@G_IskontoOrani6", request.G_DiscountRate6);
                    parametersFatura.Add("@G_IskontoTutari1", request.G_DiscountAmount1);
                    parametersFatura.Add("@G_IskontoTutari2", request.G_DiscountAmount2);
                    parametersFatura.Add("@G_IskontoTutari3", request.G_DiscountAmount3);
                    parametersFatura.Add("@G_IskontoTutari4", request.G_DiscountAmount4);
                    parametersFatura.Add("@G_IskontoTutari5", request.G_DiscountAmount5);
                    parametersFatura.Add("@G_IskontoTutari6", request.G_DiscountAmount6);
                    parametersFatura.Add("@G_OzelIskonto", request.G_SpecialDiscountRate);
                    parametersFatura.Add("@G_OzelIskontoTutar", request.G_SpecialDiscountAmount);

                    parametersFatura.Add("@BaglantiBelgeNo", request.LinkedDocumentNo);
                    parametersFatura.Add("@ETTN", request.Ettn);
                    // The GIB type derived during e-document validation wins. When it is null or
                    // whitespace, the request's GibDocumentType is stored instead. The tour,
                    // number, mailbox and send type come straight from the request.
                    parametersFatura.Add("@GibBelgeTipi", string.IsNullOrWhiteSpace(txtGibBelgeTipi) ? request.GibDocumentType : txtGibBelgeTipi);
                    parametersFatura.Add("@GibBelgeTuru", request.GIBDocumentTour);
                    parametersFatura.Add("@GibBelgeNo", request.GibDocumentNo);
                    parametersFatura.Add("@GibPostaKutusu", request.GibMailbox);
                    parametersFatura.Add("@GibGonderimTipi", request.GibSendType);
                    parametersFatura.Add("@HarcamaBirimiVergiNo", request.SpendingUnitTaxNo);
                    if (request.InvoiceType == Enums.InvoiceType.Fatura)
                    {
                        parametersFatura.Add("@GibBelge", "SATIS");
                    }
                    else
                    {
                        parametersFatura.Add("@GibBelge", System.Convert.ToString(request.InvoiceType.ToString().ToUpper(new CultureInfo("en-US", true)).Replace("İ", "I")));
                    }
                    parametersFatura.Add("@UlkeKod", request.CountryCode);
                    parametersFatura.Add("@OdemeBilgisiGonder", request.SendPaymentInfo);
                    parametersFatura.Add("@OdemeTarihi", request.PaymentDate);
                    parametersFatura.Add("@OdemeSekli", request.PaymentType);
                    parametersFatura.Add("@OdemeKodu", request.PaymentCode);
                    parametersFatura.Add("@OdemeKanali", request.PaymentChannel);
                    parametersFatura.Add("@OdemeHesapNo", request.PaymentAccountNo);
                    parametersFatura.Add("@EBelge", request.EDocument);
                    parametersFatura.Add("@DovizliEFaturaGonder", request.SendForeignCurrencyInvoice);
                    parametersFatura.Add("@InternetSatisWebAdresi", request.InternetSalesWebsite);
                    parametersFatura.Add("@InternetSatisOdemeTarihi", request.InternetSalesPaymentDate);
                    parametersFatura.Add("@InternetSatisOdemeSekli", request.InternetSalesPaymentType);
                    parametersFatura.Add("@InternetSatisOdemeAraci", request.InternetSalesPaymentProvider);
                    parametersFatura.Add("@InternetSatisGonderimTarihi", request.InternetSalesDeliveryDate);
                    parametersFatura.Add("@InternetSatisTasiyanUnvan", request.InternetSalesCarrierTitle);
                    parametersFatura.Add("@InternetSatisTasiyanVKN", request.InternetSalesCarrierTaxNo);
                    // newInvoiceId is the id returned to the caller. invoiceRegisterationList
                    // collects one entry per line actually stored, in request order.
                    var newInvoiceId = 0;
                    List<InvoiceRegistrationProcessingLine> invoiceRegisterationList = new List<InvoiceRegistrationProcessingLine>();
       

                    // Insert and update call the same procedure. For -1 the returned id is read as
                    // decimal and converted to int; for an existing id it is read as int. If the
                    // call fails, a GlobalException with the procedure's message stops the save
                    // before any line is written. An empty result makes FirstOrDefault give 0.
                    if (request.InvoiceId == -1)
                    {
                        var result = await _faturaDal.ExecuteQueryAsync<decimal>(Enums.StoreProcedures.p_fat_FaturaKaydet, parametersFatura);

                        if (!result.IsSuccess)
                            throw new GlobalException(result.ErrorMessage);
                        decimal firstData = result.Data.FirstOrDefault();
                        newInvoiceId = Convert.ToInt32(firstData);
                    }
                    else
                    {
                        var result = await _faturaDal.ExecuteQueryAsync<int>(Enums.StoreProcedures.p_fat_FaturaKaydet, parametersFatura);

                        if (!result.IsSuccess)
                            throw new GlobalException(result.ErrorMessage);
                        int firstData = result.Data.FirstOrDefault();
                        newInvoiceId = firstData;
                    }

                    // From here on request.InvoiceId is the saved header id. Every later call uses
                    // it as @UstID, @FaturaID or a delete key.
                    request.InvoiceId = newInvoiceId;
                    // For İade and Tevkifatİade invoices, each return reference whose ID is empty
                    // is stored as a refund invoice record. It is linked to the saved id with its
                    // number and date. The query filters on the text of the ID cell, so only rows
                    // without an ID are added.
                    if ((request.InvoiceType == Enums.InvoiceType.İade || request.InvoiceType == Enums.InvoiceType.Tevkifatİade) && (dtInvoiceReturnInformation.AsEnumerable().Where(row => Convert.ToString(row["ID"]) == "").Count() > 0))
                    {
                        EnumerableRowCollection<DataRow> query = from row in dtInvoiceReturnInformation.AsEnumerable() where row["ID"].ToString() == "" select row;
                        foreach (DataRow rowinvoiceReturnInformation in query)
                        {

                            await _invoiceRepository.AddRefundInvoice(request.InvoiceId.Value, rowinvoiceReturnInformation["FaturaNo"].ToString(), Convert.ToDateTime(rowinvoiceReturnInformation["FaturaTarihi"]));
                        }

                    }
                    // Running totals for the customer posting rate. The first is the sum of
                    // quantity times exchange rate over all stored lines, the second the sum of
                    // their quantities. Both are read once the line loop has finished.
                    decimal dblTotalCurrencyAmount = 0;
                    decimal dblTotalAmount = 0;
                    for (int i = 0; i < request.invoiceItemDtos.Count(); i++)
                    {
                        // Rows with neither a stock code nor a stock name are skipped entirely.
                        // They produce no stock transaction, no serials, no response entry and no
                        // share in the rate totals. Convert.ToString turns a null into empty text,
                        // so null counts as empty.
                        if (Convert.ToString(request.invoiceItemDtos[i].StockCode).Length > 0 || Convert.ToString(request.invoiceItemDtos[i].StockName).Length > 0)
                        {
                            InvoiceRegistrationProcessingLine invoiceRegisterationLine = new InvoiceRegistrationProcessingLine();
                            // For an incoming dispatch note that is posted to stock,
                            // p_fat_SecIslensinStokDuzelt is called with the linked document
                            // number and the invoice type. Because the call sits inside the line
                            // loop, it runs once for every stored line.
                            if (request.IncomingDeliveryNote && request.ProcessToStockTransaction)
                            {
                                var _CariId = new Dictionary<string, object>()
                                {
                                    {"@KISIT",request.LinkedDocumentNo },
                                 {"@Tip",request.InvoiceType },
                                };
                                await _faturaDal.ExecuteQueryAsync<string>("p_fat_SecIslensinStokDuzelt", _CariId);
                            }

                            // Service stocks are detected from the code as sent in the request,
                            // before it is replaced below. Talep and Teklif never count as
                            // service. A service line skips the stock card checks and may be saved
                            // without a warehouse.
                            bool blnHizmet = false;
                            if (request.fatIslem != InvoiceOperation.Talep && request.fatIslem != InvoiceOperation.Teklif)
                            {
                                var rowshstok = await _stockRepository.GetServiceStockAsync(request.invoiceItemDtos[i].StockCode);
                                if (rowshstok > 0)
                                {
                                    blnHizmet = true;
                                }
                            }

                            // The line's StockId must resolve to a stock record, otherwise the
                            // save stops. The record's StokKod then replaces the request's
                            // StockCode, so the card lookup, @StokID and later error messages all
                            // use the stored code.
                            var dto = await _stockRepository.GetByStockIdAsync(request.invoiceItemDtos[i].StockId.Value);

                            if (dto == null)
                            {
                                throw new NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException("Göndermiş olduğunuz filtrelere Stok Kaydı göre bulunamadı.");
                            }
                            request.invoiceItemDtos[i].StockCode = dto.FirstOrDefault().StokKod;
                            // Non-service lines need a stock card that exists, has Silindi false,
                            // has Durumu true and has StokKilitle false. Each failed condition
                            // first removes the header saved above through InvoiceMasterDelete,
                            // then throws.
                            if (blnHizmet == false)
                            {

                                var rowstok = await _stockRepository.GetStockCardWithStockCodeAsync(request.invoiceItemDtos[i].StockCode);
                                if (rowstok == null)
                                {
                                    await _invoiceRepository.InvoiceMasterDelete(request.InvoiceId.Value);
                                    throw new NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException("Göndermiş olduğunuz Stok Kaydı bulunamadı.");
                                }

                                else
                                {
                                    if (rowstok.Silindi != false)
                                    {
                                        await _invoiceRepository.InvoiceMasterDelete(request.InvoiceId.Value);
                                        throw new GlobalException("Stok Kartının Silindi Durumunda Olduğundan Kayıt İşlemine Devam Edemezsiniz");
                                    }
                                    if (rowstok.Durumu != true)
                                    {
                                        await _invoiceRepository.InvoiceMasterDelete(request.InvoiceId.Value);
                                        throw new GlobalException("Stok Kartının Durumu Alanı False Olduğundan Kayıt İşlemine Devam Edemezsiniz");
                                    }
                                    if (rowstok.StokKilitle != false)
                                    {
                                        await _invoiceRepository.InvoiceMasterDelete(request.InvoiceId.Value);
                                        throw new GlobalException("Stok Kartının Durumu Alanı False Olduğundan Kayıt İşlemine Devam Edemezsiniz");
                                    }

                                }
                            }

                            //Insert
                            var parameters = new Dictionary<string, object>();
                            // Each line is tied to the header by @UstID. @StokHareketleriID is
                            // sent as the request carries it, with -1 marking a new line as with
                            // the header.
                            parameters.Add("@UstID", request.InvoiceId);
                            parameters.Add("@StokHareketleriID", request.invoiceItemDtos[i].StockTransactionId);
                            parameters.Add("@SubeID", _branchId);
                            parameters.Add("@StokID", request.invoiceItemDtos[i].StockCode);
                            parameters.Add("@StokIsim", request.invoiceItemDtos[i].StockName);


                            // @IslemTarihi joins the date part with Time, or with the current time
                            // of day when Time is empty, and reformats the result to whole
                            // seconds. For example, a current time of 14:30:12.3456789 is stored
                            // as 14:30:12.
                            string txtSaat = !string.IsNullOrEmpty(request.Time)
                                ? request.Time
                                : DateTime.Now.TimeOfDay.ToString();
                            parameters.Add("@IslemTarihi", Convert.ToDateTime(Convert.ToDateTime(Convert.ToDateTime(request.Date).ToString("yyyy-MM-dd") + " " + txtSaat).ToString("yyyy-MM-dd HH:mm:ss")));
                            parameters.Add("@BelgeNo", request.InvoiceNumber);
                            // @BelgeTipi is the enum name of InvoiceType as text, not the
                            // one-letter header code.
                            parameters.Add("@BelgeTipi", request.InvoiceType.ToString());
                            // @DepoID is filled only when the user has the Depo right and the
                            // stock parameters enable warehouses. In that case a line without a
                            // warehouse sends null for Talep, Teklif and service lines, and stops
                            // the save for any other goods line. Without the right or the
                            // parameter, @DepoID is always null.
                            if (_userPermissions.Depo)
                            {
                                if (_parametrestok.DepoKullan)
                                {
                                    if (Convert.ToString(request.invoiceItemDtos[i].WarehouseId).Length == 0)
                                    {
                                        if (request.fatIslem == InvoiceOperation.Talep || request.fatIslem == InvoiceOperation.Teklif)
                                        {
                                            parameters.Add("@DepoID", null);
                                        }
                                        else
                                        {
                                            if (blnHizmet == false)
                                            {
                                                // A number generated in this request is cleared from
                                                // the request before the throw. A number the caller
                                                // supplied is kept.
                                                if (blnInvoiceNoGenerate)
                                                {
                                                    request.InvoiceNumber = "";
                                                }
                                                throw new GlobalException("Uyarı! Depo seçmelisiniz. Stok Kodu:" + Convert.ToString(request.invoiceItemDtos[i].StockCode) + " Stok Ismi:" + Convert.ToString(request.invoiceItemDtos[i].StockName));
                                            }
                                            else
                                            {
                                                parameters.Add("@DepoID", null);
                                            }

                                        }

                                    }
                                    else
                                    {
                                        parameters.Add("@DepoID", Convert.ToString(request.invoiceItemDtos[i].WarehouseId));
                                    }
                                }
                                else
                                {
                                    parameters.Add("@DepoID", null);
                                }

                            }
                            else
                            {
                                parameters.Add("@DepoID", null);
                            }

                            parameters.Add("@Plasiyer", request.SalesmanId);
                            // @GC is "C" for SatisFaturasi, SatisIrsaliyesi, AlinanSiparis,
                            // Teklif, AmbarCikis and Masraf, and "G" for the other listed
                            // operations. Any operation without a case falls to the default and
                            // also gets "G".
                            switch (request.fatIslem)
                            {
                                case InvoiceOperation.SatisFaturasi:
                                    parameters.Add("@GC", "C");
                                    break;
                                case InvoiceOperation.AlisFaturasi:
                                    parameters.Add("@GC", "G");
                                    break;
                                case InvoiceOperation.SatisIrsaliyesi:
                                    parameters.Add("@GC", "C");
                                    break;
                                case InvoiceOperation.AlisIrsaliyesi:
                                    parameters.Add("@GC", "G");
                                    break;
                                case InvoiceOperation.AlinanSiparis:
                                    parameters.Add("@GC", "C");
                                    break;
                                case InvoiceOperation.VerilenSiparis:
                                    parameters.Add("@GC", "G");
                                    break;
                                case InvoiceOperation.Teklif:
                                    parameters.Add("@GC", "C");
                                    break;
                                case InvoiceOperation.Talep:
                                    parameters.Add("@GC", "G");
                                    break;
                                case InvoiceOperation.AmbarCikis:
                                    parameters.Add("@GC", "C");
                                    break;
                                case InvoiceOperation.AmbarGiris:
                                    parameters.Add("@GC", "G");
                                    break;
                                case InvoiceOperation.Masraf:
                                    parameters.Add("@GC", "C");
                                    break;
                                default:
                                    parameters.Add("@GC", "G");
                                    break;
                            }


                            // Quantity must be above zero. A null quantity converts to 0 and is
                            // rejected as well. This also guarantees that the quantity sum used to
                            // divide in the posting rate is positive whenever any line was stored.
                            if (Convert.ToDecimal(request.invoiceItemDtos[i].Quantity) <= 0)
                                throw new GlobalException("Uyarı! Sıfır miktarlı stok kaydedemezsiniz. Stok Kodu:" + Convert.ToString(request.invoiceItemDtos[i].StockCode) + " Stok Ismi:" + Convert.ToString(request.invoiceItemDtos[i].StockName));

                            // When the client leaves a derived value at zero or null, it is
                            // rebuilt from quantity, price and VAT. For example, with NetUnitPrice
                            // 0, Price 10, quantity 3, Vat 20 and no sent amounts, the unit price
                            // is 10 and the amount 30. The VAT-inclusive unit price is then 10 ×
                            // 1.20 = 12 and the VAT-inclusive amount 36. Any positive value sent
                            // by the client is used as it is, with no recalculation.
                            decimal qty = request.invoiceItemDtos[i].Quantity ?? 0;
                            decimal vat = request.invoiceItemDtos[i].Vat ?? 0;

                            decimal txtFyt =
                                (request.invoiceItemDtos[i].NetUnitPrice ?? 0) > 0
                                    ? request.invoiceItemDtos[i].NetUnitPrice!.Value
                                    : request.invoiceItemDtos[i].Price ?? 0;

                            decimal txtTtr =
                                (request.invoiceItemDtos[i].Amount ?? 0) > 0
                                    ? request.invoiceItemDtos[i].Amount!.Value
                                    : txtFyt * qty;

                            decimal txtKdvliBF =
                                (request.invoiceItemDtos[i].VatUnitPrice ?? 0) > 0
                                    ? request.invoiceItemDtos[i].VatUnitPrice!.Value
                                    : txtFyt * (1 + vat / 100m);

                            decimal txtKdvliTtr =
                                (request.invoiceItemDtos[i].VatAmountWithTax ?? 0) > 0
                                    ? request.invoiceItemDtos[i].VatAmountWithTax!.Value
                                    : txtKdvliBF * qty;


                            // The discount amount is DiscountValue when that is positive.
                            // Otherwise it is the amount minus the discounted amount, floored at
                            // 0. For example, an amount of 30 with a DiscountedAmount of 27 gives
                            // 3. The VAT amount is VatValue when positive, otherwise the
                            // VAT-inclusive discounted amount minus the discounted amount. For
                            // example, 32.4 − 27 = 5.4. A null discounted amount counts as 0, so
                            // the whole amount becomes the discount.
                            decimal iskontolusatir = request.invoiceItemDtos[i].DiscountedAmount ?? 0;
                            decimal iskontolusatirKDV = request.invoiceItemDtos[i].VatDiscountedAmount ?? 0;
                            decimal txtISntTtr =
                                 (request.invoiceItemDtos[i].DiscountValue ?? 0) > 0 ? (
                                  request.invoiceItemDtos[i].DiscountValue!.Value)
                                : Math.Max(0, txtTtr - iskontolusatir);

                            decimal txtIsktKdvli =
                              (request.invoiceItemDtos[i].VatValue ?? 0) > 0 ? (
                                   request.invoiceItemDtos[i].VatValue!.Value)
                                   : Math.Max(0, iskontolusatirKDV - iskontolusatir);
                            // Quantity and unit are stored both as sent and as base quantity and
                            // base unit, without any conversion between them here.
                            parameters.Add("@Miktar", request.invoiceItemDtos[i].Quantity);
                            parameters.Add("@Birim", request.invoiceItemDtos[i].Unit);
                            parameters.Add("@TemelMiktar", request.invoiceItemDtos[i].BaseQuantity);
                            parameters.Add("@TemelBirim", request.invoiceItemDtos[i].BaseUnit);
                            parameters.Add("@Fiyat", txtFyt);
                            parameters.Add("@Tutar", txtTtr);
                            // Currency price, currency amount and exchange rate are sent as 0 when
                            // their text form is empty. Convert.ToString of a null gives empty
                            // text, so a null value is stored as 0 rather than null.
                            if (Convert.ToString(request.invoiceItemDtos[i].CurrencyPrice).Length == 0)
                            {
                                parameters.Add("@DovizFiyat", 0);
                            }
                            else
                            {
                                parameters.Add("@DovizFiyat", request.invoiceItemDtos[i].CurrencyPrice);
                            }
                            parameters.Add("@DovizID", Convert.ToString(request.invoiceItemDtos[i].CurrencyId));
                            if (Convert.ToString(request.invoiceItemDtos[i].CurrencyAmount).Trim().Length == 0)
                            {
                                parameters.Add("@DovizTutar", 0);
                            }
                            else
                            {
                                parameters.Add("@DovizTutar", request.invoiceItemDtos[i].CurrencyAmount);
                            }
                            // The line's @Aciklama is the customer name, while the line's own
                            // descriptions go to @Aciklama1 to @Aciklama6.
                            parameters.Add("@Aciklama", request.CustomerName);
                            parameters.Add("@KayitYapanKullanici", _UserName);
                            if (Convert.ToString(request.invoiceItemDtos[i].ExchangeRate).Trim().Length == 0)
                            {
                                parameters.Add("@Kur", 0);
                            }
                            else
                            {
                                parameters.Add("@Kur", request.invoiceItemDtos[i].ExchangeRate);
                            }
                            parameters.Add("@Kdv", request.invoiceItemDtos[i].Vat);
                            parameters.Add("@KdvDahil", request.invoiceItemDtos[i].VatIncluded);
                            parameters.Add("@Iskonto1", request.invoiceItemDtos[i].Discount1);
                            parameters.Add("@Iskonto2", request.invoiceItemDtos[i].Discount2);
                            parameters.Add("@Iskonto3", request.invoiceItemDtos[i].Discount3);
                            parameters.Add("@Iskonto4", request.invoiceItemDtos[i].Discount4);
                            parameters.Add("@Iskonto5", request.invoiceItemDtos[i].Discount5);
                            parameters.Add("@Iskonto6", request.invoiceItemDtos[i].Discount6);
                            // A maturity whose text form is empty, as a null has, is stored as 0.
                            // Withholding share and denominator are converted to int, so null
                            // becomes 0.
                            parameters.Add("@Vade", request.invoiceItemDtos[i].Maturity.ToString() == "" ? 0 : Convert.ToInt32(request.invoiceItemDtos[i].Maturity));
                            parameters.Add("@TevkifatPay", Convert.ToInt32(request.invoiceItemDtos[i].WithholdingShare));
                            parameters.Add("@TevkifatPayda", Convert.ToInt32(request.invoiceItemDtos[i].WithholdingDenominator));
                            // On warehouse slips, the line description is joined with the header's
                            // first note by a hyphen. For example, "pallet" and "returned" become
                            // "pallet-returned". Other documents store the line description alone.
                            if (request.fatIslem == InvoiceOperation.AmbarCikis || request.fatIslem == InvoiceOperation.AmbarGiris)
                            {
                                parameters.Add("@Aciklama1", request.invoiceItemDtos[i].Description + "-" + request.Note1);
                            }
                            else
                            {
                                parameters.Add("@Aciklama1", request.invoiceItemDtos[i].Description);
                            }

                            parameters.Add("@Aciklama2", request.invoiceItemDtos[i].Description2);
                            parameters.Add("@Aciklama3", request.invoiceItemDtos[i].Description3);
                            parameters.Add("@Aciklama4", request.invoiceItemDtos[i].Description4);
                            parameters.Add("@Aciklama5", request.invoiceItemDtos[i].Description5);
                            parameters.Add("@Aciklama6", request.invoiceItemDtos[i].Description6);
                            // The derived VAT-inclusive prices, the discount amount and the VAT
                            // amount worked out above are stored here. The discounted amounts
                            // themselves go as sent.
                            parameters.Add("@KdvliBirimFiyat", txtKdvliBF);
                            parameters.Add("@KdvliTutar", txtKdvliTtr);
                            parameters.Add("@IndirimliTutar", request.invoiceItemDtos[i].DiscountedAmount);
                            parameters.Add("@IndirimTutari", txtISntTtr);
                            parameters.Add("@KdvTutari", txtIsktKdvli);
                            // @Islenmis is always 1 for lines written here. @Sira is the line's
                            // MyOrder converted to int, so the stored order follows the client's
                            // numbering rather than the loop position.
                            parameters.Add("@Islenmis", 1);
                            parameters.Add("@Sira", Convert.ToInt32(request.invoiceItemDtos[i].MyOrder));
                            parameters.Add("@Seri", Convert.ToChar(request.invoiceItemDtos[i].Serial));
                            // The line @Tip uses the same two-letter codes as the header. The
                            // default label sits before the Masraf case, but C# matches case
                            // labels regardless of order, so Masraf still gets its own code and
                            // only unlisted operations get the default.
                            switch (request.fatIslem)
                            {
                                case InvoiceOperation.SatisFaturasi:
                                    parameters.Add("@Tip", "SF");
                                    break;
                                case InvoiceOperation.AlisFaturasi:
                                    parameters.Add("@Tip", "AF");
                                    break;
                                case InvoiceOperation.SatisIrsaliyesi:
                                    parameters.Add("@Tip", "SI");
                                    break;
                                case InvoiceOperation.AlisIrsaliyesi:
                                    parameters.Add("@Tip", "AI");
                                    break;
                                case InvoiceOperation.AlinanSiparis:
                                    parameters.Add("@Tip", "MO");
                                    break;
                                case InvoiceOperation.VerilenSiparis:
                                    parameters.Add("@Tip", "SO");
                                    break;
                                case InvoiceOperation.Talep:
                                    parameters.Add("@Tip", "TL");
                                    break;
                                case InvoiceOperation.Teklif:
                                    parameters.Add("@Tip", "TK");
                                    break;
                                case InvoiceOperation.AmbarCikis:
                                    parameters.Add("@Tip", "AC");
                                    break;
                                case InvoiceOperation.AmbarGiris:
                                    parameters.Add("@Tip", "AG");
                                    break;
                                default:
                                    parameters.Add("@Tip", "SF");
                                    break;
                                case InvoiceOperation.Masraf:
                                    parameters.Add("@Tip", "MF");
                                    break;
                            }
                            parameters.Add("@BaglantiID", Convert.ToString(request.invoiceItemDtos[i].ConnectionId));
                            parameters.Add("@Barkod", Convert.ToString(request.invoiceItemDtos[i].Barcode));
                            parameters.Add("@KdvliIndirimliTutar", request.invoiceItemDtos[i].VatDiscountedAmount);
                            // A missing or zero group code is stored as -1 in @GrupKodu1ID and as
                            // empty text in @FaturaGrupKodu. Any other value is passed through,
                            // and as text for the second parameter.
                            parameters.Add("@GrupKodu1ID", (request.invoiceItemDtos[i].GroupCode1Id == null || request.invoiceItemDtos[i].GroupCode1Id == 0) ? -1 : request.invoiceItemDtos[i].GroupCode1Id);
                            parameters.Add("@KdvsizBirimFiyat", request.invoiceItemDtos[i].NetUnitPrice);
                            parameters.Add("@KdvsizIndirimliBirimFiyat", request.invoiceItemDtos[i].NetDiscountedUnitPrice);
                            parameters.Add("@Otv", request.invoiceItemDtos[i].Otv);
                            parameters.Add("@OtvliBirimFiyat", request.invoiceItemDtos[i].OtvTaxUnitPrice);
                            parameters.Add("@OtvliTutar", request.invoiceItemDtos[i].OtvTaxAmount);
                            parameters.Add("@OtvTutari", request.invoiceItemDtos[i].OtvTaxValue);
                            parameters.Add("@Oiv", request.invoiceItemDtos[i].Oiv);
                            parameters.Add("@OivliBirimFiyat", request.invoiceItemDtos[i].OivTaxUnitPrice);
                            parameters.Add("@OivliTutar", request.invoiceItemDtos[i].OivTaxAmount);
                            parameters.Add("@OivTutari", request.invoiceItemDtos[i].OivTaxValue);
                            parameters.Add("@AltStokHareketi", false);
                            parameters.Add("@FaturaGrupKodu", request.invoiceItemDtos[i].GroupCode1Id == null || request.invoiceItemDtos[i].GroupCode1Id == 0 ? "" : Convert.ToString(request.invoiceItemDtos[i].GroupCode1Id));
                            parameters.Add("@IskontoTutar1", request.invoiceItemDtos[i].DiscountAmount1);
                            parameters.Add("@IskontoTutar2", request.invoiceItemDtos[i].DiscountAmount2);
                            parameters.Add("@IskontoTutar3", request.invoiceItemDtos[i].DiscountAmount3);
                            parameters.Add("@IskontoTutar4", request.invoiceItemDtos[i].DiscountAmount4);
                            parameters.Add("@IskontoTutar5", request.invoiceItemDtos[i].DiscountAmount5);
                            parameters.Add("@IskontoTutar6", request.invoiceItemDtos[i].DiscountAmount6);
                            // @StokSerisi is always an empty byte array. Serial numbers are
                            // written by separate procedure calls after the line is stored.
                            parameters.Add("@StokSerisi", System.Text.Encoding.UTF8.GetBytes(""));
                            parameters.Add("@BaglantiBelgeNo", request.invoiceItemDtos[i].ConnectionDocumentNumber);
                            // Exemption and withholding codes of 0 or null are sent as null.
                            // OtvCode that is null or whitespace becomes null. A non-blank OivCode
                            // is parsed with Convert.ToInt32, so non-numeric text throws a
                            // FormatException and stops the save.
                            parameters.Add("@IstisnaKodu", (request.invoiceItemDtos[i].ExemptionCode == null || request.invoiceItemDtos[i].ExemptionCode == 0) ? null : request.invoiceItemDtos[i].ExemptionCode);
                            parameters.Add("@IstisnaAciklama", request.invoiceItemDtos[i].ExemptionDescription);
                            parameters.Add("@TevkifatKodu", (request.invoiceItemDtos[i].WithholdingCode == null || request.invoiceItemDtos[i].WithholdingCode == 0) ? null : request.invoiceItemDtos[i].WithholdingCode);
                            parameters.Add("@TevkifatAciklama", request.invoiceItemDtos[i].WithholdingDescription);
                            parameters.Add("@OTVKodu", String.IsNullOrWhiteSpace(request.invoiceItemDtos[i].OtvCode) ? null : request.invoiceItemDtos[i].OtvCode);
                            parameters.Add("@OIVKodu", String.IsNullOrWhiteSpace(request.invoiceItemDtos[i].OivCode) ? (int?)null : Convert.ToInt32(request.invoiceItemDtos[i].OivCode));
                            parameters.Add("@OTVAciklama", request.invoiceItemDtos[i].OtvTaxDescription);
                            parameters.Add("@OIVAciklama", request.invoiceItemDtos[i].OivTaxDescription);
                            parameters.Add("@PlasiyerAldigiKomisyon", 0);
                            parameters.Add("@GtipNo", request.invoiceItemDtos[i].GtipNo);
                            parameters.Add("@TeslimAdres", request.invoiceItemDtos[i].DeliveryAddress);
                            parameters.Add("@TeslimUlke", request.invoiceItemDtos[i].DeliveryCountry);
                            parameters.Add("@TeslimIl", request.invoiceItemDtos[i].DeliveryCity);
                            parameters.Add("@TeslimSarti", request.invoiceItemDtos[i].DeliveryCondition);
                            parameters.Add("@TasimaSekli", request.invoiceItemDtos[i].TransportMethod);
                            parameters.Add("@KapCinsi", request.invoiceItemDtos[i].PackageType);
                            // A BoxQuantity whose text form is empty is stored as 0, otherwise it
                            // is converted to int.
                            parameters.Add("@KoliAdeti", Convert.ToString(request.invoiceItemDtos[i].BoxQuantity) == "" ? 0 : Convert.ToInt32(request.invoiceItemDtos[i].BoxQuantity));
                            parameters.Add("@OzgulKutle", request.invoiceItemDtos[i].SpecificGravity.ToString());

                            // A new line (-1) reads the returned id as decimal, and an existing
                            // one as int. Either way a failed call throws GlobalException with the
                            // procedure's message. First() on the result requires at least one
                            // returned value.
                            int result;
                            if (request.invoiceItemDtos[i].StockTransactionId == -1)
                            {
                                var resultTr = await _faturaDal.ExecuteScalarAsync<decimal>("p_fat_StokHareketiKaydet", parameters);

                                if (!resultTr.IsSuccess)
                                    throw new GlobalException($"Fatura kaydı başarısız: {resultTr.ErrorMessage}");
                                result = Convert.ToInt32(resultTr.Data.First());
                            }
                            else
                            {
                                var resultTr = await _faturaDal.ExecuteScalarAsync<int>("p_fat_StokHareketiKaydet", parameters);

                                if (!resultTr.IsSuccess)
                                    throw new GlobalException($"Fatura kaydı başarısız: {resultTr.ErrorMessage}");
                                result = resultTr.Data.First();
                            }

                            // The response entry carries the stored stock transaction id with the
                            // line's stock id, quantity and order. The caller can use it to match
                            // returned ids to its own rows. MyOrder must be set, since .Value is
                            // read here.
                            invoiceRegisterationLine.StockTransactionId = result;
                            invoiceRegisterationLine.StockId = request.invoiceItemDtos[i].StockId.Value;
                            invoiceRegisterationLine.Quantity = request.invoiceItemDtos[i].Quantity.Value;
                            invoiceRegisterationLine.MyOrder = request.invoiceItemDtos[i].MyOrder.Value;
                            invoiceRegisterationList.Add(invoiceRegisterationLine);



                            // Only sales and purchase invoices update the documents they were
                            // built from. Each comma-separated entry of the line's
                            // ConnectionDocumentNumber is stamped with the invoice number. A null
                            // or empty value still yields one empty entry, so one call is made
                            // with empty text. The request's invoiceLinks are then updated with
                            // the same number.
                            if (request.fatIslem == InvoiceOperation.SatisFaturasi || request.fatIslem == InvoiceOperation.AlisFaturasi)
                            {
                                string[] connectDocuments = Convert.ToString(request.invoiceItemDtos[i].ConnectionDocumentNumber).Split(',');
                                for (int y = 0; y < connectDocuments.Length; y++)
                                {
                                    string txtBLNR = connectDocuments[y];
                                    await _invoiceRepository.UpdateTheStockTransactionRecordAfterInvoiceRecord(txtBLNR, request.InvoiceNumber);
                                }
                                if (request.invoiceLinks.Count() > 0)
                                {
                                    for (int y = 0; y < Convert.ToInt32(request.invoiceLinks.Count()); y++)
                                    {
                                        await _invoiceRepository.UpdateTheCoonectionRecordAfterInvoiceRecord(request.invoiceLinks[y].ConnectionKind, request.invoiceLinks[y].ConnectionType, request.invoiceLinks[y].ConnectionNumber, request.InvoiceNumber);
                                    }

                                }

                            }

                            // The line's exchange rate, or 0 when its text is empty, weights the
                            // rate used for the customer posting.
                            decimal stockTransactionAmount = 0;

                            if (Convert.ToString(request.invoiceItemDtos[i].ExchangeRate).Trim().Length == 0)
                            {
                                stockTransactionAmount = 0;
                            }
                            else
                            {
                                stockTransactionAmount = Convert.ToDecimal(request.invoiceItemDtos[i].ExchangeRate);
                            }

                            // For example, a line of quantity 2 at rate 30 and a line of quantity
                            // 3 at rate 35 add 60 + 105 = 165 to the currency total and 5 to the
                            // quantity total. The posting then uses 165 / 5 = 33. Lines without a
                            // rate add to the quantity total only, which pulls the average down.
                            dblTotalCurrencyAmount = dblTotalCurrencyAmount + Convert.ToDecimal(Convert.ToDecimal(request.invoiceItemDtos[i].Quantity) * stockTransactionAmount);
                            dblTotalAmount = dblTotalAmount + Convert.ToDecimal(request.invoiceItemDtos[i].Quantity);

                            // Serial tracking is off ("H") for Talep, Teklif and both order kinds,
                            // and on ("E") for everything else. Serials are written only when
                            // tracking is on, the stock parameters enable SeriTakibi, and the
                            // line's Serial is "E".
                            var stok_seri_takibi = "E";

                            if (request.fatIslem == InvoiceOperation.Talep || request.fatIslem == InvoiceOperation.Teklif || request.fatIslem == InvoiceOperation.VerilenSiparis || request.fatIslem == InvoiceOperation.AlinanSiparis)
                            {
                                stok_seri_takibi = "H";
                            }
                            else
                            {
                                stok_seri_takibi = "E";
                            }
                            if (stok_seri_takibi != "H" && stok_seri_takibi != "" && _parametrestok.SeriTakibi && Convert.ToString(request.invoiceItemDtos[i].Serial) == "E")
                            {
                                decimal quantity = 0;
                                // Serial entries with a blank number are ignored. Entries not
                                // marked deleted are saved through p_fat_StokSeriKaydet, with the
                                // line's @GC and a missing GuidID sent as DBNull. Entries marked
                                // deleted are removed through p_StokSeriSil by their ID and the user.
                                foreach (var item in request.invoiceItemDtos[i].StockSeriesList)
                                {
                                    if (string.IsNullOrWhiteSpace(item.SerialNumber))
                                        continue;

                                    if (item.Deleted == false)
                                    {
                                        quantity += item.Quantity!.Value;

                                        var seriStockParameters = new Dictionary<string, object>
                                        {
                                            { "@ID", item.ID },{ "@StokID", item.StockCode },{ "@HareketID",newInvoiceId },{ "@UstID", newInvoiceId },{ "@SeriNo", item.SerialNumber },{ "@Tarih", item.RecordDate },{ "@GC", parameters["@GC"] },{ "@Miktar", item.Quantity },{ "@Birim", item.Unit },{ "@Aciklama1", item.Description1 },{ "@Aciklama2", item.Description2 },{ "@Aciklama3", item.Description3 },{ "@Aciklama4", item.Description4 },{ "@KayitYapanKullanici", _UserName },{ "@DepoID", item.WarehouseCode },
                                            { "@GuidID",(object?)item.GuidID ?? System.DBNull.Value }
                                        };
                                        var seriKaydetResult = await _faturaDal.ExecuteNonQueryAsync("p_fat_StokSeriKaydet", seriStockParameters);
                                        if (!seriKaydetResult.IsSuccess)
                                            throw new GlobalException($"Fatura kaydı başarısız: {seriKaydetResult.ErrorMessage}");
                                    }
                                    else
                                    {
                                        var parameterStokSeri = new Dictionary<string, object>{
                                            { "ID", item.ID },
                                           { "User",this._UserName }
                                          };
                                        var seriSilResult = await _faturaDal.ExecuteNonQueryAsync("p_StokSeriSil", parameterStokSeri);
                                        if (!seriSilResult.IsSuccess)
                                            throw new GlobalException($"Fatura kaydı başarısız: {seriSilResult.ErrorMessage}");
                                    }

                                }

                            }
                        }
                    }

                    // Additional deductions are replaced as a whole: the existing rows for the id
                    // are deleted, then the request's list is inserted, so an edit that drops a
                    // deduction removes it.
                    await _invoiceRepository.DeleteInvoiceAdditionalDeductions(request.InvoiceId.Value);
                    await _invoiceRepository.InsertInvoiceAdditionalDeductions(request.InvoiceAdditionalDeductions);
                    // Each instalment register saves a header first. Its lines are then saved with
                    // the header id in @Taksit_Id and the type "FaturaTaksit". int_Taksit_ID keeps
                    // the id from the last header call that succeeded, and a failed line call stops
                    // the save.
                    if (request.customerInstallmentRegister.Count > 0)
                    {
                        int int_Taksit_ID = 0;
                        for (int i = 0; i < request.customerInstallmentRegister.Count; i++)
                        {
                            var taksitParams = new Dictionary<string, object>{
                                { "@FaturaID",request.InvoiceId},
                                { "@CariID",request.customerInstallmentRegister[i].CustomerID},
                                { "@BelgeNo",request.customerInstallmentRegister[i].DocumentNumber},
                                { "@TaksitBaslamaTarihi", request.customerInstallmentRegister[i].InstallmentStartDate},
                                { "@KayitYapanKullanici",_UserName},
                                { "@Tip","Fatura"},
                                { "@KefilID",request.customerInstallmentRegister[i].GuarantorCustomerID}
                            };
                            var taksitResult = await _faturaDal.ExecuteQueryAsync<int>(Enums.StoreProcedures.p_CariTaksitKaydet, taksitParams);
                            if (taksitResult.IsSuccess)
                            {
                                int_Taksit_ID = taksitResult.Data.FirstOrDefault();
                            }

                            for (int j = 0; j < request.customerInstallmentRegister[i].customerInstallmentLines.Count; j++)
                            {
                                var taksitKalemParams = new Dictionary<string, object>{
                                    {"@Tarih",request.customerInstallmentRegister[i].customerInstallmentLines[j].Date},
                                    {"@Tutar",request.customerInstallmentRegister[i].customerInstallmentLines[j].Amount},
                                    {"@Aciklama",request.customerInstallmentRegister[i].customerInstallmentLines[j].Description},
                                    {"@KayitYapanKullanici",this._UserName},
                                    {"@Taksit_Id",int_Taksit_ID},
                                    { "@SonOdemeTarihi",request.customerInstallmentRegister[i].customerInstallmentLines[j].DueDate},
                                    { "@TaksitTipi","FaturaTaksit"}
                                };
                                var taksitKalemResult = await _faturaDal.ExecuteQueryAsync<int>(Enums.StoreProcedures.p_CariTaksitKalemKaydet, taksitKalemParams);
                                if (!taksitKalemResult.IsSuccess)
                                    throw new GlobalException($"Fatura kaydı başarısız: {taksitKalemResult.ErrorMessage}");

                            }

                        }

                        // A down payment is recorded only when at least one instalment header was
                        // saved and DownPayment is above zero. It is written as a customer
                        // transaction tied to the instalment id, then as a cash transaction tied
                        // to that customer transaction. Both records share one RefNo.
                        if (int_Taksit_ID > 0 && request.DownPayment > 0)
                        {
                            var txtGuidID = System.Guid.NewGuid();
                            var txtRefNoCariHareket = "CariHareket" + Convert.ToString(System.Guid.NewGuid());
                            var carihareketparameters = new Dictionary<string, object>();
                            carihareketparameters.Add("@CariHareketleriID", -1);
                            carihareketparameters.Add("@SubeID", _branchId);
                            carihareketparameters.Add("@CariID", request.CustomerId);
                            carihareketparameters.Add("@Tarih", request.InstalmentStartDate);
                            carihareketparameters.Add("@VadeTarihi", request.InstalmentStartDate);
                            carihareketparameters.Add("@FisNo", request.InstalmentContractNo);
                            carihareketparameters.Add("@HareketTipi", "Taksit");
                            carihareketparameters.Add("@BA", "A");
                            carihareketparameters.Add("@Borc", 0);
                            carihareketparameters.Add("@Alacak", request.DownPayment);
                            carihareketparameters.Add("@DovizBorc", 0);
                            carihareketparameters.Add("@DovizAlacak", 0);
                            carihareketparameters.Add("@Kur", 0);
                            carihareketparameters.Add("@Aciklama", "Peşinat");
                            carihareketparameters.Add("@DovizID", "");
                            carihareketparameters.Add("@PlasiyerID", null);
                            carihareketparameters.Add("@KayitYapanKullanici", _UserName);
                            carihareketparameters.Add("@UstID", int_Taksit_ID);
                            carihareketparameters.Add("@GuidID", txtGuidID);
                            carihareketparameters.Add("@Baglanti", "TaksitliSatis");
                            carihareketparameters.Add("@RefNo", txtRefNoCariHareket);
                            carihareketparameters.Add("@Tip", "TH");
                            carihareketparameters.Add("@GrupKodu1ID", null);
                            int int_CariHareket_ID;
                            var result = await _faturaDal.ExecuteQueryAsync<int>(Enums.StoreProcedures.p_CariHareketiKaydet, carihareketparameters);
                            if (!result.IsSuccess)
                                throw new GlobalException($"Fatura kaydı başarısız: {result.ErrorMessage}");
                            int_CariHareket_ID = result.Data.FirstOrDefault();
                            var kasaparameters = new Dictionary<string, object>();
                            kasaparameters.Add("@KasaHareketleriID", -1);
                            kasaparameters.Add("@KasaID", 1);
                            kasaparameters.Add("@SubeID", _branchId);
                            // The cash record's date is the current date and time, not the invoice
                            // date. It is built by joining today's date text with the current
                            // time-of-day text and parsing the result.
                            kasaparameters.Add("@IslemTarihi", Convert.ToDateTime(Convert.ToDateTime(System.DateTime.Now).ToString("yyyy-MM-dd") + " " + System.DateTime.Now.TimeOfDay.ToString()));
                            kasaparameters.Add("@Aciklama", "Taksit Peşinatı");
                            kasaparameters.Add("@BelgeNo", request.InstalmentContractNo);
                            kasaparameters.Add("@KayitYapanKullanici", _UserName);
                            kasaparameters.Add("@RaporKodu", null);
                            kasaparameters.Add("@Tutar", request.DownPayment);
                            kasaparameters.Add("@Dovizli", false);
                            kasaparameters.Add("@DovizTutar", 0);
                            kasaparameters.Add("@DovizKod", System.DBNull.Value);
                            kasaparameters.Add("@Kur", 0);
                            kasaparameters.Add("@HareketTipi", "A");
                            kasaparameters.Add("@Plasiyer", System.DBNull.Value);
                            kasaparameters.Add("@IslemTipi", "Kasa");
                            kasaparameters.Add("@UstID", int_CariHareket_ID);
                            kasaparameters.Add("@GuidID", null);
                            kasaparameters.Add("@Tip", "CH");
                            kasaparameters.Add("@RefNo", txtRefNoCariHareket);
                            var kasaResult = await _faturaDal.ExecuteQueryAsync<int>(Enums.StoreProcedures.p_KasaHareketiKaydet_Cari, kasaparameters);
                            if (!kasaResult.IsSuccess)
                                throw new GlobalException($"Fatura kaydı başarısız: {kasaResult.ErrorMessage}");

                        }

                    }

                    // With ProcessToCustomerTransaction set, the document is posted to the
                    // customer's account. Warehouse slips, Talep and Teklif are excluded. When the
                    // flag is off, any existing customer transaction for this id is deleted
                    // instead, so turning the flag off on an edit removes the earlier posting.
                    if (request.ProcessToCustomerTransaction)
                    {
                        if (request.fatIslem != InvoiceOperation.AmbarCikis && request.fatIslem != InvoiceOperation.AmbarGiris && request.fatIslem != InvoiceOperation.Talep && request.fatIslem != InvoiceOperation.Teklif)
                        {
                            // The currency wallet id is -1 unless the document is in foreign
                            // currency and is also posted to the customer's currency account. Then
                            // it is the request's CurrenyId, or -1 when that is null.
                            int intCariWalletID = -1;
                            if (request.ForeignCurrency == true && request.ProcessToCustomerCurrencyTransaction == true)
                            {
                                intCariWalletID = request.CurrenyId.HasValue ? request.CurrenyId.Value : -1;
                            }
                            int intCustomerId = request.CustomerId.Value;

                            var carihareketparameters = new Dictionary<string, object>();
                            carihareketparameters.Add("@FaturaID", request.InvoiceId);
                            carihareketparameters.Add("@SubeID", _branchId);
                            carihareketparameters.Add("@CariID", intCustomerId);
                            // The posting date combines the date part with the time normalised
                            // through Convert.ToDateTime(...).TimeOfDay, falling back to the
                            // current time when Time is empty. The maturity date is cut to
                            // midnight, as on the header.
                            carihareketparameters.Add("@Tarih", Convert.ToDateTime(Convert.ToDateTime(request.Date).ToString("yyyy-MM-dd") + " " + Convert.ToDateTime(!string.IsNullOrEmpty(request.Time)
                                ? request.Time
                                : DateTime.Now.TimeOfDay.ToString()).TimeOfDay.ToString()));
                            carihareketparameters.Add("@VadeTarihi", Convert.ToDateTime(Convert.ToDateTime(request.MaturityDate).ToString("yyyy-MM-dd")));
                            carihareketparameters.Add("@FisNo", request.InvoiceNumber);
                            carihareketparameters.Add("@HareketTipi", request.InvoiceType.ToString());
                            // The posting description joins every non-blank header note, trimmed
                            // and followed by a space. For example, notes "a " and "b" with the
                            // others empty give "a b ".
                            string txtnotlar = "";
                            if (String.IsNullOrWhiteSpace(request.Note1) == false)
                            {
                                txtnotlar = txtnotlar + request.Note1.Trim() + " ";
                            }
                            if (String.IsNullOrWhiteSpace(request.Note2) == false)
                            {
                                txtnotlar = txtnotlar + request.Note2.Trim() + " ";
                            }
                            if (String.IsNullOrWhiteSpace(request.Note3) == false)
                            {
                                txtnotlar = txtnotlar + request.Note3.Trim() + " ";
                            }
                            if (String.IsNullOrWhiteSpace(request.Note4) == false)
                            {
                                txtnotlar = txtnotlar + request.Note4.Trim() + " ";
                            }
                            if (String.IsNullOrWhiteSpace(request.Note5) == false)
                            {
                                txtnotlar = txtnotlar + request.Note5.Trim() + " ";
                            }
                            if (String.IsNullOrWhiteSpace(request.Note6) == false)
                            {
                                txtnotlar = txtnotlar + request.Note6.Trim() + " ";
                            }
                            // With no notes at all, the description falls back to the operation's
                            // enum name plus a fixed label. For example, SatisFaturasi gives
                            // "SatisFaturasi | FATURAMIZ".
                            if (txtnotlar.Trim().Length == 0)
                            {
                                switch (request.fatIslem)
                                {
                                    case InvoiceOperation.SatisFaturasi:
                                        txtnotlar = txtnotlar + request.fatIslem.ToString() + " | FATURAMIZ";
                                        break;
                                    case InvoiceOperation.AlisFaturasi:
                                        txtnotlar = txtnotlar + request.fatIslem.ToString() + " | FATURANIZ";
                                        break;
                                    case InvoiceOperation.SatisIrsaliyesi:
                                        txtnotlar = txtnotlar + request.fatIslem.ToString() + " | İRSALİYEMİZ";
                                        break;
                                    case InvoiceOperation.AlisIrsaliyesi:
                                        txtnotlar = txtnotlar + request.fatIslem.ToString() + " | İRSALİYENİZ";
                                        break;
                                    case InvoiceOperation.AlinanSiparis:
                                        txtnotlar = txtnotlar + request.fatIslem.ToString() + " | SİPARİŞİMİZ";
                                        break;
                                    case InvoiceOperation.VerilenSiparis:
                                        txtnotlar = txtnotlar + request.fatIslem.ToString() + " | SİPARİŞİNİZ";
                                        break;
                                    case InvoiceOperation.Talep:
                                        txtnotlar = txtnotlar + request.fatIslem.ToString() + " | TALEP";
                                        break;
                                    case InvoiceOperation.Teklif:
                                        txtnotlar = txtnotlar + request.fatIslem.ToString() + " | TEKLİF";
                                        break;
                                    case InvoiceOperation.AmbarGiris:
                                        txtnotlar = txtnotlar + request.fatIslem.ToString() + " | AMBAR GİRİŞ";
                                        break;
                                    case InvoiceOperation.AmbarCikis:
                                        txtnotlar = txtnotlar + request.fatIslem.ToString() + " | AMBAR ÇIKIŞ";
                                        break;
                                    case InvoiceOperation.Masraf:
                                        txtnotlar = txtnotlar + request.fatIslem.ToString() + " | MASRAFIMIZ";
                                        break;
                                }
                            }
                            // The operation decides which side carries the amounts. For
                            // SatisFaturasi, SatisIrsaliyesi, AlinanSiparis and Masraf,
                            // GeneralTotal and ExchangeRateTotal go to @Borc and @DovizBorc with
                            // @BA "B". AlisFaturasi, AlisIrsaliyesi and VerilenSiparis put them in
                            // @Alacak and @DovizAlacak with @BA "A". The opposite fields get 0.
                            switch (request.fatIslem)
                            {
                                case InvoiceOperation.SatisFaturasi:
                                    carihareketparameters.Add("@BA", "B");
                                    carihareketparameters.Add("@Borc", Convert.ToDecimal(request.GeneralTotal));
                                    carihareketparameters.Add("@Alacak", 0);
                                    carihareketparameters.Add("@DovizBorc", Convert.ToDecimal(request.ExchangeRateTotal));
                                    carihareketparameters.Add("@DovizAlacak", 0);
                                    carihareketparameters.Add("@Aciklama", txtnotlar);
                                    // @Kur is the quantity-weighted average rate from the line
                                    // loop, and 0 when no stored line had a rate. Quantities were
                                    // required to be above zero, so the divisor is positive
                                    // whenever this branch is taken.
                                    if (dblTotalCurrencyAmount > 0)
                                    {
                                        carihareketparameters.Add("@Kur", dblTotalCurrencyAmount / dblTotalAmount);
                                    }
                                    else
                                    {
                                        carihareketparameters.Add("@Kur", 0);
                                    }
                                    carihareketparameters.Add("@DovizID", intCariWalletID);
                                    break;
                                case InvoiceOperation.AlisFaturasi:
                                    carihareketparameters.Add("@BA", "A");
                                    carihareketparameters.Add("@Borc", 0);
                                    carihareketparameters.Add("@Alacak", Convert.ToDecimal(request.GeneralTotal));
                                    carihareketparameters.Add("@DovizBorc", 0);
                                    carihareketparameters.Add("@DovizAlacak", Convert.ToDecimal(request.ExchangeRateTotal));
                                    carihareketparameters.Add("@Aciklama", txtnotlar);
                                    if (dblTotalCurrencyAmount > 0)
                                    {
                                        carihareketparameters.Add("@Kur", dblTotalCurrencyAmount / dblTotalAmount);
                                    }
                                    else
                                    {
                                        carihareketparameters.Add("@Kur", 0);
                                    }
                                    carihareketparameters.Add("@DovizID", intCariWalletID);
                                    break;
                                case InvoiceOperation.SatisIrsaliyesi:
                                    carihareketparameters.Add("@BA", "B");
                                    carihareketparameters.Add("@Borc", Convert.ToDecimal(request.GeneralTotal));
                                    carihareketparameters.Add("@Alacak", 0);
                                    carihareketparameters.Add("@DovizBorc", Convert.ToDecimal(request.ExchangeRateTotal));
                                    carihareketparameters.Add("@DovizAlacak", 0);
                                    carihareketparameters.Add("@Aciklama", txtnotlar);
                                    if (dblTotalCurrencyAmount > 0)
                                    {
                                        carihareketparameters.Add("@Kur", dblTotalCurrencyAmount / dblTotalAmount);
                                    }
                                    else
                                    {
                                        carihareketparameters.Add("@Kur", 0);
                                    }
                                    carihareketparameters.Add("@DovizID", intCariWalletID);
                                    break;
                                case InvoiceOperation.AlisIrsaliyesi:
                                    carihareketparameters.Add("@BA", "A");
                                    carihareketparameters.Add("@Borc", 0);
                                    carihareketparameters.Add("@Alacak", Convert.ToDecimal(request.GeneralTotal));
                                    carihareketparameters.Add("@DovizBorc", 0);
                                    carihareketparameters.Add("@DovizAlacak", Convert.ToDecimal(request.ExchangeRateTotal));
                                    carihareketparameters.Add("@Aciklama", txtnotlar);
                                    if (dblTotalCurrencyAmount > 0)
                                    {
                                        carihareketparameters.Add("@Kur", dblTotalCurrencyAmount / dblTotalAmount);
                                    }
                                    else
                                    {
                                        carihareketparameters.Add("@Kur", 0);
                                    }
                                    carihareketparameters.Add("@DovizID", intCariWalletID);
                                    break;
                                case InvoiceOperation.AlinanSiparis:
                                    carihareketparameters.Add("@BA", "B");
                                    carihareketparameters.Add("@Borc", Convert.ToDecimal(request.GeneralTotal));
                                    carihareketparameters.Add("@Alacak", 0);
                                    carihareketparameters.Add("@DovizBorc", Convert.ToDecimal(request.ExchangeRateTotal));
                                    carihareketparameters.Add("@DovizAlacak", 0);
                                    carihareketparameters.Add("@Aciklama", txtnotlar);
                                    if (dblTotalCurrencyAmount > 0)
                                    {
                                        carihareketparameters.Add("@Kur", dblTotalCurrencyAmount / dblTotalAmount);
                                    }
                                    else
                                    {
                                        carihareketparameters.Add("@Kur", 0);
                                    }
                                    carihareketparameters.Add("@DovizID", intCariWalletID);
                                    break;
                                case InvoiceOperation.VerilenSiparis:
                                    carihareketparameters.Add("@BA", "A");
                                    carihareketparameters.Add("@Borc", 0);
                                    carihareketparameters.Add("@Alacak", Convert.ToDecimal(request.GeneralTotal));
                                    carihareketparameters.Add("@DovizBorc", 0);
                                    carihareketparameters.Add("@DovizAlacak", Convert.ToDecimal(request.ExchangeRateTotal));
                                    carihareketparameters.Add("@Aciklama", txtnotlar);
                                    if (dblTotalCurrencyAmount > 0)
                                    {
                                        carihareketparameters.Add("@Kur", dblTotalCurrencyAmount / dblTotalAmount);
                                    }
                                    else
                                    {
                                        carihareketparameters.Add("@Kur", 0);
                                    }
                                    carihareketparameters.Add("@DovizID", intCariWalletID);
                                    break;
                                case InvoiceOperation.Talep:
                                    carihareketparameters.Add("@BA", "B");
                                    carihareketparameters.Add("@Borc", Convert.ToDecimal(request.GeneralTotal));
                                    carihareketparameters.Add("@Alacak", 0);
                                    carihareketparameters.Add("@DovizBorc", Convert.ToDecimal(request.ExchangeRateTotal));
                                    carihareketparameters.Add("@DovizAlacak", 0);
                                    carihareketparameters.Add("@Aciklama", txtnotlar);
                                    if (dblTotalCurrencyAmount > 0)
                                    {
                                        carihareketparameters.Add("@Kur", dblTotalCurrencyAmount / dblTotalAmount);
                                    }
                                    else
                                    {
                                        carihareketparameters.Add("@Kur", 0);
                                    }
                                    carihareketparameters.Add("@DovizID", intCariWalletID);
                                    break;
                                case InvoiceOperation.Teklif:
                                    carihareketparameters.Add("@BA", "A");
                                    carihareketparameters.Add("@Borc", 0);
                                    carihareketparameters.Add("@Alacak", Convert.ToDecimal(request.GeneralTotal));
                                    carihareketparameters.Add("@DovizBorc", 0);
                                    carihareketparameters.Add("@DovizAlacak", Convert.ToDecimal(request.ExchangeRateTotal));
                                    carihareketparameters.Add("@Aciklama", txtnotlar);
                                    if (dblTotalCurrencyAmount > 0)
                                    {
                                        carihareketparameters.Add("@Kur", dblTotalCurrencyAmount / dblTotalAmount);
                                    }
                                    else
                                    {
                                        carihareketparameters.Add("@Kur", 0);
                                    }
                                    carihareketparameters.Add("@DovizID", intCariWalletID);
                                    break;
                                case InvoiceOperation.AmbarCikis:
                                    carihareketparameters.Add("@BA", "B");
                                    carihareketparameters.Add("@Borc", Convert.ToDecimal(request.GeneralTotal));
                                    carihareketparameters.Add("@Alacak", 0);
                                    carihareketparameters.Add("@DovizBorc", Convert.ToDecimal(request.ExchangeRateTotal));
                                    carihareketparameters.Add("@DovizAlacak", 0);
                                    carihareketparameters.Add("@Aciklama", txtnotlar);
                                    if (dblTotalCurrencyAmount > 0)
                                    {
                                        carihareketparameters.Add("@Kur", dblTotalCurrencyAmount / dblTotalAmount);
                                    }
                                    else
                                    {
                                        carihareketparameters.Add("@Kur", 0);
                                    }
                                    carihareketparameters.Add("@DovizID", intCariWalletID);
                                    break;
                                case InvoiceOperation.AmbarGiris:
                                    carihareketparameters.Add("@BA", "A");
                                    carihareketparameters.Add("@Borc", 0);
                                    carihareketparameters.Add("@Alacak", Convert.ToDecimal(request.GeneralTotal));
                                    carihareketparameters.Add("@DovizBorc", 0);
                                    carihareketparameters.Add("@DovizAlacak", Convert.ToDecimal(request.ExchangeRateTotal));
                                    carihareketparameters.Add("@Aciklama", txtnotlar);
                                    if (dblTotalCurrencyAmount > 0)
                                    {
                                        carihareketparameters.Add("@Kur", dblTotalCurrencyAmount / dblTotalAmount);
                                    }
                                    else
                                    {
                                        carihareketparameters.Add("@Kur", 0);
                                    }
                                    carihareketparameters.Add("@DovizID", intCariWalletID);
                                    break;
                                case InvoiceOperation.Masraf:
                                    carihareketparameters.Add("@BA", "B");
                                    carihareketparameters.Add("@Borc", Convert.ToDecimal(request.GeneralTotal));
                                    carihareketparameters.Add("@Alacak", 0);
                                    carihareketparameters.Add("@DovizBorc", Convert.ToDecimal(request.ExchangeRateTotal));
                                    carihareketparameters.Add("@DovizAlacak", 0);
                                    carihareketparameters.Add("@Aciklama", txtnotlar);
                                    if (dblTotalCurrencyAmount > 0)
                                    {
                                        carihareketparameters.Add("@Kur", dblTotalCurrencyAmount / dblTotalAmount);
                                    }
                                    else
                                    {
                                        carihareketparameters.Add("@Kur", 0);
                                    }
                                    carihareketparameters.Add("@DovizID", intCariWalletID);
                                    break;
                            }
                            carihareketparameters.Add("@PlasiyerID", request.SalesmanId);
                            carihareketparameters.Add("@KayitYapanKullanici", _UserName);
                            switch (request.fatIslem)
                            {
                                case InvoiceOperation.SatisFaturasi:
                                    carihareketparameters.Add("@Tip", "SF");
                                    break;
                                case InvoiceOperation.AlisFaturasi:
                                    carihareketparameters.Add("@Tip", "AF");
                                    break;
                                case InvoiceOperation.SatisIrsaliyesi:
                                    carihareketparameters.Add("@Tip", "SI");
                                    break;
                                case InvoiceOperation.AlisIrsaliyesi:
                                    carihareketparameters.Add("@Tip", "AI");
                                    break;
                                case InvoiceOperation.AlinanSiparis:
                                    carihareketparameters.Add("@Tip", "MO");
                                    break;
                                case InvoiceOperation.VerilenSiparis:
                                    carihareketparameters.Add("@Tip", "SO");
                                    break;
                                case InvoiceOperation.Talep:
                                    carihareketparameters.Add("@Tip", "TL");
                                    break;
                                case InvoiceOperation.Teklif:
                                    carihareketparameters.Add("@Tip", "TK");
                                    break;
                                case InvoiceOperation.AmbarCikis:
                                    carihareketparameters.Add("@Tip", "AC");
                                    break;
                                case InvoiceOperation.AmbarGiris:
                                    carihareketparameters.Add("@Tip", "AG");
                                    break;
                                case InvoiceOperation.Masraf:
                                    carihareketparameters.Add("@Tip", "MF");
                                    break;
                            }
                            carihareketparameters.Add("@Islem", "Fatura");
                            carihareketparameters.Add("@GrupKodu1ID", request.GroupCode1ID);
                            // @DovizHareketineIsle is added only when the company uses currencies.
                            // It is true only when the document is in foreign currency and is also
                            // posted to the customer's currency account. Otherwise it is false,
                            // and without the currency parameter it is not sent at all.
                            if (_parametre.DovizKullan)
                            {
                                if (request.ForeignCurrency)
                                {
                                    if (request.ProcessToCustomerCurrencyTransaction)
                                    {
                                        carihareketparameters.Add("@DovizHareketineIsle", request.ProcessToCustomerCurrencyTransaction);
                                    }
                                    else
                                    {
                                        carihareketparameters.Add("@DovizHareketineIsle", false);
                                    }

                                }
                                else
                                {
                                    carihareketparameters.Add("@DovizHareketineIsle", false);
                                }
                            }
                            // The group code is sent as its text, or as empty text when missing or
                            // zero, matching how the lines store it.
                            carihareketparameters.Add("@FaturaGrupKodu", request.GroupCode1ID == null || request.GroupCode1ID == 0 ? "" : Convert.ToString(request.GroupCode1ID));
                            carihareketparameters.Add("@RestaurantAciklama", null);
                            carihareketparameters.Add("@FaturaGrupKod", null);
                            // The customer transaction is written with the saved invoice id. A failure
                            // here stops the save.
                            var cariHareketResult = await _faturaDal.ExecuteQueryAsync<decimal>(Enums.StoreProcedures.p_fat_CariHareketiKaydet, carihareketparameters);
                            if (!cariHareketResult.IsSuccess)
                                throw new GlobalException($"Fatura kaydı başarısız: {cariHareketResult.ErrorMessage}");

                        }
                    }
                    else
                    {
                        await _customerRepository.DeleteCustomerTransactionWithInvoiceID(request.InvoiceId.Value, _UserName, request.InvoiceType.ToString());
                    }

                    // The tax breakdown is replaced as a whole. The existing rows for the id are
                    // deleted, and each VAT entry is written with its rate, base, VAT amount,
                    // withholding amount and accrued VAT. @TevkifatOrani is always empty text.
                    await _invoiceRepository.DeleteVatDetail(request.InvoiceId.Value);
                    foreach (var vat in request.vatDetails)
                    {
                        var InvoiceMasterParameters = new Dictionary<string, object>();
                        InvoiceMasterParameters.Add("@ID", vat.ID);
                        InvoiceMasterParameters.Add("@UstID", request.InvoiceId);
                        InvoiceMasterParameters.Add("@Kdv", vat.VatRate);
                        InvoiceMasterParameters.Add("@Matrah", vat.BaseAmount);
                        InvoiceMasterParameters.Add("@KdvTutari", vat.VatAmount);
                        InvoiceMasterParameters.Add("@TevkifatOrani", "");
                        InvoiceMasterParameters.Add("@TevkifatTutari", vat.WithholdingAmount);
                        InvoiceMasterParameters.Add("@TahakkukEdenKdv", vat.AccruedVat);


                        var kdvResult = await _faturaDal.ExecuteQueryAsync<FaturaKdv>(Enums.StoreProcedures.p_fat_KdvKaydet, InvoiceMasterParameters);
                        if (!kdvResult.IsSuccess)
                            throw new GlobalException($"Fatura kaydı başarısız: {kdvResult.ErrorMessage}");

                    }


                    // Earlier payment-split records of this id are deleted first. The closed parts
                    // and the remainder written below are then the only payment records for the
                    // document.
                    await _invoiceRepository.DeleteFastSaleCash(request.InvoiceId.Value);

                    // txtToplamNakit sums the amounts of all closed parts. What remains of
                    // GeneralTotal after the loop is recorded as one more payment row.
                    decimal txtToplamNakit = 0;

                    // Each closed part is written twice: once through p_fat_KapaliFaturaKismi,
                    // whose failure stops the save, and once as a payment row through
                    // p_HizliSatisKasaKaydet. An operation with no case in the @HareketTipi or
                    // @Tip switches, such as Masraf, is sent without that parameter.
                    foreach (var line in request.closedInvoiceInfos)
                    {
                        var parameters = new Dictionary<string, object>();
                        parameters.Add("@SubeID", _branchId);
                        switch (request.fatIslem)
                        {
                            case InvoiceOperation.SatisFaturasi:
                                parameters.Add("@HareketTipi", "G");

                                break;
                            case InvoiceOperation.AlisFaturasi:
                                parameters.Add("@HareketTipi", "C");

                                break;
                            case InvoiceOperation.SatisIrsaliyesi:
                                parameters.Add("@HareketTipi", "G");

                                break;
                            case InvoiceOperation.AlisIrsaliyesi:
                                parameters.Add("@HareketTipi", "C");

                                break;
                            case InvoiceOperation.VerilenSiparis:
                                parameters.Add("@HareketTipi", "C");

                                break;
                            case InvoiceOperation.AlinanSiparis:
                                parameters.Add("@HareketTipi", "G");

                                break;
                            case InvoiceOperation.Teklif:
                                parameters.Add("@HareketTipi", "C");

                                break;
                            case InvoiceOperation.Talep:
                                parameters.Add("@HareketTipi", "G");

                                break;
                            case InvoiceOperation.AmbarCikis:
                                parameters.Add("@HareketTipi", "G");

                                break;
                            case InvoiceOperation.AmbarGiris:
                                parameters.Add("@HareketTipi", "C");

                                break;
                        }
                        parameters.Add("@ID", line.ID);
                        parameters.Add("@UstID", request.InvoiceId);
                        parameters.Add("@KodID", line.KodID);
                        parameters.Add("@Kod", line.Kod);
                        parameters.Add("@Isim", line.Isim);
                        parameters.Add("@Tutar", line.Tutar);
                        parameters.Add("@Tur", line.Tur);
                        // The part's date joins the date with Time, or with the current time when
                        // Time is empty, and reformats it to whole seconds, as on the lines.
                        var txtSaat = !string.IsNullOrEmpty(request.Time)
                           ? request.Time
                           : DateTime.Now.TimeOfDay.ToString();
                        parameters.Add("@Tarih", Convert.ToDateTime(Convert.ToDateTime(Convert.ToDateTime(request.Date).ToString("yyyy-MM-dd") + " " + txtSaat).ToString("yyyy-MM-dd HH:mm:ss")));
                        parameters.Add("@Kullanici", _UserName);
                        parameters.Add("@CariID", request.CustomerId);
                        switch (request.fatIslem)
                        {
                            case InvoiceOperation.SatisFaturasi:
                                parameters.Add("@Tip", "SF");

                                break;
                            case InvoiceOperation.AlisFaturasi:
                                parameters.Add("@Tip", "AF");

                                break;
                            case InvoiceOperation.SatisIrsaliyesi:
                                parameters.Add("@Tip", "SI");

                                break;
                            case InvoiceOperation.AlisIrsaliyesi:
                                parameters.Add("@Tip", "AI");

                                break;
                            case InvoiceOperation.VerilenSiparis:
                                parameters.Add("@Tip", "SO");

                                break;
                            case InvoiceOperation.AlinanSiparis:
                                parameters.Add("@Tip", "MO");

                                break;
                            case InvoiceOperation.Talep:
                                parameters.Add("@Tip", "TL");

                                break;
                            case InvoiceOperation.Teklif:
                                parameters.Add("@Tip", "TK");

                                break;
                            case InvoiceOperation.AmbarCikis:
                                parameters.Add("@Tip", "AC");

                                break;
                            case InvoiceOperation.AmbarGiris:
                                parameters.Add("@Tip", "AG");
                                break;
                        }
                        parameters.Add("@GrupKodu1ID", request.GroupCode1ID);
                        parameters.Add("@Aciklama", request.CustomerName);

                        var kapaliFaturaResult = await _faturaDal.ExecuteScalarAsync<int>("p_fat_KapaliFaturaKismi", parameters);
                        if (!kapaliFaturaResult.IsSuccess)
                            throw new GlobalException($"Fatura kaydı başarısız: {kapaliFaturaResult.ErrorMessage}");
                        int result2 = kapaliFaturaResult.Data.First();
                        var parameters1 = new Dictionary<string, object>();
                        parameters1.Add("@UstID", request.InvoiceId);
                        parameters1.Add("@KodID", line.KodID);
                        parameters1.Add("@Kod", line.Kod);
                        parameters1.Add("@Isim", line.Isim);
                        parameters1.Add("@Tutar", line.Tutar);
                        parameters1.Add("@Tur", line.Tur);
                        // This record date uses request.Time as given, with no fallback to the
                        // current time.
                        parameters1.Add("@KayitTarihi", Convert.ToDateTime(Convert.ToDateTime(Convert.ToDateTime(request.Date).ToString("yyyy-MM-dd") + " " + request.Time).ToString("yyyy-MM-dd HH:mm:ss")));
                        parameters1.Add("@KayitYapanKullanici", _UserName);
                        var nakitKasaResult = await _faturaDal.ExecuteScalarAsync<int>(Enums.StoreProcedures.p_HizliSatisKasaKaydet, parameters1);
                        if (!nakitKasaResult.IsSuccess)
                            throw new GlobalException($"Fatura kaydı başarısız: {nakitKasaResult.ErrorMessage}");

                        txtToplamNakit = txtToplamNakit + Convert.ToDecimal(line.Tutar);

                    }






                    // If the closed parts do not cover GeneralTotal exactly, the difference is
                    // saved as a POS row with type Veresiye. For example, a total of 1000 with
                    // parts of 300 and 200 records 500. An empty parts list records the whole
                    // total. Parts adding to more than the total record a negative difference.
                    if ((Convert.ToDecimal(request.GeneralTotal) - txtToplamNakit) != 0)
                    {
                        var parameters2 = new Dictionary<string, object>();

                        decimal txtNakit = Convert.ToDecimal(request.GeneralTotal) - txtToplamNakit;
                        parameters2.Add("@UstID", request.InvoiceId);
                        parameters2.Add("@KodID", "");
                        parameters2.Add("@Kod", "POS");
                        parameters2.Add("@Isim", "POS");
                        parameters2.Add("@Tutar", txtNakit);
                        parameters2.Add("@Tur", "Veresiye");
                        parameters2.Add("@KayitTarihi", Convert.ToDateTime(Convert.ToDateTime(Convert.ToDateTime(request.Date).ToString("yyyy-MM-dd") + " " + request.Time).ToString("yyyy-MM-dd HH:mm:ss")));
                        parameters2.Add("@KayitYapanKullanici", _UserName);
                        var krediKartiKasaResult = await _faturaDal.ExecuteScalarAsync<decimal>(Enums.StoreProcedures.p_HizliSatisKasaKaydet, parameters2);
                        if (!krediKartiKasaResult.IsSuccess)
                            throw new GlobalException($"Fatura kaydı başarısız: {krediKartiKasaResult.ErrorMessage}");
                    }

                    // For e-dispatch notes, carrier, driver, vehicle, delivery address, order and
                    // extra-document details are stored against the saved id. The order date and
                    // extra-document date are cut to midnight, while the shipment date keeps its
                    // time part.
                    if (_parametre.EIrsaliyeKullan && request.fatIslem == InvoiceOperation.SatisIrsaliyesi)
                    {
                        var Parameters = new Dictionary<string, object>();

                        Parameters.Add("@FaturaID", request.InvoiceId);
                        Parameters.Add("@TasiyiciUnvan", request.CarrierTitle);
                        Parameters.Add("@TasiyiciVKNTCKN", request.CarrierTaxOrIdNumber);
                        Parameters.Add("@AracPlakano", request.VehiclePlateNumber);
                        Parameters.Add("@SoforAdi", request.DriverFirstName);
                        Parameters.Add("@SoforSoyadi", request.DriverLastName);
                        Parameters.Add("@SoforTcNo", request.DriverTcNo);
                        Parameters.Add("@DorsePlaka", request.TrailerPlateNumber);
                        Parameters.Add("@ToplamTutar", Convert.ToDecimal(request.GrandTotal));
                        Parameters.Add("@Il", request.DeliveryCity);
                        Parameters.Add("@Ilce", request.DeliveryDistrict);
                        Parameters.Add("@Adres", request.DeliveryAddress);
                        Parameters.Add("@PostaKodu", request.DeliveryPostalCode);
                        Parameters.Add("@SiparisNumarasi", request.OrderNumber);
                        Parameters.Add("@SiparisTarihi", Convert.ToDateTime(Convert.ToDateTime(request.OrderDate).ToString("yyyy-MM-dd")));
                        Parameters.Add("@SevkTarihi", Convert.ToDateTime(request.ShipmentDate));
                        Parameters.Add("@SevkSaati", request.ShipmentTime);
                        Parameters.Add("@EkDokumanID", request.AdditionalDocumentId);
                        Parameters.Add("@EkDokumanTarihi", Convert.ToDateTime(Convert.ToDateTime(request.AdditionalDocumentDate).ToString("yyyy-MM-dd")));
                        var ekBilgilerResult = await _faturaDal.ExecuteQueryAsync<FaturaKdv>(Enums.StoreProcedures.p_EIrsaliyeEkBilgilerKaydet, Parameters);
                        if (!ekBilgilerResult.IsSuccess)
                            throw new GlobalException($"Fatura kaydı başarısız: {ekBilgilerResult.ErrorMessage}");
                    }
                    // The save response returns the header id with the stored line entries. For an
                    // edit this is the id the procedure returned, which the caller should use from
                    // here on.
                    InvoiceRegistrationProcessingResponse invoiceRegisterationResponse = new InvoiceRegistrationProcessingResponse();
                    invoiceRegisterationResponse.InvoiceId = newInvoiceId;
                    invoiceRegisterationResponse.invoiceRegistrationProcessingLines = invoiceRegisterationList;
                    return Response<InvoiceRegistrationProcessingResponse>.SuccessResult(invoiceRegisterationResponse);


            }
        }

    }
}
