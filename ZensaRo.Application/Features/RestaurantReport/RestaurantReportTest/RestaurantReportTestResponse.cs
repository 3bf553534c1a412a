/*
 * Test payload whose Name starts as Restaurant on every new instance.
 */
namespace ZensaRo.Application.Features.RestaurantReport.RestaurantReportTest
{
    public class RestaurantReportTestResponse
    {
        public string Name { get; set; } = "Restaurant";
    }
}
