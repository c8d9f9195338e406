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
            EPaymentMethod paymentMethod;
            paymentMethod = CommonEntities.EPaymentMethods.Where(s => s.Name == paymentMethodName).FirstOrDefault();
            return paymentMethod;
        }

        internal EPaymentMethod GetPaymentMethodById(long paymentMethodId)
        {
            EPaymentMethod paymentMethod;
            paymentMethod = CommonEntities.EPaymentMethods.Where(s => s.Id == paymentMethodId).FirstOrDefault();
            return paymentMethod;
        }

        internal EPaymentMethod GetPaymentMethodByName(string paymentMethodName)
        {
            EPaymentMethod paymentMethod;
            paymentMethod = CommonEntities.EPaymentMethods.Where(s => s.Name.Contains(paymentMethodName)).FirstOrDefault();
            return paymentMethod;
        }

        internal string GetPaymentMethodCodeByName(string paymentMethodName)
        {
            string paymentMethod;
            paymentMethod = CommonEntities.EPaymentMethods.Where(s => s.Name == paymentMethodName).Select(s => s.Code).FirstOrDefault();
            return paymentMethod;
        }


        internal EPaymentMethod GetPaymentMethodByCode(string code)
        {
            EPaymentMethod paymentMethod;
            paymentMethod = CommonEntities.EPaymentMethods.Where(s => s.Code == code).FirstOrDefault();
            return paymentMethod;
        }

        internal EPaymentMethod GetPaymentMethodByEpaymentMode(long epaymentMode)
        {
            EPaymentMethod paymentMethod;
            paymentMethod = CommonEntities.EPaymentMethods.Where(s => s.EPaymentMode == epaymentMode).FirstOrDefault();
            return paymentMethod;
        }

        internal EPaymentMethod GetEpaymentModeByPaymentMethodCode(string paymentMethodCode)
        {
            EPaymentMethod paymentMethod;
            paymentMethodCode = paymentMethodCode.PadLeft(2,'0');
            paymentMethod = CommonEntities.EPaymentMethods.Where(s => s.Code == paymentMethodCode).FirstOrDefault();
            return paymentMethod;
        }

        internal List<EPaymentMethod> GetPaymentMethodsByName(string paymentMethodName)
        {
            List<EPaymentMethod> paymentMethods;
            paymentMethods =CommonEntities.EPaymentMethods.Where(s => s.Name.Contains(paymentMethodName)).Take(500).ToList();
            return paymentMethods;
        }

        internal List<EPaymentMethod> GetPaymentMethods()
        {
            var paymentMethods = CommonEntities.EPaymentMethods.Select(s => s).Take(500).ToList();
            return paymentMethods;
        }

        internal bool PaymentMethodIsValidByFullCode(string code)
        {
            long idPaymentMethod = CommonEntities.EPaymentMethods.Where(e => e.Code == code).Select(e => e.Id).FirstOrDefault();
            return idPaymentMethod != 0;
        }
    }
}
