/*
 * Each method sends its own raw SQL. The route and invoice-entry methods pass values as
 * SqlParameter objects, while the stock query writes the ids into the SQL text. No state is shared
 * between the methods except _appDbContext, and they can be called in any order. The two route methods catch
 * every exception: reading returns an empty list and deleting returns 0, so a failure looks the
 * same as having no data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZensaRo.Domain.Entities.Customer;
using ZensaRo.Domain.Repositories;
using Microsoft.EntityFrameworkCore;
using ZensaRo.Persistence.Abstractions;
using System.Linq.Expressions;
using Microsoft.Data.SqlClient;
using Scrutor;
using System.Data.Common;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using ZensaRo.Domain.Entities;
using System.Security;


namespace ZensaRo.Persistence.Repositories;

public partial class CustomerRepository: GenericRepository<Cariler>, ICustomerRepository
{
    /// <summary>
    /// Only rows still marked Silindi = 0 are updated, so an earlier deleter and date are kept. The
    /// method returns 1 whether or not any row matched.
    /// </summary>
    public async Task<int> DeleteCustomerTransactionWithInvoiceID(int InvoiceId, string Username,string invoicetype)
    {
     

       var parameters = new[] { 
              new SqlParameter("@UstID", InvoiceId),
              new SqlParameter("@Kullanici", Username),
              new SqlParameter("@Baglanti", invoicetype)
          };

       await this._appDbContext.Database.ExecuteSqlRawAsync("Update CariHareketleri SET Silindi = 1,SilenKullanici = @Kullanici,SilinenTarih = GETDATE() Where UstID = @UstID and Baglanti = @Baglanti and Silindi = 0",parameters);

     return 1;
    }

  public async Task<List<RouteListesi>> GetRouteListesi(string Kullanici,string Gun)
  {
    var parameters = new[] { 
      new SqlParameter("@Gun",Gun),
      new SqlParameter("@Kullanici",Kullanici),
      };

      try
      {

        // If the query throws, the catch below returns an empty list, so callers see a failure as
        // a day with no route.
        var RouteListesi = await _appDbContext.RouteListesi.FromSqlRaw("select * From RouteListesi Where Kullanici = @Kullanici and Gun = @Gun",parameters).ToListAsync();

        return RouteListesi;
        
      }
        catch(Exception)
      {
        return new List<RouteListesi>();

      }
  }

  public async Task<int> DeleteRouteListesi(string Kullanici,string Gun)
  {
     var parameters = new[] { 
      new SqlParameter("@Gun",Gun),
      new SqlParameter("@Kullanici",Kullanici),
      };

      try
      {
        var RouteListesi = await _appDbContext.RouteListesi.FromSqlRaw("select * From RouteListesi Where Kullanici = @Kullanici and Gun = @Gun",parameters).ToListAsync();
        // This deletes every route row for the user and day. It returns 1 when the statements
        // complete and 0 if either one throws.
        await this._appDbContext.Database.ExecuteSqlRawAsync("DELETE FROM RouteListesi Where Kullanici = @Kullanici and Gun = @Gun",parameters);
        return 1;
        
      }
        catch(Exception)
      {
        return 0;

      }
  }

  public async Task<List<StokHareketleriExtre>> GetStokHareketleriExtreIdAsync(List<int> ids)
  {
    // The ids become a quoted IN list. For example, [5, 9] gives "'5','9'," and then, with '-1'
    // appended, "'5','9','-1'". Appending '-1' closes the trailing comma and keeps IN non-empty
    // when ids is empty.
    string insert_values = "";
              for (int i = 0; i < ids.Count; i++)
              {
                  insert_values += "'" + System.Convert.ToString(ids[i]) + "',";
              }

              insert_values += "'-1'";

              // Each Gib and ETTN subquery reads Fatura by SH.UstID and yields NULL when no
              // invoice matches. CompositKeysValue joins Tip, UstID and BelgeNo, for example
              // "SF-12-A1".
              var query = @"select 
            SH.*,
             (Select GibBelge from Fatura where FaturaID=SH.UstID) as GibBelge,
	         (Select GibBelgeNo from Fatura where FaturaID=SH.UstID) as GibBelgeNo,
	         (Select GibBelgeTipi from Fatura where FaturaID=SH.UstID) as GibBelgeTipi,
	         (Select GibBelgeTuru from Fatura where FaturaID=SH.UstID) as GibBelgeTuru,
	         (Select ETTN from Fatura where FaturaID=SH.UstID) as ETTN,
             S.StokKod,
             --SH.UstID,
             --SH.BelgeNo,
             --SH.Tip,
             (Cast(SH.Tip as Varchar(100)) + '-' + Cast(SH.UstID as Varchar(100)) + '-' + Cast(SH.BelgeNo as Varchar(100))) as CompositKeysValue 
             from StokHareketleri SH
             left join Stoklar S
             on S.StokID = SH.StokID
             where SH.UstID in ("+insert_values+" ) and SH.Silindi = 0 and SH.Tip IN ('SI','AI','SF','AF','SR','MO','SO')";
          var stokHareketleri = await _appDbContext.StokHareketleriExtre.FromSqlRaw(query).ToListAsync();

    return stokHareketleri;
  }
}
