/*
 * Holds alert preferences, with times, periods and the reminder users value kept as plain strings,
 * so their format is not checked here.
 */
namespace ZensaRo.Domain.Entities.Settings
{
    public class AlertsSettingsDto
    {
        public bool? ReceivedOrder_WarnAtStartup { get; set; }
        public string ReceivedOrder_Time { get; set; }
        public int? ReceivedOrder_GroupCode1 { get; set; }
        public int? ReceivedOrder_GroupCode2 { get; set; }
        public string CheckNote_ReminderPeriod { get; set; }
        public string CheckNote_ReminderUsers { get; set; }
    }
}
