/*
 * Same shape as a general parameter, except that ParameterID is a non-nullable int and the
 * timestamp is named RecordTime.
 */
using System;

namespace ZensaRo.Domain.Entities.Settings
{
    public class SpecialParametersDto
    {
        public int ParameterID { get; set; }
        public string? ParameterName { get; set; }
        public string? Value { get; set; }
        public string? Module { get; set; }
        public DateTime? RecordTime { get; set; }
    }
}
