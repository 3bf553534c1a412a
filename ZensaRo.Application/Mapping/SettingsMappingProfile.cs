/*
 * Registers AutoMapper maps from each settings DTO type to itself, so a mapper built with this
 * profile can copy one settings object onto another instance of the same type. There are no member
 * rules or shared state: every map pairs a type with itself, and AutoMapper matches members by
 * name. The maps are read only when this profile is added to a mapper configuration. Until then, a
 * mapping call for any type not listed here has no map to use.
 */
using AutoMapper;
using ZensaRo.Domain.Entities.Settings;


namespace ZensaRo.Application.Mapping
{
    public class SettingsMappingProfile : Profile
    {
        /// <summary>
        /// The maps exist only once this constructor has run, which happens when the profile is
        /// added to a configuration.
        /// </summary>
        public SettingsMappingProfile()
        {
            // The top-level settings object is mapped here. Its nested settings types, such as the
            // counter or bank settings below, each have their own self-map, so AutoMapper has a
            // configured map for every one of them.
            CreateMap<AllSettingsDto, AllSettingsDto>();
            CreateMap<CounterSettingsDto, CounterSettingsDto>();
            CreateMap<OnRowChangeSettingsDto, OnRowChangeSettingsDto>();
            CreateMap<BankSettingsDto, BankSettingsDto>();
            CreateMap<EInvoiceSettingsDto, EInvoiceSettingsDto>();
            CreateMap<AlertsSettingsDto, AlertsSettingsDto>();
            CreateMap<ProductionSettingsDto, ProductionSettingsDto>();
            CreateMap<DemandAndQuotationSettingsDto, DemandAndQuotationSettingsDto>();
            CreateMap<InventoryInboundOutboundSettingsDto, InventoryInboundOutboundSettingsDto>();
            CreateMap<RestaurantSettingsDto, RestaurantSettingsDto>();
            CreateMap<CurrencySettingsDto, CurrencySettingsDto>();
            CreateMap<CheckNoteDto, CheckNoteDto>();
            CreateMap<AppointmentSettingsDto, AppointmentSettingsDto>();
            CreateMap<ServiceReceiptDto, ServiceReceiptDto>();
            // A settings type added as a member of another needs its own CreateMap line here, or
            // no map for it is configured.
            CreateMap<ServiceSettingsDto, ServiceSettingsDto>();
            CreateMap<InstallmentSettingsDto, InstallmentSettingsDto>();
            CreateMap<WarehouseSettingsDto, WarehouseSettingsDto>();
            CreateMap<CashModuleSettingsDto, CashModuleSettingsDto>();
            CreateMap<InvoiceModuleSettingsDto, InvoiceModuleSettingsDto>();
            CreateMap<SalesInvoiceSettingsDto, SalesInvoiceSettingsDto>();
            CreateMap<StockTransactionSettingsDto, StockTransactionSettingsDto>();
            CreateMap<StockSettingsDto, StockSettingsDto>();
            CreateMap<CustomerTransactionSettingsDto, CustomerTransactionSettingsDto>();
            CreateMap<CustomerSettingsDto, CustomerSettingsDto>();
            CreateMap<AgingSettingsDto, AgingSettingsDto>();
            CreateMap<SystemSettingsDto, SystemSettingsDto>();
            CreateMap<AppointmentReceiptDto, AppointmentReceiptDto>();
            CreateMap<MoveToNextRowSettingsDto, MoveToNextRowSettingsDto>();
            CreateMap<SpecialParametersDto, SpecialParametersDto>();
            CreateMap<AdditionalDeductionDto, AdditionalDeductionDto>();
            CreateMap<ScaleSettingsDto, ScaleSettingsDto>();
            CreateMap<DynamicStockNameDto, DynamicStockNameDto>();
            CreateMap<DefaultCurrencyRatesDto, DefaultCurrencyRatesDto>();
            CreateMap<DailyCurrencySettingsDto, DailyCurrencySettingsDto>();
        }
    }
}
