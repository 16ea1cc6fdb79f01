/*
 * Gives a named, growable list type that holds IReportBuilder items.
 */
using System.Collections.Generic;

namespace NorvoLix
{
    public class ReportBuilderList : List<IReportBuilder>
    {
        /// <summary>
        /// Creates an empty list.
        /// </summary>
        public ReportBuilderList() : base()
        {
        }
    }
}
