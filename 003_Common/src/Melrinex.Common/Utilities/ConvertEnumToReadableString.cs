/*
 * Translates the program's enums into display text, mostly Spanish, and back again, and builds
 * string-to-string dictionaries from enums, country and state records, and year ranges. Most
 * translators are plain switch statements. When nothing matches they return an empty string, or
 * the enum's zero value for the reverse lookups from text. The list builders walk Enum.GetNames,
 * parse each name back to its number and pair that number's text with the label from the matching
 * translator, so a list changes whenever its enum or its translator does. Country and state
 * lookups go through an EStateCountryRepository that each instance builds over its own
 * CommonEntities context in the constructor, so only instance methods reach stored data and the
 * static members need no instance.
 */
#region using directives

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Melrinex.Common.EDM;
using Melrinex.Common.Repositories;
using Melrinex.Common.State;
using Melrinex.Common.VEM;

#endregion

namespace Melrinex.Common.Utilities
{
    /// <summary>
    /// The switch-based translators come in both static and instance forms that share no state;
    /// only the country, state and repository-backed methods depend on the fields set up in the
    /// constructor.
    /// </summary>
    public class ConvertEnumToReadableString
    {
        #region Propertis

        /// <summary>
        /// Context handed to the repository in the constructor, so this instance and its repository
        /// share one context for the instance's lifetime.
        /// </summary>
        private readonly CommonEntities _commonEntities;
        /// <summary>
        /// Public and writable, so a caller can replace the repository after construction. Every
        /// country and state method below reads through whatever this field holds at call time, and
        /// a null here makes them throw.
        /// </summary>
        public EStateCountryRepository EStatesCountryRepository;

        #endregion

        #region Constructors

        public ConvertEnumToReadableString()
        {
            // Order matters: the context must exist before the repository is built over it on the
            // next line.
            _commonEntities = new CommonEntities();
            EStatesCountryRepository = new EStateCountryRepository(_commonEntities);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the three-letter currency code rather than a Spanish word; GetCurrencyTypes uses
        /// it for its labels. Any value outside the four cases, including an undefined number cast
        /// to ECurrency, yields an empty string.
        /// </summary>
        public static string GetSpanishCurrency(ECurrency currency)
        {
            switch (currency)
            {
                case ECurrency.MXN:
                    return "MXN";
                case ECurrency.USD:
                    return "USD";
                case ECurrency.EUR:
                    return "EUR";
                case ECurrency.CHF:
                    return "CHF";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Spanish names for the same four currencies, e.g. USD becomes "Dolares"; keep this in
        /// step with GetSpanishCurrency when an ECurrency member is added.
        /// </summary>
        public static string GetSpanishCurrencyName(ECurrency currency)
        {
            switch (currency)
            {
                case ECurrency.MXN:
                    return "Pesos";
                case ECurrency.USD:
                    return "Dolares";
                case ECurrency.EUR:
                    return "Euros"; 
                case ECurrency.CHF:
                    return "Franco suizo";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Label source for GetPeriod; an unmatched value gives an empty label rather than an
        /// exception.
        /// </summary>
        public static string GetSpanishPeriod(EPeriod period)
        {
            switch (period)
            {
                case EPeriod.Days:
                    return "Días";
                case EPeriod.Months:
                    return "Meses";
                case EPeriod.Years:
                    return "Años";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Instance method although it reads no fields, and GetGender calls it; anything but the
        /// two members gives an empty string.
        /// </summary>
        public string GetSpanishGender(EGender gender)
        {
            switch (gender)
            {
                case EGender.Male:
                    return "Masculino";
                case EGender.Female:
                    return "Femenino";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Inverse of GetEnglishWeekdays for the seven days; the accented names returned here are
        /// exactly the ones that method matches, so a spelling change must be made in both.
        /// </summary>
        public static string GetSpanishWeekdays(EWeekDays days)
        {
            switch (days)
            {
                case EWeekDays.Monday:
                    return "Lunes";
                case EWeekDays.Tuesday:
                    return "Martes";
                case EWeekDays.Wednesday:
                    return "Miércoles";
                case EWeekDays.Thursday:
                    return "Jueves";
                case EWeekDays.Friday:
                    return "Viernes";
                case EWeekDays.Saturday:
                    return "Sábado";
                case EWeekDays.Sunday:
                    return "Domingo";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Exact, case-sensitive match on the accented Spanish day name with no trimming:
        /// "miércoles", "Miercoles" or " Lunes" all fall to the default and return the enum's zero
        /// value, as does null, because a switch on a null string takes the default branch.
        /// </summary>
        public static EWeekDays GetEnglishWeekdays(string days)
        {
            switch (days)
            {
                case "Lunes":
                    return EWeekDays.Monday;
                case "Martes":
                    return EWeekDays.Tuesday;
                case "Miércoles":
                    return EWeekDays.Wednesday;
                case "Jueves":
                    return EWeekDays.Thursday;
                case "Viernes":
                    return EWeekDays.Friday;
                case "Sábado":
                    return EWeekDays.Saturday;
                case "Domingo":
                    return EWeekDays.Sunday;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Same table as the static GetSpanishMonthsByEMonth, but GetMonth calls this instance
        /// copy, so an edit to a month name must be made in both.
        /// </summary>
        public string GetSpanishMonths(EMonth month)
        {
            switch (month)
            {
                case EMonth.January:
                    return "Enero";
                case EMonth.February:
                    return "Febrero";
                case EMonth.March:
                    return "Marzo";
                case EMonth.April:
                    return "Abril";
                case EMonth.May:
                    return "Mayo";
                case EMonth.June:
                    return "Junio";
                case EMonth.July:
                    return "Julio";
                case EMonth.August:
                    return "Agosto";
                case EMonth.September:
                    return "Septiembre";
                case EMonth.October:
                    return "Octubre";
                case EMonth.November:
                    return "Noviembre";
                case EMonth.December:
                    return "Diciembre";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Each label spans the first and last month of its quarter, e.g. JanMar becomes "Enero -
        /// Marzo"; GetQuarter builds its list from it.
        /// </summary>
        public string GetSpanishQuarters(EQuarter eQuarter)
        {
            switch (eQuarter)
            {
                case EQuarter.JanMar:
                    return "Enero - Marzo";
                case EQuarter.AprJun:
                    return "Abril - Junio";
                case EQuarter.JulSep:
                    return "Julio - Septiembre";
                case EQuarter.OctDec:
                    return "Octubre - Diciembre";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Static form of the month table, usable without creating an instance and its data
        /// context.
        /// </summary>
        public static string GetSpanishMonthsByEMonth(EMonth month)
        {
            switch (month)
            {
                case EMonth.January:
                    return "Enero";
                case EMonth.February:
                    return "Febrero";
                case EMonth.March:
                    return "Marzo";
                case EMonth.April:
                    return "Abril";
                case EMonth.May:
                    return "Mayo";
                case EMonth.June:
                    return "Junio";
                case EMonth.July:
                    return "Julio";
                case EMonth.August:
                    return "Agosto";
                case EMonth.September:
                    return "Septiembre";
                case EMonth.October:
                    return "Octubre";
                case EMonth.November:
                    return "Noviembre";
                case EMonth.December:
                    return "Diciembre";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Three-letter Spanish abbreviations; they differ from the English ones for January,
        /// April, August and December (Ene, Abr, Ago, Dic), so the two methods cannot be swapped.
        /// </summary>
        public static string GetSpanishShortMonthsByEMonth(EMonth month)
        {
            switch (month)
            {
                case EMonth.January:
                    return "Ene";
                case EMonth.February:
                    return "Feb";
                case EMonth.March:
                    return "Mar";
                case EMonth.April:
                    return "Abr";
                case EMonth.May:
                    return "May";
                case EMonth.June:
                    return "Jun";
                case EMonth.July:
                    return "Jul";
                case EMonth.August:
                    return "Ago";
                case EMonth.September:
                    return "Sep";
                case EMonth.October:
                    return "Oct";
                case EMonth.November:
                    return "Nov";
                case EMonth.December:
                    return "Dic";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Same members as the Spanish abbreviations with English text; unmatched values give an
        /// empty string.
        /// </summary>
        public static string GetEnglishShortMonthsByEMonth(EMonth month)
        {
            switch (month)
            {
                case EMonth.January:
                    return "Jan";
                case EMonth.February:
                    return "Feb";
                case EMonth.March:
                    return "Mar";
                case EMonth.April:
                    return "Apr";
                case EMonth.May:
                    return "May";
                case EMonth.June:
                    return "Jun";
                case EMonth.July:
                    return "Jul";
                case EMonth.August:
                    return "Aug";
                case EMonth.September:
                    return "Sep";
                case EMonth.October:
                    return "Oct";
                case EMonth.November:
                    return "Nov";
                case EMonth.December:
                    return "Dec";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Maps each member to its ABO symbol with sign, e.g. O_negative to "O-"; GetBloodType
        /// takes its labels from here.
        /// </summary>
        public string GetSymbolsBloodtype(EBloodType bloodType)
        {
            switch (bloodType)
            {
                case EBloodType.O_negative:
                    return "O-";
                case EBloodType.O_positive:
                    return "O+";
                case EBloodType.A_negative:
                    return "A-";
                case EBloodType.A_positive:
                    return "A+";
                case EBloodType.B_negative:
                    return "B-";
                case EBloodType.B_positive:
                    return "B+";
                case EBloodType.AB_negative:
                    return "AB-";
                case EBloodType.AB_positve:
                    return "AB+";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Returns the member's name as text; for every case the result equals what
        /// GetCfTypeInSpanish returns.
        /// </summary>
        public string GetCfType(ECFType cfType)
        {
            switch (cfType)
            {
                case ECFType.CFD:
                    return "CFD";
                case ECFType.CFDI:
                    return "CFDI";
                case ECFType.CFI:
                    return "CFI";
                case ECFType.CFO:
                    return "CFO";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Static counterpart used by GetSpanishCfType; its output matches GetCfType case for case,
        /// so both must change together.
        /// </summary>
        public static string GetCfTypeInSpanish(ECFType cfType)
        {
            switch (cfType)
            {
                case ECFType.CFD:
                    return "CFD";
                case ECFType.CFDI:
                    return "CFDI";
                case ECFType.CFI:
                    return "CFI";
                case ECFType.CFO:
                    return "CFO";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Label source for GetGuardianType; anything beyond the three members gives an empty
        /// label.
        /// </summary>
        public string GetSpaishTypeOfGuardian(ETypeOfGuardian guardianType)
        {
            switch (guardianType)
            {
                case ETypeOfGuardian.Mother:
                    return "Madre";
                case ETypeOfGuardian.Father:
                    return "Padre";
                case ETypeOfGuardian.LegalGuardian:
                    return "Tutor Legal";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Spanish status words, e.g. NotLoaded becomes "No encontrado"; unmatched values give an
        /// empty string.
        /// </summary>
        public string GetSpanishFileStatus(EFileStatus fileStatus)
        {
            switch (fileStatus)
            {
                case EFileStatus.Invalid:
                    return "Invalido";
                case EFileStatus.NotLoaded:
                    return "No encontrado";
                case EFileStatus.Pending:
                    return "Pendiente";
                case EFileStatus.Valid:
                    return "Valido";
                case EFileStatus.Revoked:
                    return "Revocado";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Trims surrounding whitespace, then matches case-sensitively, so "Efectivo " maps to Cash
        /// but "efectivo" falls to the zero value; a null argument throws at Trim before the
        /// switch. "No Aplica" and "N/A" both map to NotApply while "NA" maps to NotApply2, so a
        /// round trip through GetSpanishSatPaymentMethodTitle turns "No Aplica" into "N/A".
        /// </summary>
        public static ESatPaymentMethod GetEnumBySatPaymentMethodTitle(string paymentMode)
        {
            switch (paymentMode.Trim())
            {
                case "Cheque nominativo":
                    return ESatPaymentMethod.Check;
                case "Tarjeta de Crédito":
                    return ESatPaymentMethod.CreditCard;
                case "Tarjeta de Débito":
                    return ESatPaymentMethod.DebitCard;
                case "Efectivo":
                    return ESatPaymentMethod.Cash;
                case "Tarjeta de Servicio":
                    return ESatPaymentMethod.ServiceCard;
                case "Dinero electrónico":
                    return ESatPaymentMethod.ElectronicCash;
                case "Monedero Electrónico":
                    return ESatPaymentMethod.ElectronicWallet;
                case "Nota de Crédito":
                    return ESatPaymentMethod.CreditNote;
                case "Vales de despensa":
                    return ESatPaymentMethod.PantryBonds;
                case "Otros":
                    return ESatPaymentMethod.Others;
                case "Transferencia electrónica de fondos":
                    return ESatPaymentMethod.ElectronicFundsTransfer;
                case "Devolución Parcial":
                    return ESatPaymentMethod.PartialSaleDevolution;
                case "Descuento Pago":
                    return ESatPaymentMethod.PaymentDiscount;
                case "No Aplica":
                    return ESatPaymentMethod.NotApply;
                case "N/A":
                    return ESatPaymentMethod.NotApply;
                case "NA":
                    return ESatPaymentMethod.NotApply2;
                case "Devolución parcial de compra":
                    return ESatPaymentMethod.PartialPurchaseDevolution;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Reverse table for the titles matched by GetEnumBySatPaymentMethodTitle; NotApply always
        /// comes back as "N/A", never "No Aplica". GetSpanishSatPaymentMethodTitleForCodeList calls
        /// this once per code.
        /// </summary>
        public static string GetSpanishSatPaymentMethodTitle(ESatPaymentMethod paymentMode)
        {
            switch (paymentMode)
            {
                case ESatPaymentMethod.Check:
                    return "Cheque nominativo";
                case ESatPaymentMethod.CreditCard:
                    return "Tarjeta de Crédito";
                case ESatPaymentMethod.DebitCard:
                    return "Tarjeta de Débito";
                case ESatPaymentMethod.Cash:
                    return "Efectivo";
                case ESatPaymentMethod.ServiceCard:
                    return "Tarjeta de Servicio";
                case ESatPaymentMethod.ElectronicCash:
                    return "Dinero electrónico";
                case ESatPaymentMethod.ElectronicWallet:
                    return "Monedero Electrónico";
                case ESatPaymentMethod.CreditNote:
                    return "Nota de Crédito";
                case ESatPaymentMethod.PantryBonds:
                    return "Vales de despensa";
                case ESatPaymentMethod.Others:
                    return "Otros";
                case ESatPaymentMethod.ElectronicFundsTransfer:
                    return "Transferencia electrónica de fondos";
                case ESatPaymentMethod.PartialSaleDevolution:
                    return "Devolución Parcial";
                case ESatPaymentMethod.PaymentDiscount:
                    return "Descuento Pago";
                case ESatPaymentMethod.NotApply:
                    return "N/A";
                case ESatPaymentMethod.NotApply2:
                    return "NA";
                case ESatPaymentMethod.PartialPurchaseDevolution: 
                    return "Devolución parcial de compra";
                default:
                    return "";
            }
        }

        /// <summary>
        /// English labels for the same members; NotApply and NotApply2 both become "Not apply", so
        /// this text cannot tell them apart.
        /// </summary>
        public static string GetEnglishSatPaymentMethodTitle(ESatPaymentMethod paymentMode)
        {
            switch (paymentMode)
            {
                case ESatPaymentMethod.Check:
                    return "Check";
                case ESatPaymentMethod.CreditCard:
                    return "Credit card";
                case ESatPaymentMethod.DebitCard:
                    return "Debit card";
                case ESatPaymentMethod.Cash:
                    return "Cash";
                case ESatPaymentMethod.ServiceCard:
                    return "Service card";
                case ESatPaymentMethod.ElectronicCash:
                    return "Electronic cash";
                case ESatPaymentMethod.ElectronicWallet:
                    return "Electronic wallet";
                case ESatPaymentMethod.CreditNote:
                    return "Credit note";
                case ESatPaymentMethod.PantryBonds:
                    return "Pantry bonds";
                case ESatPaymentMethod.Others:
                    return "Others";
                case ESatPaymentMethod.ElectronicFundsTransfer:
                    return "Electronic funds transfer";
                case ESatPaymentMethod.PartialSaleDevolution:
                    return "Partial sale devolution";
                case ESatPaymentMethod.PaymentDiscount:
                    return "Payment discount";
                case ESatPaymentMethod.NotApply:
                    return "Not apply";
                case ESatPaymentMethod.NotApply2:
                    return "Not apply";
                case ESatPaymentMethod.PartialPurchaseDevolution:
                    return "Partial purchase devolution";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Turns a comma-separated list of numeric codes into a comma-separated list of Spanish
        /// titles. Each piece is parsed with Convert.ToInt64, cast to ESatPaymentMethod and looked
        /// up with GetSpanishSatPaymentMethodTitle.
        /// </summary>
        public static string GetSpanishSatPaymentMethodTitleForCodeList(string paymentModes)
        {
            string paymentModeTitles = "";
            // Any letter anywhere makes the whole result empty, so text such as "Efectivo" never
            // reaches parsing; a null argument throws here. Other symbols pass this check and are
            // left to Convert.ToInt64, which throws FormatException for text it cannot read as an
            // integer.
            if (paymentModes.Any(x => Char.IsLetter(x))) { return ""; }
            // Example: ",01,,04," trims to "01,,04" and splits into "01" and "04";
            // RemoveEmptyEntries drops the empty middle piece.
            string[] paymentModesArray = paymentModes.Trim(',').Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);


            foreach (string paymentModeCode in paymentModesArray)
            { 
                // Each title is followed by a comma. A number with no matching case adds an empty
                // title, so two known codes around an unknown one give "Title,,Title", because the
                // final trim removes commas only at the ends.
                paymentModeTitles += GetSpanishSatPaymentMethodTitle((ESatPaymentMethod)Convert.ToInt64(paymentModeCode)) + ",";

            }
            // Strips the trailing separator; with no pieces, e.g. an empty input, the loop never
            // runs and the result is empty.
            return paymentModeTitles.Trim(',');
        }

        /// <summary>
        /// Instance version whose OnePayment text depends on the AddWordPagoAtBeginning app
        /// setting, which is read again on every call.
        /// </summary>
        public string GetSpanishPaymentTypeTitle(ECFDPaymentTypes paymentType)
        {
            switch (paymentType)
            {
                case ECFDPaymentTypes.OnePayment:
                    var settings = ConfigurationManager.AppSettings;
                    // Only the spellings "True", "true" and "TRUE" turn the prefix on. A missing
                    // key reads as null, and any other text such as "yes" or "tRue" keeps the
                    // short form.
                    if (settings["AddWordPagoAtBeginning"] != null
                        && (settings["AddWordPagoAtBeginning"] == "True" || settings["AddWordPagoAtBeginning"] == "true" || settings["AddWordPagoAtBeginning"] == "TRUE"))
                        return "Pago en una sola exhibición";
                        // Reached when the setting is off; the if above has no braces, so this
                        // line serves as its else path.
                        return "En una sola exhibición";
                case ECFDPaymentTypes.PaymentPlan:
                    return "Parcialidades";

                default:
                    return "";
            }
        }

        /// <summary>
        /// Ignores configuration and returns the short OnePayment text; it agrees with
        /// GetSpanishPaymentTypeTitle only while AddWordPagoAtBeginning is not enabled.
        /// </summary>
        public static string GetStaticSpanishPaymentTypeTitle(ECFDPaymentTypes paymentType)
        {
            switch (paymentType)
            {
                case ECFDPaymentTypes.OnePayment:
                    return "En una sola exhibición";
                case ECFDPaymentTypes.PaymentPlan:
                    return "Parcialidades";

                default:
                    return "";
            }
        }

        /// <summary>
        /// English counterpart with the same two cases; anything else gives an empty string.
        /// </summary>
        public static string GetStaticEnglishPaymentTypeTitle(ECFDPaymentTypes paymentType)
        {
            switch (paymentType)
            {
                case ECFDPaymentTypes.OnePayment:
                    return "One payment";
                case ECFDPaymentTypes.PaymentPlan:
                    return "Partial payment";

                default:
                    return "";
            }
        }

        /// <summary>
        /// Expects the upper-case title with its accent: "EN UNA SOLA EXHIBICIÓN" matches, but the
        /// mixed-case text from GetStaticSpanishPaymentTypeTitle, text with surrounding spaces or
        /// the form beginning with "Pago" do not, and all get the zero value. A null title also
        /// takes the default branch.
        /// </summary>
        public static ECFDPaymentTypes GetEcfdPaymentTypes(string title)
        {
            switch (title) 
            {
                case "EN UNA SOLA EXHIBICIÓN":
                    return ECFDPaymentTypes.OnePayment;

                case "PARCIALIDADES":
                    return ECFDPaymentTypes.PaymentPlan;

                default:
                    return 0;
            }   
        }

        /// <summary>
        /// Spanish payment status labels; unmatched values give an empty string.
        /// </summary>
        public static string GetSpanishPaymentStatusTitle(EPaymentStatus paymentStatus)
        {
            switch (paymentStatus)
            {
                case EPaymentStatus.NotPaid:
                    return "No pagado";
                case EPaymentStatus.Paid:
                    return "Pagado";
                case EPaymentStatus.PartiallyPaid:
                    return "Parcialmente pagado";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Two labels, Partiality as "Parcialidad" and Master as "Global"; anything else is empty.
        /// </summary>
        public static string GetSpanishECFDTypeByTypePayment(ECFDTypeByTypePayment typeByTypePayment)
        {
            switch (typeByTypePayment)
            {
                case ECFDTypeByTypePayment.Partiality:
                    return "Parcialidad";

                case ECFDTypeByTypePayment.Master:
                    return "Global";

                default:
                    return "";
            }
        }

        /// <summary>
        /// Label source for GetAddendas, so an EAddenda member without a case here still appears in
        /// that list, but with an empty label.
        /// </summary>
        public static string GetSpanishAddenda(EAddenda addenda)
        {
            switch (addenda)
            {
                case EAddenda.None:
                    return "Ningúna";
                case EAddenda.Iamsa:
                    return "Iamsa";
                case EAddenda.PemexRefineria:
                    return "Pemex Refineria";
                case EAddenda.MimeqProforma:
                    return "Mimeq Proforma";
                case EAddenda.SanatorioOrtega:
                    return "Sanatorio Ortega";
                case EAddenda.PemexCapstone:
                    return "Pemex Capstone";
                case EAddenda.Deloitte:
                    return "Deloitte";
                case EAddenda.Liverpool:
                    return "Liverpool";
                case EAddenda.Constructora:
                    return "Constructora";
                case EAddenda.Cfe:
                    return "Cfe";
                case EAddenda.TransPerez:
                    return "TransPerez";
                case EAddenda.Maquisa:
                    return "Maquisa";
                case EAddenda.RealState:
                    return "RealState";
                case EAddenda.Cinepolis:
                    return "Cinepolis";
                case EAddenda.RealStateLodging:
                    return "RealState Lodging";
                case EAddenda.ODAPAZ:
                    return "ODAPAZ";
                case EAddenda.Tectonica:
                    return "Tectonica";
                case EAddenda.CarResale:
                    return "CarResale";
                case EAddenda.ADO:
                    return "ADO";
                case EAddenda.Luloba:
                    return "Luloba";
                case EAddenda.OceanSpray:
                    return "Ocean Spray";
                case EAddenda.ConstructoraRedondeo:
                    return "Constructora Redondeo";
                case EAddenda.SanatorioOrtegaCfdi:
                    return "Sanatorio OrtegaCfdi";
                case EAddenda.Pilgrims:
                    return "Pilgrims";
                case EAddenda.IEDU:
                    return "IEDU";
                case EAddenda.Elektra:
                    return "Elektra";
                case EAddenda.ConstructoraFirmas:
                    return "Constructora Firma";
                case EAddenda.ConstructoraEstimaciones:
                    return "Constructora Estimaciones";
                case EAddenda.ConstructoraFirmasRsk:
                    return "Constructora Firmas Rsk";
                case EAddenda.ConstructoraRetentionSubtotal:
                    return "Constructora Retention Subtotal";
                case EAddenda.ConstructoraSctRetentionSubtotal:
                    return "Constructora Sct Retention Subtotal";
                case EAddenda.CfeDeductions:
                    return "Cfe Deductions";
                case EAddenda.ConstructorasGobiernoHidalgo:
                    return "Constructoras Gobierno Hidalgo";
                case EAddenda.INE:
                    return "INE";
                case EAddenda.ConstructoraPa:
                    return "Constructora Pa";
                case EAddenda.ConstructoraOns:
                    return "Constructora Ons";
                case EAddenda.TransportWithoutOriginOrDestiny:
                    return "Transport Without Origin Or Destiny";
                case EAddenda.PromissoryNote:
                    return "Promissory Note";
                case EAddenda.Gunderson:
                    return "Gunderson";
                case EAddenda.AditivosEnergeticos:
                    return "Aditivos Energéticos";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Looks up the country by id through the repository; an unknown id yields an empty string
        /// rather than null.
        /// </summary>
        public string GetSpanishAddressCountry(long countryId)
        {
            var country = EStatesCountryRepository.GetCountryFromId(countryId);
            return country == null ? "" : country.Country;
        }

        /// <summary>
        /// Same pattern for states: a missing record gives an empty string.
        /// </summary>
        public string GetSpanishAddressState(long stateId)
        {
            var state = EStatesCountryRepository.GetStateFromId(stateId);
            return state == null ? "" : state.State;
        }

        /// <summary>
        /// Takes a raw number rather than an ELANG, so each case casts its member to long for the
        /// comparison; unmatched numbers give an empty label.
        /// </summary>
        public string GetSpanishLanguage(long lang)
        {
            switch (lang)
            {
                case (long)ELANG.Spanish:
                    return "Español";
                case (long)ELANG.English:
                    return "Inglés";
                case (long)ELANG.Portuguese:
                    return "Portugués";
                case (long)ELANG.French:
                    return "Francés";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Two-letter codes that GetSpanishLanguagesWithCode uses as dictionary keys; Spanish maps
        /// to "sp".
        /// </summary>
        public string GetSpanishLanguageCode(long lang)
        {
            switch (lang)
            {
                case (long)ELANG.Spanish:
                    return "sp";
                case (long)ELANG.English:
                    return "en";
                case (long)ELANG.Portuguese:
                    return "pt";
                case (long)ELANG.French:
                    return "fr";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Takes the number as long like GetSpanishLanguage. All is labelled "Ningúno"; unmatched
        /// numbers give an empty label.
        /// </summary>
        public string GetSpanishQuantityComparation(long comparation)
        {
            switch (comparation)
            {
                case (long)(EQuantityComparison.All):
                    return "Ningúno";
                case (long)(EQuantityComparison.Equal):
                    return "Igual a";
                case (long)(EQuantityComparison.GreaterThan):
                    return "Mayor que";
                case (long)(EQuantityComparison.SmallerThan):
                    return "Menor que";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Keys are each member's number as text, values its Spanish label. The unboxing cast to
        /// int requires EQuantityComparison's underlying type to be int, and two names sharing one
        /// value would make Add throw on the duplicate key; the same holds for every enum list
        /// builder below.
        /// </summary>
        public Dictionary<string, string> GetQuantityComparation()
        {
            var list = new Dictionary<string, string>();
            var names = Enum.GetNames(typeof(EQuantityComparison));
            foreach (var name in names)
            {
                long value = (int)Enum.Parse(typeof(EQuantityComparison), name);
                list.Add(value.ToString(), GetSpanishQuantityComparation(value));
            }
            return list;
        }

        public Dictionary<string, string> GetAddressStatesByCountryId(long countryId)
        {
            // ToDictionary keys on the state id text, so ids must be unique among the returned
            // states or it throws ArgumentException.
            var states = EStatesCountryRepository.GetStatesFromCountryId(countryId);
            return states.ToDictionary(stateAddr => stateAddr.Id.ToString(), stateAddr => stateAddr.State);
        }

        public Dictionary<string, string> GetAddressStatesCodesByCountryId(long countryId)
        {
            // Keyed by SatCode text instead of id; two states of one country sharing a code make
            // ToDictionary throw.
            var states = EStatesCountryRepository.GetStatesFromCountryId(countryId);
            return states.ToDictionary(stateAddr => stateAddr.SatCode.ToString(), stateAddr => stateAddr.State);
        }

        public Dictionary<string, string> GetAddressStatesPayrollCodesByCountryId(long countryId)
        {
            var states = EStatesCountryRepository.GetStatesFromCountryId(countryId);
            // Drops states with no PayrollSatCode first, so no null code becomes a key; the
            // remaining codes must still be unique.
            states = states.Where(a => a.PayrollSatCode != null).ToList();
            return states.ToDictionary(stateAddr => stateAddr.PayrollSatCode.ToString(), stateAddr => stateAddr.State);
        }

        public Dictionary<string, string> GetAddressStatesByCountryCode(string countryCode)
        {
            // Same shape as GetAddressStatesByCountryId, but the states are selected by the
            // country code text, which is passed straight to the repository.
            var states = EStatesCountryRepository.GetStatesFromCountryCode(countryCode);
            return states.ToDictionary(stateAddr => stateAddr.Id.ToString(), stateAddr => stateAddr.State);
        }

        /// <summary>
        /// Walks every ELANG member but keeps only Spanish and English, labelled in Spanish, so
        /// Portuguese and French never appear here even though GetSpanishLanguage has labels for
        /// them.
        /// </summary>
        public Dictionary<string, string> GetSpanishLanguages()
        {
            var list = new Dictionary<string, string>();
            var names = Enum.GetNames(typeof(ELANG));
            foreach (var name in names)
            {
                long value = (int)Enum.Parse(typeof(ELANG), name);
                if (value == (long)ELANG.Spanish || value == (long)ELANG.English)
                    list.Add(value.ToString(), GetSpanishLanguage(value));
            }
            return list;
        }

        public Dictionary<string, string> GetSpanishLanguages(long eLang)
        {
            var list = new Dictionary<string, string>();
            var names = Enum.GetNames(typeof(ELANG));
            foreach (var name in names)
            {
                long value = (int)Enum.Parse(typeof(ELANG), name);
                if (value == (long)ELANG.Spanish || value == (long)ELANG.English)
                {
                    // An English caller gets the raw member name, e.g. "Spanish"; any other eLang
                    // value gets the Spanish label, e.g. "Español".
                    if (eLang == (long)ELANG.English)
                        list.Add(value.ToString(), ((ELANG)(value)).ToString());
                    else
                        list.Add(value.ToString(), GetSpanishLanguage(value));
                }
            }
            return list;
        }

        /// <summary>
        /// Keys are language codes rather than numbers, giving "sp" to "Español" and "en" to
        /// "Inglés".
        /// </summary>
        public Dictionary<string, string> GetSpanishLanguagesWithCode()
        {
            var list = new Dictionary<string, string>();
            var names = Enum.GetNames(typeof(ELANG));
            foreach (var name in names)
            {
                long value = (int)Enum.Parse(typeof(ELANG), name);
                if (value == (long)ELANG.Spanish || value == (long)ELANG.English)
                    list.Add(GetSpanishLanguageCode(value), GetSpanishLanguage(value));
            }
            return list;
        }

        public Dictionary<string, string> GetAddressMexicoStates()
        {
            // The lookup text must match the stored country name exactly, accent included; if the
            // repository returns null here, reading countryMx.Id on the next line throws.
            var countryMx = EStatesCountryRepository.GetCountryFromName("México");
            var states = EStatesCountryRepository.GetStatesFromCountryId(countryMx.Id);
            return states.ToDictionary(stateAddr => stateAddr.Id.ToString(), stateAddr => stateAddr.State);
        }

        public Dictionary<string, string> GetAddressCountries()
        {
            // All countries keyed by id text; the ids must be unique for ToDictionary.
            var countries = EStatesCountryRepository.GetCountryList();
            return countries.ToDictionary(country => country.Id.ToString(), country => country.Country);
        }

        public List<CountryVem> GetAddressCountriesVem()
        {
            // Passes the repository's view-model list through as it comes back.
            return EStatesCountryRepository.GetCountryListVem();
        }

        /// <summary>
        /// Unlike GetAddressMexicoStates, a missing country is tolerated and gives an empty
        /// dictionary; otherwise the result holds exactly one entry.
        /// </summary>
        public Dictionary<string, string> GetAddressCountriesMexico()
        {
            var list = new Dictionary<string, string>();
            var country = EStatesCountryRepository.GetCountryFromName("México");
            if (country != null)
                list.Add(country.Id.ToString(), country.Country);
            return list;
        }

        public Dictionary<string, string> GetBloodType()
        {
            var list = new Dictionary<string, string>();
            var names = Enum.GetNames(typeof(EBloodType));
            foreach (var name in names)
            {
                // Key is the numeric value as text, label the symbol from GetSymbolsBloodtype.
                long value = (int)Enum.Parse(typeof(EBloodType), name);
                list.Add(value.ToString(), GetSymbolsBloodtype((EBloodType)(value)));
            }
            return list;
        }

        /// <summary>
        /// Counts down from the current year: years = 3 gives Y, Y-1 and Y-2, where Y is the
        /// current year, each used as both key and value. Zero or a negative count gives an empty
        /// dictionary.
        /// </summary>
        public Dictionary<string, string> Getyears(long years)
        {
            var year = DateTime.Now.Year;
            var list = new Dictionary<string, string>();
            for (int i = 0; i < years; i++)
            {
                list.Add(year.ToString(), year.ToString());
                year--;
            }
            return list;
        }

        public Dictionary<string, string> GetYearsByParameters(long years, long before, long after, long year)
        {
            // A zero or negative year means the current year, so a caller can pass 0 to anchor the
            // range on today.
            if (!(year > 0))
                year = DateTime.Now.Year;

            var list = new Dictionary<string, string>();

            // Counts down only when before and after are both zero; a positive years value is
            // ignored once either offset is set.
            if (years > 0 && before == 0 && after == 0)
                for (int i = 0; i < years; i++)
                {
                    list.Add(year.ToString(), year.ToString());
                    year--;
                }
            else if (before > 0 && after > 0)
            {
                // Range case, ascending: year = 50, before = 2 and after = 1 add 48 and 49, then
                // 50, then 51.
                var before1 = year - before;
                for (int i = 0; i < before; i++)
                {
                    list.Add(before1.ToString(), before1.ToString());
                    before1++;
                }
                list.Add(year.ToString(), year.ToString());
                for (int i = 0; i < after; i++)
                {
                    year++;
                    list.Add(year.ToString(), year.ToString());
                }
            }
            else if (before == 0 && after > 0)
            {
                // Starts at year and climbs: year = 50 with after = 2 adds 50, 51 and 52.
                list.Add(year.ToString(), year.ToString());
                for (int i = 0; i < after; i++)
                {
                    year++;
                    list.Add(year.ToString(), year.ToString());
                }
            }
            else if (before > 0 && after == 0)
            {
                // Ends at year: year = 50 with before = 2 adds 48, 49 and then 50.
                var before1 = year - before;
                for (int i = 0; i < before; i++)
                {
                    list.Add(before1.ToString(), before1.ToString());
                    before1++;
                }
                list.Add(year.ToString(), year.ToString());
            }
            else //default
            {
                // Reached when years is not positive with both offsets zero, or when either offset
                // is negative; gives five years counting down from year, e.g. 50 down to 46.
                for (int i = 0; i < 5; i++)
                {
                    list.Add(year.ToString(), year.ToString());
                    year--;
                }
            }
            return list;
        }

        /// <summary>
        /// Each ETypeOfGuardian member's number paired with its Spanish label from
        /// GetSpaishTypeOfGuardian.
        /// </summary>
        public Dictionary<string, string> GetGuardianType()
        {
            var list = new Dictionary<string, string>();
            var names = Enum.GetNames(typeof(ETypeOfGuardian));
            foreach (var name in names)
            {
                long value = (int)Enum.Parse(typeof(ETypeOfGuardian), name);
                list.Add(value.ToString(), GetSpaishTypeOfGuardian((ETypeOfGuardian)(value)));
            }
            return list;
        }

        /// <summary>
        /// Each EGender member's number paired with its Spanish label; members other than Male and
        /// Female get an empty label.
        /// </summary>
        public Dictionary<string, string> GetGender()
        {
            var list = new Dictionary<string, string>();
            var names = Enum.GetNames(typeof(EGender));
            foreach (var name in names)
            {
                long value = (int)Enum.Parse(typeof(EGender), name);
                list.Add(value.ToString(), GetSpanishGender((EGender)(value)));
            }
            return list;
        }

        /// <summary>
        /// Label source for GetClientTypes; unmatched values give an empty string.
        /// </summary>
        public string GetSpanishClientType(EClientType clientType)
        {
            switch (clientType)
            {
                case EClientType.Fisica:
                    return "Física";
                case EClientType.Moral:
                    return "Moral";
                case EClientType.Otros:
                    return "Otro";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Static, yet called from the instance list builder GetClientSubTypes; unmatched values
        /// give an empty string.
        /// </summary>
        public static string GetSpanishClientSubType(EClientSubType clientSubType)
        {
            switch (clientSubType)
            {
                case EClientSubType.RegimenSimplificado:
                    return "Régimen Simplificado";
                case EClientSubType.RegimenIntermedio:
                    return "Régimen Intermedio";
                case EClientSubType.RegimenActividadesEmpresarialesProfesionales:
                    return "Régimen Actividades Empresariales y Profesionales";
                case EClientSubType.Otros:
                    return "Otro";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Labels are the currency codes from GetSpanishCurrency, not the names from
        /// GetSpanishCurrencyName.
        /// </summary>
        public Dictionary<string, string> GetCurrencyTypes()
        {
            var list = new Dictionary<string, string>();
            var names = Enum.GetNames(typeof(ECurrency));
            foreach (var name in names)
            {
                long value = (int)Enum.Parse(typeof(ECurrency), name);
                list.Add(value.ToString(), GetSpanishCurrency((ECurrency)(value)));
            }
            return list;
        }

        public Dictionary<string, string> GetClientTypes()
        {
            var list = new Dictionary<string, string>();
            var names = Enum.GetNames(typeof(EClientType));
            foreach (var name in names)
            {
                long value = (int)Enum.Parse(typeof(EClientType), name);
                list.Add(value.ToString(), GetSpanishClientType((EClientType)(value)));
            }
            return list;
        }

        /// <summary>
        /// Always uses the Spanish month names from the instance GetSpanishMonths.
        /// </summary>
        public Dictionary<string, string> GetMonth()
        {
            var list = new Dictionary<string, string>();
            var names = Enum.GetNames(typeof(EMonth));
            foreach (var name in names)
            {
                long value = (int)Enum.Parse(typeof(EMonth), name);
                list.Add(value.ToString(), GetSpanishMonths((EMonth)(value)));
            }
            return list;
        }

        /// <summary>
        /// An English caller gets member names such as "January"; every other eLang value gets the
        /// Spanish names.
        /// </summary>
        public Dictionary<string, string> GetMonth(long eLang)
        {
            var list = new Dictionary<string, string>();
            var names = Enum.GetNames(typeof(EMonth));
            foreach (var name in names)
            {
                long value = (int)Enum.Parse(typeof(EMonth), name);
                if (eLang == (long)ELANG.English)
                    list.Add(value.ToString(), ((EMonth)(value)).ToString());
                else
                    list.Add(value.ToString(), GetSpanishMonths((EMonth)(value)));
            }
            return list;
        }

        /// <summary>
        /// Quarter list keyed by member number, labelled with month-span text such as "Abril -
        /// Junio".
        /// </summary>
        public Dictionary<string, string> GetQuarter()
        {
            var list = new Dictionary<string, string>();
            var names = Enum.GetNames(typeof(EQuarter));
            foreach (var name in names)
            {
                long value = (int)Enum.Parse(typeof(EQuarter), name);
                list.Add(value.ToString(), GetSpanishQuarters((EQuarter)(value)));
            }
            return list;
        }

        /// <summary>
        /// Period list keyed by member number with Spanish labels from GetSpanishPeriod.
        /// </summary>
        public Dictionary<string, string> GetPeriod()
        {
            var list = new Dictionary<string, string>();
            var names = Enum.GetNames(typeof(EPeriod));
            foreach (var name in names)
            {
                long value = (int)Enum.Parse(typeof(EPeriod), name);
                list.Add(value.ToString(), GetSpanishPeriod((EPeriod)(value)));
            }
            return list;
        }

        /// <summary>
        /// Gives the same entries as the static GetSpanishCfType, because GetCfType and
        /// GetCfTypeInSpanish return the same text.
        /// </summary>
        public Dictionary<string, string> GetStringOfCfType()
        {
            var list = new Dictionary<string, string>();
            var names = Enum.GetNames(typeof(ECFType));
            foreach (var name in names)
            {
                long value = (int)Enum.Parse(typeof(ECFType), name);
                list.Add(value.ToString(), GetCfType((ECFType)(value)));
            }
            return list;
        }

        /// <summary>
        /// Static so it can be built without an instance; labels come from GetCfTypeInSpanish.
        /// </summary>
        public static Dictionary<string, string> GetSpanishCfType()
        {
            var list = new Dictionary<string, string>();
            var names = Enum.GetNames(typeof(ECFType));
            foreach (var name in names)
            {
                long value = (int)Enum.Parse(typeof(ECFType), name);
                list.Add(value.ToString(), GetCfTypeInSpanish((ECFType)(value)));
            }
            return list;
        }

        /// <summary>
        /// Sub-type list keyed by member number with labels from GetSpanishClientSubType.
        /// </summary>
        public Dictionary<string, string> GetClientSubTypes()
        {
            var list = new Dictionary<string, string>();
            var names = Enum.GetNames(typeof(EClientSubType));
            foreach (var name in names)
            {
                long value = (int)Enum.Parse(typeof(EClientSubType), name);
                list.Add(value.ToString(), GetSpanishClientSubType((EClientSubType)(value)));
            }
            return list;
        }

        /// <summary>
        /// Walks every EAddenda name, so a new member appears here automatically, with an empty
        /// label until GetSpanishAddenda has a case for it.
        /// </summary>
        public Dictionary<string, string> GetAddendas()
        {
            var list = new Dictionary<string, string>();
            var names = Enum.GetNames(typeof(EAddenda));
            foreach (var name in names)
            {
                long value = (int)Enum.Parse(typeof(EAddenda), name);
                list.Add(value.ToString(), GetSpanishAddenda((EAddenda)(value)));
            }
            return list;
        }

        #endregion
    }
}
