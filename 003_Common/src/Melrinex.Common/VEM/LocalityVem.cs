/*
 * Carries a locality's id, code, state code and description out of LocalityRepository. Only
 * GetLocalitiesByName and GetLocalitiesByFullCode fill StateCode. The other projections leave it
 * null, so callers must not rely on it from those methods.
 */
using System;

namespace Melrinex.Common.Vem
{
    public class LocalityVem
    {
        private Int64 _id;

        private string _code;
        private string _stateCode;
        private string _description;

        public Int64 Id
        {
            get { return this._id; }
            set { this._id = value; }
        }

        public string Code
        {
            get { return this._code; }
            set { this._code = value; }
        }

        public string StateCode
        {
            get { return this._stateCode; }
            set { this._stateCode = value; }
        }

        public string Description
        {
            get { return this._description; }
            set { this._description = value; }
        }
    }
}
