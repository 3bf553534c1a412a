/*
 * A salesman with English names (SalesmanControlDto for p_PlasiyerKontrol, SalesmanDto adds the
 * group code text of p_Plasiyerler).
 */
namespace ZensaRo.Application.Models.Salesman.Dtos;

public class SalesmanControlDto
{
    public int SalesmanID { get; set; }
    public int? BranchID { get; set; }
    public string? SalesmanCode { get; set; }
    public string? SalesmanName { get; set; }
    public int? GroupCodeID { get; set; }
    public DateTime? CreatedAt { get; set; }
    public string? CreatedBy { get; set; }
    public decimal? CommissionRate { get; set; }
    public int? CommissionType { get; set; }
    public byte[]? Image { get; set; }
}

public class SalesmanDto : SalesmanControlDto
{
    public string? GroupCode { get; set; }
}
