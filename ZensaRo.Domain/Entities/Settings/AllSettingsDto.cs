/*
 * Collects every settings section into one object for System.Text.Json, with each property bound
 * to a fixed snake_case key by JsonPropertyName. Each section is a list that starts empty, so a
 * payload that omits a key deserializes to an empty list rather than null. An explicit JSON null
 * still replaces that list with null. Renaming a C# property leaves the wire name unchanged, but
 * editing a key string breaks any client that still sends or reads the old key. Serializers other
 * than System.Text.Json ignore these attributes.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace ZensaRo.Domain.Entities.Settings
{
    public class AllSettingsDto
    {
        /// <summary>
        /// Because each section is a list, a payload may carry zero, one or many entries of a kind,
        /// and this class does not choose which entry applies.
        /// </summary>
        [JsonPropertyName("counter_settings")]
        public List<CounterSettingsDto> CounterSettings { get; set; } = new();

        [JsonPropertyName("on_row_change_settings")]
        public List<OnRowChangeSettingsDto> OnRowChangeSettings { get; set; } = new();

        [JsonPropertyName("bank_settings")]
        public List<BankSettingsDto> BankSettings { get; set; } = new();

        [JsonPropertyName("e_invoice_settings")]
        public List<EInvoiceSettingsDto> EInvoiceSettings { get; set; } = new();

        [JsonPropertyName("alerts_settings")]
        public List<AlertsSettingsDto> AlertsSettings { get; set; } = new();

        [JsonPropertyName("production_settings")]
        public List<ProductionSettingsDto> ProductionSettings { get; set; } = new();

        [JsonPropertyName("demand_and_quotation_settings")]
        public List<DemandAndQuotationSettingsDto> DemandAndQuotationSettings { get; set; } = new();

        [JsonPropertyName("inventory_inbound_outbound_settings")]
        public List<InventoryInboundOutboundSettingsDto> InventoryInboundOutboundSettings { get; set; } = new();

        [JsonPropertyName("restaurant_settings")]
        public List<RestaurantSettingsDto> RestaurantSettings { get; set; } = new();

        [JsonPropertyName("currency_settings")]
        public List<CurrencySettingsDto> CurrencySettings { get; set; } = new();

        [JsonPropertyName("check_notes")]
        public List<CheckNoteDto> CheckNotes { get; set; } = new();

        [JsonPropertyName("appointment_settings")]
        public List<AppointmentSettingsDto> AppointmentSettings { get; set; } = new();

        /// <summary>
        /// The key here is service_receipt_dto, singular and ending in dto unlike its neighbours,
        /// so clients must use exactly this spelling.
        /// </summary>
        [JsonPropertyName("service_receipt_dto")]
        public List<ServiceReceiptDto> ServiceReceiptDto { get; set; } = new();

        [JsonPropertyName("service_settings")]
        public List<ServiceSettingsDto> ServiceSettings { get; set; } = new();

        [JsonPropertyName("installment_settings")]
        public List<InstallmentSettingsDto> InstallmentSettings { get; set; } = new();

        [JsonPropertyName("warehouse_settings")]
        public List<WarehouseSettingsDto> WarehouseSettings { get; set; } = new();

        [JsonPropertyName("cash_module_settings")]
        public List<CashModuleSettingsDto> CashModuleSettings { get; set; } = new();

        [JsonPropertyName("invoice_module_settings")]
        public List<InvoiceModuleSettingsDto> InvoiceModuleSettings { get; set; } = new();

        [JsonPropertyName("sales_invoice_settings")]
        public List<SalesInvoiceSettingsDto> SalesInvoiceSettings { get; set; } = new();

        [JsonPropertyName("stock_transaction_settings")]
        public List<StockTransactionSettingsDto> StockTransactionSettings { get; set; } = new();

        [JsonPropertyName("stock_settings")]
        public List<StockSettingsDto> StockSettings { get; set; } = new();

        [JsonPropertyName("customer_transaction_settings")]
        public List<CustomerTransactionSettingsDto> CustomerTransactionSettings { get; set; } = new();

        [JsonPropertyName("customer_settings")]
        public List<CustomerSettingsDto> CustomerSettings { get; set; } = new();

        [JsonPropertyName("aging_settings")]
        public List<AgingSettingsDto> AgingSettings { get; set; } = new();

        [JsonPropertyName("system_settings")]
        public List<SystemSettingsDto> SystemSettings { get; set; } = new();

        [JsonPropertyName("appointment_receipts")]
        public List<AppointmentReceiptDto> AppointmentReceipts { get; set; } = new();

        [JsonPropertyName("move_to_next_row_settings")]
        public List<MoveToNextRowSettingsDto> MoveToNextRowSettings { get; set; } = new();

        /// <summary>
        /// CaseDtos carries full cash desk records, including audit and deletion fields, not only
        /// preferences.
        /// </summary>
        [JsonPropertyName("case_dtos")]
        public List<CaseDto> CaseDtos { get; set; } = new();

        [JsonPropertyName("bank_accounts_full_dtos")]
        public List<BankAccountsFullDto> BankAccountsFullDtos { get; set; } = new();

        [JsonPropertyName("special_parameters_dtos")]
        public List<SpecialParametersDto> SpecialParametersDtos { get; set; } = new();

        [JsonPropertyName("additional_deduction_dtos")]
        public List<AdditionalDeductionDto> AdditionalDeductionDtos { get; set; } = new();

        [JsonPropertyName("scale_settings_dtos")]
        public List<ScaleSettingsDto> ScaleSettingsDtos { get; set; } = new();

        [JsonPropertyName("dynamic_stock_name_list_dtos")]
        public List<DynamicStockNameDto> DynamicStockNameListDtos { get; set; } = new();

        [JsonPropertyName("registered_user_fat_dtos")]
        public List<RegisteredUserFatDto> RegisteredUserFatDtos { get; set; } = new();

        [JsonPropertyName("default_currency_rates_dtos")]
        public List<DefaultCurrencyRatesDto> DefaultCurrencyRatesDtos { get; set; } = new();

        [JsonPropertyName("daily_currency_settings_dtos")]
        public List<DailyCurrencySettingsDto> DailyCurrencySettingsDtos { get; set; } = new();

        [JsonPropertyName("documents_dtos")]
        public List<DocumentsDto> DocumentsDtos { get; set; } = new();

        /// <summary>
        /// OnlineCellReportingDtos reuses the general ParameterDto type under its own key, so its
        /// shape follows ParameterDto rather than a dedicated settings class.
        /// </summary>
        [JsonPropertyName("online_cell_reporting_dtos")]
        public List<ParameterDto> OnlineCellReportingDtos { get; set; } = new();

        /// <summary>
        /// GroupCode1Dtos and GroupCode2Dtos share the GroupCode type and differ only by key, so
        /// swapping the two key strings would swap the lists with no error.
        /// </summary>
        [JsonPropertyName("group_code1_dtos")]
        public List<GroupCode> GroupCode1Dtos { get; set; } = new();

        [JsonPropertyName("group_code2_dtos")]
        public List<GroupCode> GroupCode2Dtos { get; set; } = new();

        // Boolean Properties
        [JsonPropertyName("is_sf_e_invoice_visible")]
        public bool IsSfEInvoiceVisible { get; set; }

        /// <summary>
        /// These flags, like is_sf_e_invoice_visible above, are not nullable, so after
        /// deserialization a missing key and an explicit false look the same.
        /// </summary>
        [JsonPropertyName("is_si_e_invoice_visible")]
        public bool IsSiEInvoiceVisible { get; set; }

        [JsonPropertyName("is_mo_e_invoice_visible")]
        public bool IsMoEInvoiceVisible { get; set; }
    }
}
