/*
 * Declares the log status codes 1 to 9 and a nested enum that mirrors them value for value with a
 * Description label on each, plus a holder pairing a name with an enum value.
 */
using System;
using System.ComponentModel;

namespace Melrinex.Logging.BC
{
    public enum LogStatuses
    {
        Open = 1,
        InProgress = 2,
        Closed = 3,
        Closed_Calculated = 4,
        Closed_Calculated_WithConflicts = 5,
        Final_Closed = 6,
        Final_Closed_Calculated = 7,
        Final_Closed_NoComments = 8,
        Final_Closed_Calculated_NoComments = 9
    }

    /// <summary>
    /// Holds a display name together with any enum value; the parameterless constructor leaves both
    /// properties null.
    /// </summary>
    public class enumDataSource
    {
        public enumDataSource() { }
        public enumDataSource(string name, Enum enumVal)
        {
            Name = name;
            EnumVal = enumVal;
        }
        public string Name { get; set; }
        public Enum EnumVal { get; set; }

        /// <summary>
        /// Each member is defined from the matching LogStatuses member, so casting a number between
        /// the two enums keeps its meaning; the Description attribute carries the text shown for
        /// that status, read through reflection.
        /// </summary>
        public enum Type
        {
            [Description("Ожидающая обработки")]
            Open = LogStatuses.Open,
            [Description("В обработке")]
            InProgress = LogStatuses.InProgress,
            [Description("Закрытая")]
            Closed = LogStatuses.Closed,
            [Description("Расчитанная")]
            Closed_Calculated = LogStatuses.Closed_Calculated,
            [Description("Расчитанная, Отработанная")]
            Closed_Calculated_WithConflicts = LogStatuses.Closed_Calculated_WithConflicts,
            [Description("Передана на сервер")]
            Final_Closed = LogStatuses.Final_Closed,
            [Description("Готово к формированию отчетов")]
            Final_Closed_Calculated = LogStatuses.Final_Closed_Calculated,
            [Description("Передана на сервер,без комментариев")]
            Final_Closed_NoComments = LogStatuses.Final_Closed_NoComments,
            [Description("Готово к формированию отчетов, без комментариев")]
            Final_Closed_Calculated_NoComments = LogStatuses.Final_Closed_Calculated_NoComments
        }
    }
}
