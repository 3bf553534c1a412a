/*
 * Output shape of a branch in the list query, with English property names filled from the entity's
 * fields. Every field except SubelerID is nullable, so missing values pass through as null.
 */
namespace ZensaRo.Application.Features.Company.Branch.Dtos
{
    public class BranchDto
    {
        public int SubelerID { get; set; }
        public bool? IsActive { get; set; }
        public int? SirketID { get; set; }
        public int? BranchCode { get; set; }
        public string? BranchName { get; set; }
        public string? Manager { get; set; }
        public string? Address { get; set; }
        public string? City { get; set; }
        public string? District { get; set; }
        public string? Country { get; set; }
        public string? Phone1 { get; set; }
        public string? Phone2 { get; set; }
        public string? Fax { get; set; }
    }
}
