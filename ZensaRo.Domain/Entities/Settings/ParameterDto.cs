/*
 * A named parameter with a text value, an owning module and a creation time, all nullable.
 */
using System;

namespace ZensaRo.Domain.Entities.Settings
{
    public class ParameterDto
    {
        public int? ParameterID { get; set; }
        public string? ParameterName { get; set; }
        public string? Value { get; set; }
        public string? Module { get; set; }
        public DateTime? CreatedAt { get; set; }
    }
}
