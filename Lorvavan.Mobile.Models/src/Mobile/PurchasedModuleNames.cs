/*
 * Fixed module names held as string constants. Being const, their values are copied into each
 * calling assembly at compile time, so changing one requires rebuilding the callers. Thirteen
 * non-mobile names have a matching entry prefixed with "Mobile ", for example HR and Mobile HR,
 * while Mobile Product has no non-mobile counterpart.
 */
namespace Lorvavan.Mobile.Models.Mobile
{
    public static class PurchasedModuleNames
    {
        /// <summary>
        /// The value starts with digits and punctuation, so matching depends on this exact text.
        /// </summary>
        public const string CALCULATOR_401K = "401(k) Calculator";
        public const string ACA = "ACA";
        public const string ACCORD = "Accord";
        public const string BENEFITS = "Benefits";
        public const string COMPANY = "Company";
        public const string DUEL_SCENARIO_CALCULATOR = "Duel Scenario Calculator";
        /// <summary>
        /// Comparisons see the value, which reads "Gross Up Calculator", not the constant's name.
        /// </summary>
        public const string GROSS_UP_CLACULATOR = "Gross Up Calculator";
        public const string HELP = "Help";
        public const string HR = "HR";
        public const string MOBILE_ACA = "Mobile ACA";
        public const string MOBILE_BENEFITS = "Mobile Benefits";
        public const string MOBILE_COMPANY = "Mobile Company";
        public const string MOBILE_HR = "Mobile HR";
        public const string MOBILE_PAYROLL = "Mobile Payroll";
        public const string MOBILE_PRODUCT = "Mobile Product";
        public const string MOBILE_REPORTING = "Mobile Reporting";
        public const string MOBILE_SCHEDULING = "Mobile Scheduling";
        public const string MOBILE_SELF_SERVICE = "Mobile Self Service";
        public const string MOBILE_SETTINGS = "Mobile Settings";
        public const string MOBILE_SHIFT_BIDDING = "Mobile Shift Bidding";
        public const string MOBILE_SHIFT_POSTING = "Mobile Shift Posting";
        /// <summary>
        /// The value has no space in TimeBilling, unlike most multi-word values here.
        /// </summary>
        public const string MOBILE_TIME_BILLING = "Mobile TimeBilling";
        public const string MOBILE_TLM = "Mobile TLM";
        public const string PAYCHECK_CALCULATOR = "Paycheck Calculator";
        public const string PAYROLL = "Payroll";
        public const string REPORTING = "Reporting";
        public const string SCHEDULING = "Scheduling";
        public const string SELF_SERVICE = "Self Service";
        public const string SETTINGS = "Settings";
        public const string SHIFT_BIDDING = "Shift Bidding";
        public const string SHIFT_POSTING = "Shift Posting";
        public const string SHIFT_SWAPPING = "Shift Swapping";
        /// <summary>
        /// The value is written as one word, SyncStream.
        /// </summary>
        public const string SYNC_STREAM = "SyncStream";
        public const string TIME_BILLING = "TimeBilling";
        public const string TIME_PRO = "TimePro";
        public const string TIP_TAX_CALCULATOR = "Tip Tax Calculator";
        public const string TLM = "TLM";
        public const string VSIF_WITH_RATES = "VSIF with Rates";
    }
}
