/*
 * Integration tests for the shared catalog layer. They cover country, state, postal code,
 * municipality, neighborhood, locality and payment-method lookups, the enum-to-text converter, the
 * string and number extension helpers, and the event-log writer. Each test first makes sure the
 * test database exists, then inserts its own rows through Add with a random suffix from Unique. It
 * reads them back through a business class or repository and checks both the match and the value
 * returned on a miss. The tests delete nothing, so lookups are keyed on the suffix and rows left
 * by earlier runs do not change the expected counts.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Threading;
using Melrinex.Common.BC;
using Melrinex.Common.Bc;
using Melrinex.Common.EDM;
using Melrinex.Common.Repositories;
using Melrinex.Common.Exception;
using Melrinex.Common.State;
using Melrinex.Common.Utilities;
using Xunit;

namespace Melrinex.Tests
{
    public class CommonTests
    {
        /// <summary>
        /// xUnit creates a new instance of the class for every test method, so this check runs
        /// before each test and before any context is opened.
        /// </summary>
        public CommonTests()
        {
            TestDatabase.Ensure();
        }

        /// <summary>
        /// Takes the first 10 of the 32 hex digits of a new GUID in "N" format, which has no
        /// hyphens. Appended to names and codes, it keeps one test's rows apart from those of other
        /// tests and earlier runs.
        /// </summary>
        static string Unique()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        /// <summary>
        /// Saves one entity in its own short-lived context and returns the same instance.
        /// SaveChanges fills in the store-generated Id, which the tests then use as the expected
        /// key. The context is disposed before any business class query runs, so those queries read
        /// the database rather than this context's cache.
        /// </summary>
        static T Add<T>(T entity) where T : EntityObject
        {
            using (var context = new CommonEntities())
            {
                context.CreateObjectSet<T>().AddObject(entity);
                context.SaveChanges();
            }
            return entity;
        }

        [Fact]
        public void Countries_AreListedAndFoundByNameCodeIdPhoneCodeAndGrouping()
        {
            var u = Unique();
            // The phone code comes from the clock: ticks modulo one billion, plus 1000. It
            // therefore lies between 1000 and 1,000,000,999 and never equals the -1 used for the
            // not-found check. For example, ticks ending in 123456789 give 123457789.
            var phone = DateTime.Now.Ticks % 1000000000L + 1000;
            // c_Pais is the value read back later as SatCode, and the one matched by
            // GetCountryByCode and CountryCodeIsInGrouping.
            var country = Add(new ECountry { Country = "Pais" + u, Key = "K" + u, Nationality = "N" + u, PhoneCode = phone, c_Pais = "C" + u, Groupings = "G" + u });
            var bc = new CountryBc();

            // GetAddressCountries maps the Country column to Name and keeps Key and Nationality.
            Assert.Contains(bc.GetAddressCountries(), c => c.Id == country.Id && c.Name == "Pais" + u && c.Key == "K" + u && c.Nationality == "N" + u);
            // GetCountriesList is a dictionary from Key to country name.
            Assert.Equal("Pais" + u, bc.GetCountriesList()["K" + u]);
            Assert.Equal(country.Id, bc.GetCountryByName("Pais" + u).Id);
            // Only the suffix is given, so the name search matches part of the name. With a fresh
            // suffix exactly one country is expected, and its SatCode carries c_Pais.
            Assert.Equal("C" + u, bc.GetCountriesByName(u).Single().SatCode);
            Assert.Equal(country.Id, bc.GetCountryByCode("C" + u).Id);
            Assert.Equal("K" + u, bc.GetCountryById(country.Id).Key);
            Assert.Contains(bc.GetCountriesWithPhoneCodeById(), c => c.Id == country.Id && c.PhoneCode == phone);
            Assert.Equal(country.Id, bc.GetCountryByPhoneCode(phone));
            // The check passes only for the grouping stored with that code; another grouping with
            // the same suffix gives false.
            Assert.True(bc.CountryCodeIsInGrouping("C" + u, "G" + u));
            Assert.False(bc.CountryCodeIsInGrouping("C" + u, "X" + u));
            Assert.Equal("Pais" + u, bc.GetSpanishAddressCountry(country.Id));

            // Misses are reported without throwing: null from the entity lookups, 0 from the
            // phone-code lookup, and an empty string from the Spanish name lookup.
            Assert.Null(bc.GetCountryById(-1));
            Assert.Null(bc.GetCountryByName("Nada" + u));
            Assert.Null(bc.GetCountryByCode("Nada" + u));
            Assert.Equal(0, bc.GetCountryByPhoneCode(-1));
            Assert.Equal("", bc.GetSpanishAddressCountry(-1));
        }

        [Fact]
        public void PostalCodes_AreFoundByCodeAndByLocalityMunicipalityAndState()
        {
            var u = Unique();
            // The two postal codes share the prefix "P"+u and the municipality but differ in
            // locality and state, so each filter can be shown to narrow the pair to one.
            Add(new EPostalCode { PostalCode = "P" + u + "1", Locality = "L" + u, MunicipalityCode = "M" + u, StateCode = "S" + u });
            Add(new EPostalCode { PostalCode = "P" + u + "2", Locality = "O" + u, MunicipalityCode = "M" + u, StateCode = "T" + u });
            var bc = new CountryBc();

            // The single-argument overload matches on the prefix and returns both rows.
            Assert.Equal(2, bc.GetAddressPostalCode("P" + u).Count);
            // The four-argument overload takes locality, municipality, state and postal-code
            // prefix, and every filter given must match.
            var found = bc.GetAddressPostalCode("L" + u, "M" + u, "S" + u, "P" + u).Single();
            Assert.Equal("P" + u + "1", found.PostalCode);
            Assert.Equal("M" + u, found.Municipality);
            Assert.Equal("S" + u, found.StateCode);
            // Null filters are ignored. Municipality alone keeps both rows, adding state T keeps
            // only the second, and locality O alone also keeps only the second.
            Assert.Equal(2, bc.GetAddressPostalCode(null, "M" + u, null, "P" + u).Count);
            Assert.Equal("P" + u + "2", bc.GetAddressPostalCode(null, "M" + u, "T" + u, "P" + u).Single().PostalCode);
            Assert.Equal("P" + u + "2", bc.GetAddressPostalCode("O" + u, null, null, "P" + u).Single().PostalCode);
            // The first row's locality combined with the second row's state matches neither row,
            // so the filters are combined rather than tried as alternatives.
            Assert.Empty(bc.GetAddressPostalCode("L" + u, null, "T" + u, "P" + u));
        }

        [Fact]
        public void States_AreFoundByIdNameCountryAndSap()
        {
            var u = Unique();
            var country = Add(new ECountry { Country = "Pais" + u, Key = "K" + u, c_Pais = "C" + u });
            // The state stores both SatCode and PayrollSatCode; the lookups below show which one
            // each method returns.
            var state = Add(new EState { CountryId = country.Id, State = "Estado" + u, StateCode = 7, SatCode = "SC" + u, PayrollSatCode = "PS" + u, SAP = "SAP" + u });
            // This second state has no StateCode, SatCode or SAP and serves the zero-default
            // checks.
            var other = Add(new EState { CountryId = country.Id, State = "Otro" + u });
            var bc = new StateBc();

            Assert.Equal("Estado" + u, bc.GetSpanishAddressState(state.Id));
            Assert.Equal(state.Id, bc.GetStateByStateName("Estado" + u));
            Assert.Equal(country.Id, bc.GetCountryByCountryName("Pais" + u));
            // Both states of the country are expected. The ids are sorted because the method's own
            // order is not asserted.
            Assert.Equal(new[] { state.Id, other.Id }, bc.GetAddressStatesByCountryId(country.Id).Select(s => s.Id).OrderBy(i => i));
            // StateBc also has a country lookup, whose SatCode is the country's c_Pais.
            Assert.Equal("C" + u, bc.GetCountryById(country.Id).SatCode);
            Assert.Equal(7, bc.GetStateCodeByStateId(state.Id));
            Assert.Equal("SC" + u, bc.GetSatCodeByStateId(state.Id));
            // GetStateById returns a model whose SatCode holds the payroll code, unlike
            // GetSatCodeByStateId, which returns the state's SatCode.
            Assert.Equal("PS" + u, bc.GetStateById(state.Id).SatCode);
            Assert.Equal(state.Id, bc.GetStatesByCountryIdAndName(u, country.Id).Single().Id);
            Assert.Equal(state.Id, bc.GetStateIdBySap("SAP" + u));

            // A state saved without StateCode yields 0, the same value the misses below return.
            Assert.Equal(0, bc.GetStateCodeByStateId(other.Id));
            Assert.Equal(0, bc.GetStateIdBySap("Nada" + u));
            Assert.Equal(0, bc.GetStateByStateName("Nada" + u));
            Assert.Equal(0, bc.GetCountryByCountryName("Nada" + u));
            Assert.Equal("", bc.GetSpanishAddressState(-1));
            Assert.Null(bc.GetStateById(-1));
        }

        [Fact]
        public void StateNames_DFAliasesAreReadAsDistritoFederal()
        {
            // Stored without a suffix and under country 0. Both "D.F." and the lower-case "df" are
            // expected to resolve to the state stored under the full name.
            var state = Add(new EState { CountryId = 0, State = "Distrito Federal" });
            var bc = new StateBc();
            Assert.Equal(state.Id, bc.GetStateByStateName("D.F."));
            Assert.Equal(state.Id, bc.GetStateByStateName("df"));
        }

        [Fact]
        public void Mexico_CountryAndItsStatesAreFoundByTheSpanishName()
        {
            var u = Unique();
            // The country name carries the accent and c_Pais is the fixed "MEX" with no suffix.
            // GetAddressCountriesMexico is expected to return exactly one country.
            var mexico = Add(new ECountry { Country = "México", Key = "MX" + u, c_Pais = "MEX" });
            var state = Add(new EState { CountryId = mexico.Id, State = "México" });
            var other = Add(new EState { CountryId = mexico.Id, State = "Jalisco" + u });
            var stateBc = new StateBc();
            var convert = new ConvertEnumToReadableString();

            Assert.Equal(mexico.Id, new CountryBc().GetAddressCountriesMexico().Single().Id);
            // The upper-case name without the accent still finds the accented row. The long form
            // "ESTADO DE MÉXICO" finds the state stored as plain "México".
            Assert.Equal(mexico.Id, stateBc.GetCountryByCountryName("MEXICO"));
            Assert.Equal(state.Id, stateBc.GetStateByStateName("ESTADO DE MÉXICO"));
            Assert.Equal(new[] { state.Id, other.Id }, stateBc.GetAddressMexicoStates().Select(s => s.Id).OrderBy(i => i));
            Assert.Equal("México", convert.GetAddressCountriesMexico()[mexico.Id.ToString()]);
            // The keys are ids as strings, so they are sorted by numeric value; ordinal order
            // would put "10" before "9".
            Assert.Equal(new[] { state.Id.ToString(), other.Id.ToString() }, convert.GetAddressMexicoStates().Keys.OrderBy(k => long.Parse(k)));
        }

        [Fact]
        public void Municipalities_AreFoundByIdCodeAndName()
        {
            var u = Unique();
            // The descriptions and state codes let the name-search order be told apart: by
            // description "Norte" comes first, but by StateCode the second row ("01") comes first.
            var first = Add(new EMunicipality { Code = "MC" + u + "1", Description = "Muni" + u + " Norte", StateCode = "02" });
            var second = Add(new EMunicipality { Code = "MC" + u + "2", Description = "Muni" + u + " Sur", StateCode = "01" });
            var bc = new MunicipalityBc();

            Assert.Equal("MC" + u + "1", bc.GetMunicipalityById(first.Id).Code);
            Assert.Equal("02", bc.GetMunicipalityDescriptionByFullCode("MC" + u + "1").Single().StateCode);
            // GetMunicipalityByCode takes a code prefix and returns a dictionary from code to
            // description.
            Assert.Equal("Muni" + u + " Sur", bc.GetMunicipalityByCode("MC" + u)["MC" + u + "2"]);
            // The name is given in lower case, so the name lookup must ignore case.
            Assert.Equal(second.Id, bc.GetMunicipalityCodeByName("muni" + u + " sur").Id);
            // The expected order, second before first, matches neither insertion order nor
            // description order. It does follow StateCode "01" then "02".
            Assert.Equal(new[] { second.Id, first.Id }, bc.GetMunicipalitiesByName("Muni" + u).Select(m => m.Id));
            // Passing null to GetAllMunicipalitys still returns this municipality among the
            // results.
            Assert.Equal("Muni" + u + " Norte", bc.GetAllMunicipalitys(null)["MC" + u + "1"]);

            Assert.Null(bc.GetMunicipalityById(-1));
            Assert.Null(bc.GetMunicipalityCodeByName("Nada" + u));
            // The full-code lookup needs the whole code; the bare prefix finds nothing.
            Assert.Empty(bc.GetMunicipalityDescriptionByFullCode("MC" + u));
        }

        [Fact]
        public void Neighborhoods_AreFoundByIdCodeAndName()
        {
            var u = Unique();
            // PostalCode "2"+u on the first row and "1"+u on the second mirror the municipality
            // case. The expected name-search order follows postal code, not insertion or name.
            var first = Add(new ENeighborhood { Code = "NC" + u + "1", Name = "Colonia" + u + " Centro", PostalCode = "2" + u });
            var second = Add(new ENeighborhood { Code = "NC" + u + "2", Name = "Colonia" + u + " Lomas", PostalCode = "1" + u });
            var bc = new NeighborhoodBc();

            Assert.Equal("NC" + u + "1", bc.GetNeighborhoodById(first.Id).Code);
            Assert.Equal("Colonia" + u + " Lomas", bc.GetNeighborhoodNameById(second.Id));
            Assert.Equal("2" + u, bc.GetNeighborhoodDescriptionByFullCode("NC" + u + "1").Single().PostalCode);
            Assert.Equal("Colonia" + u + " Lomas", bc.GetNeighborhoodByCode("NC" + u)["NC" + u + "2"]);
            // The name is given in upper case, suffix included, so the lookup ignores case.
            Assert.Equal(first.Id, bc.GetNeighborhoodCodeByName("COLONIA" + u.ToUpper() + " CENTRO").Id);
            Assert.Equal(new[] { second.Id, first.Id }, bc.GetNeighborhoodsByName("Colonia" + u).Select(n => n.Id));
            Assert.Equal("Colonia" + u + " Centro", bc.GetAllNeighborhoods(null)["NC" + u + "1"]);

            // A missing id gives null both for the entity and for its name.
            Assert.Null(bc.GetNeighborhoodById(-1));
            Assert.Null(bc.GetNeighborhoodNameById(-1));
            Assert.Null(bc.GetNeighborhoodCodeByName("Nada" + u));
        }

        [Fact]
        public void Localities_AreFoundByIdCodeAndName()
        {
            var u = Unique();
            var first = Add(new ELocality { Code = "LC" + u + "1", Description = "Localidad" + u + " Alta", StateCode = "02" });
            var second = Add(new ELocality { Code = "LC" + u + "2", Description = "Localidad" + u + " Baja", StateCode = "01" });
            // The repository is used directly, with a context created here, instead of through a
            // business class.
            var repository = new LocalityRepository(new CommonEntities());

            Assert.Equal("LC" + u + "1", repository.GetLocalityById(first.Id).Code);
            Assert.Equal("02", repository.GetLocalitiesByFullCode("LC" + u + "1").Single().StateCode);
            // Lookup by code prefix. The ids are sorted because the order is not asserted.
            Assert.Equal(new[] { first.Id, second.Id }, repository.GetLocalityByCode("LC" + u).Select(l => l.Id).OrderBy(i => i));
            Assert.Equal(second.Id, repository.GetLocalityCodeByName("LOCALIDAD" + u.ToUpper() + " BAJA").Id);
            // The name search can return both localities, so the one checked is picked by id.
            Assert.Equal("01", repository.GetLocalitiesByName("Localidad" + u).Single(l => l.Id == second.Id).StateCode);
            // The description search also matches on the shared prefix and finds both rows.
            Assert.Equal(2, repository.GetLocalitiesByDescription("Localidad" + u).Count);
            Assert.Contains(repository.GetAllELocalities(), l => l.Id == first.Id);

            Assert.Null(repository.GetLocalityById(-1));
            Assert.Null(repository.GetLocalityCodeByName("Nada" + u));
        }

        [Fact]
        public void PaymentMethods_AreListedByLanguageAndFoundByNameAndCode()
        {
            var u = Unique();
            // This stored method is read only by GetSpanishPaymentMethod and
            // PaymentMethodIsValidByFullCode. The later calls read a fixed catalog keyed by
            // two-digit codes.
            var method = Add(new EPaymentMethod { Code = "PM" + u, Name = "Metodo" + u, EPaymentMode = 1 });
            var bc = new PaymentMethodBc();

            Assert.Equal("Metodo" + u, bc.GetSpanishPaymentMethod(method.Id));
            Assert.Equal("", bc.GetSpanishPaymentMethod(-1));
            Assert.True(bc.PaymentMethodIsValidByFullCode("PM" + u));
            Assert.False(bc.PaymentMethodIsValidByFullCode("Nada" + u));

            Assert.Equal("Tarjeta de Crédito", bc.GetPaymentMethods(ELANG.Spanish)["04"]);
            Assert.Equal("Credit card", bc.GetPaymentMethods(ELANG.English)["04"]);
            // A language without a catalog gives an empty dictionary rather than an error.
            Assert.Empty(bc.GetPaymentMethods(ELANG.French));
            // The name is trimmed before matching; an unknown name gives the enum's zero value.
            Assert.Equal(ESatPaymentMethod.Cash, bc.GetPaymentMethodByName(" Efectivo "));
            Assert.Equal((ESatPaymentMethod)0, bc.GetPaymentMethodByName("Trueque"));
            Assert.Equal("03", bc.GetPaymentMethodCodeByName("Transferencia electrónica de fondos"));
            Assert.Equal("Cheque nominativo", bc.GetPaymentMethodNameByCode("02"));
            // Each name is followed by a space and the names are joined by commas. The empty entry
            // in "01,,04" is skipped, so both code lists give the same text.
            Assert.Equal("Efectivo ,Tarjeta de Crédito ", bc.GetPaymentMethodNamesByCodeList("01,04"));
            Assert.Equal("Efectivo ,Tarjeta de Crédito ", bc.GetPaymentMethodNamesByCodeList("01,,04"));
            // The "1000" discount entry appears only when the first argument is true. It is in
            // Spanish by default and in English when asked.
            Assert.DoesNotContain("1000", bc.GetPaymentMethodList(false).Keys);
            Assert.Equal("Descuento Pago", bc.GetPaymentMethodList(true)["1000"]);
            Assert.Equal("Payment discount", bc.GetPaymentMethodList(true, ELANG.English)["1000"]);
        }

        [Fact]
        public void ReadableTexts_ForCatalogEnumsAndCodes()
        {
            var u = Unique();
            var country = Add(new ECountry { Country = "Pais" + u, Key = "K" + u, c_Pais = "C" + u });
            var state = Add(new EState { CountryId = country.Id, State = "Estado" + u, SatCode = "SC" + u, PayrollSatCode = "PS" + u });
            // This second state has a SatCode but no PayrollSatCode, so the payroll-code
            // dictionary below is expected to hold only the first state.
            Add(new EState { CountryId = country.Id, State = "Otro" + u, SatCode = "SO" + u });
            var convert = new ConvertEnumToReadableString();

            Assert.Equal("Pais" + u, convert.GetSpanishAddressCountry(country.Id));
            Assert.Equal("Estado" + u, convert.GetSpanishAddressState(state.Id));
            Assert.Equal("", convert.GetSpanishAddressState(-1));
            // The three dictionaries are keyed by id string, by SatCode and by PayrollSatCode, and
            // each maps to the state name.
            Assert.Equal("Estado" + u, convert.GetAddressStatesByCountryId(country.Id)[state.Id.ToString()]);
            Assert.Equal("Estado" + u, convert.GetAddressStatesCodesByCountryId(country.Id)["SC" + u]);
            Assert.Equal(new[] { "PS" + u }, convert.GetAddressStatesPayrollCodesByCountryId(country.Id).Keys);
            Assert.Equal("Pais" + u, convert.GetAddressCountries()[country.Id.ToString()]);
            Assert.Contains(convert.GetAddressCountriesVem(), c => c.Id == country.Id && c.SatCode == "C" + u);

            // The enum value is cast to long because the converter takes the numeric value.
            Assert.Equal("Menor que", convert.GetSpanishQuantityComparation((long)EQuantityComparison.SmallerThan));
            // All four labels come back in enum order, the "none" entry included.
            Assert.Equal(new[] { "Ningúno", "Mayor que", "Menor que", "Igual a" }, convert.GetQuantityComparation().Values);
            // Without an argument the language names come in Spanish. Passing English's value
            // switches the labels, while the key "2" stays the same.
            Assert.Equal("Inglés", convert.GetSpanishLanguages()["2"]);
            Assert.Equal("English", convert.GetSpanishLanguages((long)ELANG.English)["2"]);
            Assert.Equal("Pesos", ConvertEnumToReadableString.GetSpanishCurrencyName(ECurrency.MXN));
            // Trailing and empty entries are skipped. A code missing from the catalog, such as
            // "A2", empties the whole result, and so does an empty input.
            Assert.Equal("Efectivo,Cheque nominativo", ConvertEnumToReadableString.GetSpanishSatPaymentMethodTitleForCodeList("01,02,"));
            Assert.Equal("", ConvertEnumToReadableString.GetSpanishSatPaymentMethodTitleForCodeList("01,A2"));
            Assert.Equal("Efectivo,Cheque nominativo", ConvertEnumToReadableString.GetSpanishSatPaymentMethodTitleForCodeList("01,,02"));
            Assert.Equal("", ConvertEnumToReadableString.GetSpanishSatPaymentMethodTitleForCodeList(""));
        }

        [Fact]
        public void ReadableTexts_YearListsBeforeAndAfterAYear()
        {
            var convert = new ConvertEnumToReadableString();
            // The arguments are count, years before, years after and base year. A count of 3 from
            // 2000 gives 2000, 1999, 1998, in descending order.
            Assert.Equal(new[] { "2000", "1999", "1998" }, convert.GetYearsByParameters(3, 0, 0, 2000).Keys);
            // With no count, 2 years before and 1 after give 1998 to 2001 in ascending order. Each
            // bound also works on its own, as the next two lines show.
            Assert.Equal(new[] { "1998", "1999", "2000", "2001" }, convert.GetYearsByParameters(0, 2, 1, 2000).Keys);
            Assert.Equal(new[] { "2000", "2001", "2002" }, convert.GetYearsByParameters(0, 0, 2, 2000).Keys);
            Assert.Equal(new[] { "1998", "1999", "2000" }, convert.GetYearsByParameters(0, 2, 0, 2000).Keys);
            var year = DateTime.Now.Year;
            // With all zeros, base year 0 stands for the current year and five years are listed in
            // descending order; for a current year Y that is Y down to Y-4.
            Assert.Equal(Enumerable.Range(year - 4, 5).Reverse().Select(y => y.ToString()), convert.GetYearsByParameters(0, 0, 0, 0).Keys);
            // Getyears(2) lists the current year and the previous one.
            Assert.Equal(new[] { year.ToString(), (year - 1).ToString() }, convert.Getyears(2).Keys);
        }

        [Fact]
        public void StringAndNumberHelpers()
        {
            // Currency formatting depends on the thread culture. Setting the invariant culture
            // fixes the "$" sign and the comma and dot separators the assertions expect.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Assert.Equal("abc", "abc".ValidateLength(3));
            // Both spellings of the length check throw the friendly exception when the text is
            // longer than the limit, whereas TrunkLength cuts the text instead.
            Assert.Throws<FriendlyExceptionBase>(() => "abcd".ValidateLength(3));
            Assert.Throws<FriendlyExceptionBase>(() => "abcd".ValidateLenght(3));
            Assert.Equal("ab", "abcd".TrunkLength(2));
            Assert.Equal("", ((string)null).GetNoNullString());
            // NaN is refused with the friendly exception instead of being passed on.
            Assert.Throws<FriendlyExceptionBase>(() => double.NaN.GetNoNanDouble());
            Assert.Equal("$1,234.50", 1234.5.ToCurrency());
            // Text that is not a number formats as zero.
            Assert.Equal("$0.00", "nada".ToCurrency());
            // A difference of 0.003 is within the 0.01 tolerance; a difference of 0.5 is not.
            Assert.True(Utilities.IsApproximately(10.001, 10.004, 0.01));
            Assert.False(Utilities.IsApproximately(10.0, 10.5, 0.01));
            // The result always has two decimal places: 1.5 gives "1.50" and 7 gives "7.00".
            Assert.Equal("1.50", Utilities.AddDecimalsToDouble(1.5, 2));
            Assert.Equal("7.00", Utilities.AddDecimalsToDouble(7, 2));
            // Three dictionaries from field label to value hold an empty value, a non-numeric
            // value and a numeric one. The returned text is expected to contain exactly one line
            // break.
            var error = Utilities.ValidateFields(
                new System.Collections.Generic.Dictionary<string, string> { { "Nombre", "" } },
                new System.Collections.Generic.Dictionary<string, string> { { "Monto", "x" } },
                new System.Collections.Generic.Dictionary<string, string> { { "Cantidad", "3" } });
            Assert.Equal(2, error.Split('\n').Length);
            Assert.Equal("ABC", UnicodeCreator.GetStringfromCode("414243"));
        }

        [Fact]
        public void ExceptionLogger_WritesEventLogEntries()
        {
            var u = Unique();
            var source = "Src" + u;
            var log = "Log" + u;
            // The three calls write to a source and log named with the suffix. The first write
            // creates them, which on Windows needs the right to register event sources.
            ExceptionLogger.LogWarning(source, log, "aviso " + u);
            ExceptionLogger.LogError(source, log, "error " + u);
            ExceptionLogger.LogSuccess(source, log, "ok " + u);

            Assert.True(EventLog.SourceExists(source));
            // Every entry of the new log is read back. Each message is matched with its entry
            // type, and the warning is also matched with its source.
            var entries = new EventLog(log).Entries.Cast<EventLogEntry>().ToList();
            Assert.Contains(entries, e => e.Message == "aviso " + u && e.EntryType == EventLogEntryType.Warning && e.Source == source);
            Assert.Contains(entries, e => e.Message == "error " + u && e.EntryType == EventLogEntryType.Error);
            Assert.Contains(entries, e => e.Message == "ok " + u && e.EntryType == EventLogEntryType.SuccessAudit);
        }
    }
}
