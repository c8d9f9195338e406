/*
 * Defines the enumerations for addenda, language, payment status and modes, client types, calendar
 * units, currencies and document and file states. EAddenda, EPaymentStatus, EClientType,
 * EClientSubType, EQuantityComparison, ECFType and EFileStatus start at 0, so their default value
 * is a named member. The others start at 1, so a zero or unset value matches none of their
 * members.
 */
namespace Melrinex.Common.State
{
    public enum EAddenda
    {
        /// <summary>
        /// None is 0, so the default value of EAddenda is None, and each later member counts up by
        /// one in declaration order.
        /// </summary>
        None,
        Iamsa,
        PemexRefineria,
        MimeqProforma,
        SanatorioOrtega,
        PemexCapstone,
        Deloitte,
        Liverpool,
        Constructora,
        Cfe,
        TransPerez,
        Maquisa,
        RealState,
        Cinepolis,
        RealStateLodging,
        ODAPAZ,
        Tectonica,
        CarResale,
        ADO,
        Luloba,
        OceanSpray,
        ConstructoraRedondeo,
        SanatorioOrtegaCfdi,
        Pilgrims,
        IEDU,
        Elektra,
        ConstructoraFirmas,
        ConstructoraEstimaciones,
        ConstructoraFirmasRsk,
        ConstructoraRetentionSubtotal,
        ConstructoraSctRetentionSubtotal,
        CfeDeductions,
        ConstructorasGobiernoHidalgo,
        INE,
        ConstructoraPa,
        ConstructoraOns,
        TransportWithoutOriginOrDestiny,
        PromissoryNote,
        Gunderson,
        AditivosEnergeticos,
        ForeignTrade
    }

    public enum ELANG
    {
        /// <summary>
        /// Spanish is 1, so the default value 0 of ELANG is not a named language.
        /// </summary>
        Spanish = 1,
        English,
        French,
        Portuguese
    }

    public enum EPaymentStatus
    {
        NotPaid,
        Paid,
        PartiallyPaid
    }

    public enum EBloodType
    {
        O_negative = 1,
        O_positive,
        A_negative,
        A_positive,
        B_negative,
        B_positive,
        AB_negative,
        AB_positve
    }

    public enum EClientType
    {
        Otros,
        Fisica,
        Moral
    }

    public enum EClientSubType
    {
        Otros,
        RegimenActividadesEmpresarialesProfesionales,
        RegimenIntermedio,
        RegimenSimplificado
    }

    public enum EGender
    {
        Male = 1,
        Female
    }

    public enum EMessagingServices
    {
        Email = 1,
        SMS,
    }

    public enum ENationality
    {
        National = 1,
        Foreign
    }

    public enum ETypeOfGuardian
    {
        Mother = 1,
        Father,
        LegalGuardian
    }

    public enum EQuarter
    {
        /// <summary>
        /// Quarters run 1 to 4, so month m falls in quarter (m - 1) / 3 + 1; for example, August
        /// (8) gives 7 / 3 + 1 = 3, which is JulSep.
        /// </summary>
        JanMar = 1,
        AprJun,
        JulSep,
        OctDec
    }

    public enum EWeekDays
    {
        /// <summary>
        /// Monday is 1 and Sunday is 7, whereas System.DayOfWeek has Sunday as 0, so a direct cast
        /// maps Monday to Saturday correctly but leaves Sunday unmatched.
        /// </summary>
        Monday = 1,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday,
        Sunday
    }

    public enum EMonth
    {
        /// <summary>
        /// Values run 1 to 12, the same numbers as DateTime.Month, so a month number casts
        /// directly.
        /// </summary>
        January = 1,
        February,
        March,
        April,
        May,
        June,
        July,
        August,
        September,
        October,
        November,
        December
    }

    public enum EPeriod
    {
        Days = 1,
        Months,
        Years
    }

    public enum EQuantityComparison
    {
        All,
        GreaterThan,
        SmallerThan,
        Equal
    }

    public enum ECurrency
    {
        MXN = 1,
        USD,
        EUR,
        CHF
    }

    public enum ECFType
    {
        None = 0,
        CFD,
        CFO,
        CFDI,
        CFI
    }

    public enum EFileStatus
    {
        NotLoaded,
        Pending,
        Valid,
        Invalid,
        Revoked
    }

    public enum ECFDPaymentMode
    {
        Check = 1,
        CreditCard,
        DebitCard,
        Cash,
        BankDeposit,
        BankersOrder,
        ElectronicWallet,
        /// <summary>
        /// Implicit numbering gives Unidentified the value 8, and the explicit values after it
        /// leave 9 and 12 unassigned.
        /// </summary>
        Unidentified,
        NominativeCheck=10,
        ElectronicFundsTransfer=11,
        ElectronicPayment = 13,
        InterbankFundsTransfer = 14,
        WireTransfer = 15,
        InterbankTransfer = 16
    }

    public enum ECFDTypeByTypePayment
    {
        Partiality = 1,
        Master
    }

    public enum ECFDPaymentTypes
    {
        OnePayment = 1,
        PaymentPlan

    }

    public enum ESatPaymentMethod
    {
        Cash = 1,
        Check,
        ElectronicFundsTransfer,
        CreditCard,
        ElectronicWallet,
        ElectronicCash,
        /// <summary>
        /// Values count up from each explicit number: ElectronicCash is 6, ServiceCard is 29,
        /// Others is 99, and CreditNote through PartialPurchaseDevolution are 1001 to 1003.
        /// </summary>
        PantryBonds = 8,
        DebitCard = 28,
        ServiceCard,
        NotApply = 98,
        Others,
        NotApply2 = 101,
        PaymentDiscount = 1000,
        CreditNote,
        PartialSaleDevolution,
        PartialPurchaseDevolution,
    }
}
