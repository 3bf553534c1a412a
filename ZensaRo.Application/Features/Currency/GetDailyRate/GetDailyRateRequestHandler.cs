/*
 * Returns the stored exchange rates for the requested date, first filling them from the central
 * bank's XML rate file when the store has none. The rates are read with p_GunlukKurGetir. On an
 * empty result, the file for that date is downloaded and its first 19 currencies are copied into a
 * DataTable of strings. Each currency is then written with p_KurKaydet, updating the row
 * p_KurGetir finds or sending a new one. The same query runs again and its rows are mapped to
 * DailyRateDto; any exception, a failed download or parse included, becomes a failed Response.
 */
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Currency.DailyRate;
using Entity = ZensaRo.Application.Models.Currency.DailyRate.Entity;
using ZensaRo.Domain.Interfaces;
using MediatR;
using System.Data;
using System.Globalization;

namespace ZensaRo.Application.Features.Currency.GetDailyRate
{
    public class GetDailyRateRequestHandler : IRequestHandler<GetDailyRateRequest, Models.Response<GetDailyRateResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        public GetDailyRateRequestHandler(IStoredProcedureRepository storedProcedureRepository, Services.UserPermissionService permission)
        {
            _storedProcedureRepository = storedProcedureRepository;
        }

        public async Task<Models.Response<GetDailyRateResponse>> Handle(GetDailyRateRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // This one dictionary, holding the full request DateTime with its time part,
                // serves all three p_GunlukKurGetir calls.
                var parameters = new Dictionary<string, object>
                {
                    { "Tarih", request.Tarih  }
                };

                var daily = await _storedProcedureRepository.ExecuteQueryAsync<Entity.GunlukKur>("p_GunlukKurGetir", parameters);


                // Only a successful query with zero rows triggers the fetch; null Data skips it
                // and goes to the second query below.
                if (daily.Data != null && !daily.Data.Any())
                {
                    DateTime condatetime = request.Tarih;
                    DataTable kurtable = new System.Data.DataTable();

                    // Columns 0 to 5 receive, by position, each currency's Isim, Kod, ForexBuying,
                    // ForexSelling, BanknoteBuying and BanknoteSelling values, all as strings.
                    kurtable.Columns.Add(new System.Data.DataColumn("Adı", typeof(String)));
                    kurtable.Columns.Add(new System.Data.DataColumn("Kod", typeof(String)));
                    kurtable.Columns.Add(new System.Data.DataColumn("Döviz alış", typeof(String)));
                    kurtable.Columns.Add(new System.Data.DataColumn("Döviz satış", typeof(String)));
                    kurtable.Columns.Add(new System.Data.DataColumn("Efektif alış", typeof(String)));
                    kurtable.Columns.Add(new System.Data.DataColumn("Efektif Satış", typeof(String)));

                    // The file path is the year and two-digit month, a slash, then the two-digit
                    // day, two-digit month and year. Padding prefixes "00" and keeps the last two
                    // characters: month 3 gives "003" then "03", and month 12 gives "0012" then
                    // "12".
                    string url = "https://www.tcmb.gov.tr/kurlar/" + condatetime.Year + ("00" + condatetime.Month.ToString()).Substring(("00" + condatetime.Month.ToString()).Length - 2, 2) + "/" + ("00" + condatetime.Day.ToString()).Substring(("00" + condatetime.Day.ToString()).Length - 2, 2) + ("00" + condatetime.Month.ToString()).Substring(("00" + condatetime.Month.ToString()).Length - 2, 2) + condatetime.Year + ".xml";

                    // When the requested date equals today's date on the server's local clock, the
                    // fixed file for today replaces the dated path.
                    if (DateTime.Now.Year == condatetime.Year)
                    {
                        if (DateTime.Now.Month == condatetime.Month)
                        {
                            if (DateTime.Now.Day == condatetime.Day)
                            {
                                url = "https://www.tcmb.gov.tr/kurlar/today.xml";
                            }
                        }
                    }

                    DataRow krow;

                    System.Xml.XmlDocument kurdoc = new System.Xml.XmlDocument();
                    // A failed download or parse is swallowed and leaves kurdoc empty. The node
                    // lists below are then empty, so the first Item call in the loop returns null
                    // and throws, and the outer catch turns that into a failed Response.
                    try
                    {
                        System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(url);
                        reader.DtdProcessing = System.Xml.DtdProcessing.Ignore;
                        kurdoc.Load(reader);
                    }
                    catch (Exception)
                    {
                    }

                    var tarihs = kurdoc.SelectSingleNode("/Tarih_Date/@Tarih");
                    var currencynodes = kurdoc.SelectNodes("/Tarih_Date/Currency");
                    // The name, code and rate lists are separate node lists matched by index, so
                    // entry i of each must belong to the same Currency element.
                    var isimnodes = kurdoc.SelectNodes("/Tarih_Date/Currency/Isim");
                    var kodnodes = kurdoc.SelectNodes("/Tarih_Date/Currency/@Kod");
                    var kurAlis = kurdoc.SelectNodes("/Tarih_Date/Currency/ForexBuying");
                    var kurSatis = kurdoc.SelectNodes("/Tarih_Date/Currency/ForexSelling");
                    var EkurAlis = kurdoc.SelectNodes("/Tarih_Date/Currency/BanknoteBuying");
                    var EkurSatis = kurdoc.SelectNodes("/Tarih_Date/Currency/BanknoteSelling");

                    // Exactly 19 entries are read. Currencies past the 19th are dropped, and a
                    // file with fewer makes Item return null and throw.
                    int intLoop = 19;
                    for (int i = 0; i < intLoop; i++)
                    {
                        krow = kurtable.NewRow();

                        krow[0] = isimnodes.Item(i).InnerText;
                        krow[1] = kodnodes.Item(i).InnerText;
                        // An empty rate text is stored as "0", so the decimal conversion later
                        // never sees an empty string.
                        krow[2] = kurAlis.Item(i).InnerText.Length == 0 ? "0" : kurAlis.Item(i).InnerText;
                        krow[3] = kurSatis.Item(i).InnerText.Length == 0 ? "0" : kurSatis.Item(i).InnerText;
                        krow[4] = EkurAlis.Item(i).InnerText.Length == 0 ? "0" : EkurAlis.Item(i).InnerText;
                        krow[5] = EkurSatis.Item(i).InnerText.Length == 0 ? "0" : EkurSatis.Item(i).InnerText;
                        kurtable.Rows.Add(krow);
                    }

                    if (kurtable != null)
                    {
                        foreach (DataRow kur in kurtable.Rows)
                        {
                            // Formatting and parsing back drops the time part, so saved rates
                            // carry the date at midnight.
                            DateTime tarih2 = Convert.ToDateTime(request.Tarih.ToString("yyyy-MM-dd"));
                            var dovizkod = kur[1].ToString();
                            var parameters2 = new Dictionary<string, object>
                            {
                                { "DovizKod", dovizkod },
                            };
                            // A code with no rows from p_DovizlerGetir makes the inner loop run
                            // zero times, so that currency's rate is not saved.
                            var dovizqueryresult = await _storedProcedureRepository.ExecuteQueryAsync<int>("p_DovizlerGetir", parameters2);
                            foreach (var doviz in dovizqueryresult.Data)
                            {
                                var parameters3 = new Dictionary<string, object>
                                {
                                    { "Tarih", tarih2 },
                                    { "DovizKod", dovizkod },
                                };
                                // p_KurGetir checks whether a rate already exists for this date
                                // and code, which decides between the two save calls below.
                                var kurquery = await _storedProcedureRepository.ExecuteQueryAsync<Entity.GunlukKur2>("p_KurGetir", parameters3);
                                var Curid = Convert.ToInt32(doviz);

                                if (kurquery.Data != null && kurquery.Data.Any())
                                {
                                    // With an existing rate, its KurID is sent as ID, and DovizID
                                    // carries the currency code string. Each rate text is read
                                    // by Convert.ToDecimal with the invariant culture, so
                                    // "32.1234" reads as 32.1234 whatever the server culture.
                                    var parameters4 = new Dictionary<string, object>
                                    {
                                        { "ID", kurquery.Data.FirstOrDefault().KurID },
                                        { "DovizID", dovizkod },
                                        { "Alis", Convert.ToDecimal(kur[2].ToString().Length == 0 ? "0" : kur[2].ToString(), CultureInfo.InvariantCulture) },
                                        { "Satis", Convert.ToDecimal(kur[3].ToString().Length == 0 ? "0" : kur[3].ToString(), CultureInfo.InvariantCulture) },
                                        { "EfektifAlis", Convert.ToDecimal(kur[4].ToString().Length == 0 ? "0" : kur[4].ToString(), CultureInfo.InvariantCulture) },
                                        { "EfektifSatis", Convert.ToDecimal(kur[5].ToString().Length == 0 ? "0" : kur[5].ToString(), CultureInfo.InvariantCulture) },
                                        { "Tarih", tarih2 },
                                    };
                                    await _storedProcedureRepository.ExecuteQueryAsync<int>("p_KurKaydet", parameters4);
                                }
                                else
                                {
                                    // Without an existing rate, the ID is the string "-1", and the
                                    // decimals are converted the same way.
                                    var parameters4 = new Dictionary<string, object>
                                    {
                                        { "ID", "-1" },
                                        { "DovizID", dovizkod },
                                        { "Alis", Convert.ToDecimal(kur[2].ToString().Length == 0 ? "0" : kur[2].ToString(), CultureInfo.InvariantCulture) },
                                        { "Satis", Convert.ToDecimal(kur[3].ToString().Length == 0 ? "0" : kur[3].ToString(), CultureInfo.InvariantCulture) },
                                        { "EfektifAlis", Convert.ToDecimal(kur[4].ToString().Length == 0 ? "0" : kur[4].ToString(), CultureInfo.InvariantCulture) },
                                        { "EfektifSatis", Convert.ToDecimal(kur[5].ToString().Length == 0 ? "0" : kur[5].ToString(), CultureInfo.InvariantCulture) },
                                        { "Tarih", tarih2 },
                                    };
                                    await _storedProcedureRepository.ExecuteQueryAsync<decimal>("p_KurKaydet", parameters4);
                                }
                            }
                        }
                    }

                    // The rates are read again after saving, so the response shows what the store
                    // now holds rather than the parsed file values.
                    var daily2 = await _storedProcedureRepository.ExecuteQueryAsync<Entity.GunlukKur>("p_GunlukKurGetir", parameters);

                    // Each GunlukKur row maps field by field: KurID to ExchangeRateID, DovizID to
                    // CurrencyID, Alis and Satis to the buy and sell rates, and EfektifAlis and
                    // EfektifSatis to the cash rates.
                    var gunlukkur = daily2.Data.Select(x => new DailyRateDto
                    {
                        ExchangeRateID = x.KurID,
                        CurrencyID = x.DovizID,
                        BuyRate = x.Alis,
                        SellRate = x.Satis,
                        CashBuyRate = x.EfektifAlis,
                        CashSellRate = x.EfektifSatis,
                        Date = x.Tarih,
                        CurrencyCode = x.DovizKod
                    }).ToList();
                    return Models.Response<GetDailyRateResponse>.SuccessResult(new GetDailyRateResponse { Data = gunlukkur });
                }

                // Reached when the first query already had rows or returned null Data. The query
                // runs a second time and its rows are mapped as above; null Data here throws into
                // the catch.
                var daily1 = await _storedProcedureRepository.ExecuteQueryAsync<Entity.GunlukKur>("p_GunlukKurGetir", parameters);

                var gunlukkur1 = daily1.Data.Select(x => new DailyRateDto
                {
                    ExchangeRateID = x.KurID,
                    CurrencyID = x.DovizID,
                    BuyRate = x.Alis,
                    SellRate = x.Satis,
                    CashBuyRate = x.EfektifAlis,
                    CashSellRate = x.EfektifSatis,
                    Date = x.Tarih,
                    CurrencyCode = x.DovizKod
                }).ToList();
                return Models.Response<GetDailyRateResponse>.SuccessResult(new GetDailyRateResponse { Data = gunlukkur1 });

            }
            catch (Exception e)
            {
                return Response<GetDailyRateResponse>.Fail(["Beklenmedik bir hata oluştu: " + e.Message,]);
            }
        }
    }
}
