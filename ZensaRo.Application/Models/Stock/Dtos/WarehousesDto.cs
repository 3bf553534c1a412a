/*
 * Carries one warehouse record: branch, code, name, contact details, lock and negative-stock
 * flags, price type, and creation, update and deletion audit fields. Only WarehouseID is
 * non-nullable, so it reads 0 when not set.
 */
namespace ZensaRo.Application.Models.Stock.Dtos
{
    public class WarehousesDto
    {
        public int WarehouseID { get; set; }

        public int? BranchID { get; set; }

        public bool? IsActive { get; set; }

        public int? WarehouseCode { get; set; }

        public string? WarehouseName { get; set; }

        public string? WarehouseSupervisor { get; set; }

        public string? WarehousePhone { get; set; }

        /// <summary>
        /// These three flags start as false but remain nullable, so an explicit null still replaces
        /// the default.
        /// </summary>
        public bool? IsLocked { get; set; } = false;

        public bool? WarnIfNegativeStock { get; set; } = false;

        public bool? StopIfNegativeStock { get; set; } = false;

        public string? PriceType { get; set; }

        public string? CreatedBy { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }

        public string? UpdatedBy { get; set; }

        /// <summary>
        /// IsDeleted, DeletedBy and DeletedAt are set independently; nothing here keeps them
        /// consistent.
        /// </summary>
        public bool? IsDeleted { get; set; }

        public string? DeletedBy { get; set; }

        public DateTime? DeletedAt { get; set; }

        public string? AuthorizedUser { get; set; }
    }
}
