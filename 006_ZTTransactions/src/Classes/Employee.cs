/*
 * Holds one employee's subject, company and employ identifiers and their assumption and lay-off
 * dates; only code in the same assembly can set these values.
 */
using System;

namespace ZTTransactions.Classes {

    /// <summary>
    /// Class that represents an employee.
    /// </summary>
    public class Employee {
        public string IdSubcomp { get; internal set; }

        public string IdSubject { get; internal set; }

        public string IdCompany { get; internal set; }

        public string IdEmploy { get; internal set; }

        public DateTime DateAssumption { get; internal set; }

        public DateTime DateLayOff { get; internal set; }

        public override string ToString() {
            // Joins company and employ with a slash, e.g. "C1" and "E7" give "C1/E7".
            return IdCompany + '/' + IdEmploy;
        }

        public string print() {
            return string.Format("\n\t\tIDCOMPANY = {0}\n\t\tIDEMPLOY = {1}",
                                    this.IdCompany,
                                    this.IdEmploy);
        }
    }
}
