/*
 * Lists and translates payment methods, mostly from the ESatPaymentMethod enum through
 * ConvertEnumToReadableString rather than the database. Only the Spanish-name lookup by id and the
 * full-code validity check go through the repository, which shares a context created per instance.
 * A code is the enum's numeric value padded to at least two digits. GetPaymentMethods feeds
 * GetPaymentMethodList, and the name and code converters read and write that same format.
 */
using System;
using System.Collections.Generic;
using Melrinex.Common.EDM;
using Melrinex.Common.Repositories;
using Melrinex.Common.Utilities;
using Melrinex.Common.State;
using Melrinex.Common.VEM;
namespace Melrinex.Common.BC
{
  public class PaymentMethodBc
  {
    private readonly CommonEntities _commonEntities;
    public EPaymentMethodRepository _ePaymentMethodRepository;
    public PaymentMethodBc()
    {
      _commonEntities = new CommonEntities();
      _ePaymentMethodRepository = new EPaymentMethodRepository(_commonEntities);
    }
    /// <summary>
    ///  El sistema cuenta con la opcion de descargar el campo en español
    /// </summary>
    /// <param name="paymentMethodId">Identificador del método de pago</param>
    /// <returns> retorna el nombre del método de pago en español</returns>
    public string GetSpanishPaymentMethod(long paymentMethodId)
    {      
      var paymentMethod = _ePaymentMethodRepository.GetPaymentMethodById(paymentMethodId);
      if (paymentMethod != null)
        return paymentMethod.Name;
      return "";
    }
    public Dictionary<string, string> GetPaymentMethods(ELANG elang)
    {
      Dictionary<string, string> items = new Dictionary<string, string>();
      string[] names = Enum.GetNames(typeof(ESatPaymentMethod));
      foreach (string name in names)
      {
        // Each enum name is parsed back to its value. A value of 3 becomes the key "03", while
        // 1000 stays "1000" because PadLeft only sets a minimum width.
        long key = (int)Enum.Parse(typeof(ESatPaymentMethod), name);
        // Only Spanish and English add entries, so any other ELANG value yields an empty
        // dictionary. Two enum names sharing one value would make Add throw.
        if (elang == ELANG.Spanish)
          items.Add(key.ToString().PadLeft(2, '0'), ConvertEnumToReadableString.GetSpanishSatPaymentMethodTitle((ESatPaymentMethod)key));
        else if (elang == ELANG.English)
          items.Add(key.ToString().PadLeft(2, '0'), ConvertEnumToReadableString.GetEnglishSatPaymentMethodTitle((ESatPaymentMethod)key));
      }
      return items;
    }
    public ESatPaymentMethod GetPaymentMethodByName(string name)
    {
      var paymentMethodResult = ConvertEnumToReadableString.GetEnumBySatPaymentMethodTitle(name.Trim());
      return paymentMethodResult;
    }
    public string GetPaymentMethodCodeByName(string name)
    {
      var paymentMethodResult = ConvertEnumToReadableString.GetEnumBySatPaymentMethodTitle(name.Trim());
      // For example, a title that resolves to value 4 comes back as "04", the same key format
      // GetPaymentMethods produces.
      return ((long)paymentMethodResult).ToString().PadLeft(2, '0');
    }
    public string GetPaymentMethodNameByCode(string code)
    {
      // The code is parsed as a number, so "04" and "4" give the same method, and a non-numeric
      // code throws FormatException.
      var paymentMethod = (ESatPaymentMethod)Convert.ToInt64(code);
      return ConvertEnumToReadableString.GetSpanishSatPaymentMethodTitle(paymentMethod);
    }
    public string GetPaymentMethodNamesByCodeList(string codeList)
    {
      string response = "";
      var codes = codeList.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
      foreach (string code in codes)
      {
        var paymentMethod = (ESatPaymentMethod)Convert.ToInt64(code);
        var result = ConvertEnumToReadableString.GetSpanishSatPaymentMethodTitle(paymentMethod);
        if (result != null)
        {
          response = response + result + " ,";
        }
      }
      // With codes "01,03" and titles A and B, the loop builds "A ,B ,". Trimming commas drops
      // only the last one, leaving "A ,B ". Codes whose title is null are skipped.
      return response.Trim(',');
    }
    public Dictionary<string, string> GetPaymentMethodList(bool includeNoSatModes)
    {
      return GetPaymentMethodList(includeNoSatModes, ELANG.Spanish);
    }
    public Dictionary<string, string> GetPaymentMethodList(bool includeNoSatModes, ELANG lang)
    {
      Dictionary<string, string> items = new Dictionary<string, string>();
      var paymentMethods = GetPaymentMethods(lang);
      foreach (var paymentMethod in paymentMethods)
      {
        // Keys at or above 1000 are kept only when includeNoSatModes is true. With false, "1000"
        // is dropped and only the codes below 1000 remain.
        if (Convert.ToInt64(paymentMethod.Key) < 1000 || includeNoSatModes)
          items.Add(paymentMethod.Key, paymentMethod.Value);
      }
      return items;
    }
    public bool PaymentMethodIsValidByFullCode(string code)
    {
      return _ePaymentMethodRepository.PaymentMethodIsValidByFullCode(code);
    }
    private PaymentMethodVem GetPaymentMethodVem(EPaymentMethod ePaymentMethod)
    {
      return new PaymentMethodVem
      {
        Code = ePaymentMethod.Code,
        Name = ePaymentMethod.Name,
        Id = ePaymentMethod.Id
      };
    }
  }
}
