/*
 * Looks up payment method rows in the EPaymentMethods set of a caller-supplied CommonEntities
 * context, by name, id, code or mode. Single-row lookups return the first match or null, and list
 * lookups stop at 500 rows. The constructor turns lazy loading on for that shared context.
 */
using Melrinex.Common.EDM;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melrinex.Common.Repositories
{
    public class EPaymentMethodRepository
    {
        private CommonEntities CommonEntities;
        public EPaymentMethodRepository(CommonEntities context)
        {
            this.CommonEntities = context;
            this.CommonEntities.ContextOptions.LazyLoadingEnabled = true;
        }

        internal EPaymentMethod GetpaymentMethodIdByName(string paymentMethodName)
        {
            // Needs an exact name match, unlike GetPaymentMethodByName, which matches any name
            // containing the text.
            return CommonEntities.EPaymentMethods.Where(s => s.Name == paymentMethodName).FirstOrDefault();
        }

        internal EPaymentMethod GetPaymentMethodById(long paymentMethodId)
        {
            return CommonEntities.EPaymentMethods.Where(s => s.Id == paymentMethodId).FirstOrDefault();
        }

        internal EPaymentMethod GetPaymentMethodByName(string paymentMethodName)
        {
            // Several names may contain the text, and with no ordering it is unspecified which one
            // comes back.
            return CommonEntities.EPaymentMethods.Where(s => s.Name.Contains(paymentMethodName)).FirstOrDefault();
        }

        internal string GetPaymentMethodCodeByName(string paymentMethodName)
        {
            // Returns null when no row has this name.
            return CommonEntities.EPaymentMethods.Where(s => s.Name == paymentMethodName).Select(s => s.Code).FirstOrDefault();
        }


        internal EPaymentMethod GetPaymentMethodByCode(string code)
        {
            return CommonEntities.EPaymentMethods.Where(s => s.Code == code).FirstOrDefault();
        }

        internal EPaymentMethod GetPaymentMethodByEpaymentMode(long epaymentMode)
        {
            return CommonEntities.EPaymentMethods.Where(s => s.EPaymentMode == epaymentMode).FirstOrDefault();
        }

        internal EPaymentMethod GetEpaymentModeByPaymentMethodCode(string paymentMethodCode)
        {
            EPaymentMethod paymentMethod;
            // Left-pads to two characters with zeros, so "5" becomes "05" and "123" is unchanged;
            // a null code throws here.
            paymentMethodCode = paymentMethodCode.PadLeft(2,'0');
            paymentMethod = CommonEntities.EPaymentMethods.Where(s => s.Code == paymentMethodCode).FirstOrDefault();
            return paymentMethod;
        }

        internal List<EPaymentMethod> GetPaymentMethodsByName(string paymentMethodName)
        {
            // With no ordering, which 500 rows are kept is unspecified.
            return CommonEntities.EPaymentMethods.Where(s => s.Name.Contains(paymentMethodName)).Take(500).ToList();
        }

        internal List<EPaymentMethod> GetPaymentMethods()
        {
            var paymentMethods = CommonEntities.EPaymentMethods.Select(s => s).Take(500).ToList();
            return paymentMethods;
        }

        internal bool PaymentMethodIsValidByFullCode(string code)
        {
            // FirstOrDefault yields 0 for a long when nothing matches, so 0 means not found, and a
            // row whose Id is 0 also reads as invalid.
            long idPaymentMethod = CommonEntities.EPaymentMethods.Where(e => e.Code == code).Select(e => e.Id).FirstOrDefault();
            return idPaymentMethod != 0;
        }
    }
}
