/*
 * Holds the previous and next customer ids around a record; either may be null.
 */
using ZensaRo.Domain.Abstractions;

namespace ZensaRo.Domain.Entities.Customer;

public class CariSiraliKayitNo : Entity
{
    public int? PreviousCariID { get; set; }
    public int? NextCariID { get; set; }
}
