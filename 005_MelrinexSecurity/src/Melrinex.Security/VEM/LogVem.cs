/*
 * Plain data holder for a log entry: user, date and description.
 */
using System;

namespace Melrinex.Security.VEM
{
    public class LogVem
    {
        public long UserId { get; set; }

        public DateTime Date { get; set; }

        public string LogDescription { get; set; }
    }
}
