/*
 * Summarises one pay statement: check and voucher numbers, pay period, totals, and the lists of
 * deductions, earnings, payments and taxes behind it. Equals and GetHashCode cover every property,
 * and they compare the four lists by reference, not by contents.
 */
using System;
using System.Collections.Generic;

namespace Lorvavan.Common.Mobile.Models.Api
{
    public class PayStatement
    {
        /// <summary>
        /// CheckDate is nullable, while the period dates are required and hold DateTime.MinValue
        /// until set.
        /// </summary>
        public DateTime? CheckDate { get; set; }
        /// <summary>
        /// CheckNo and VoucherNo are decimals, so equality is numeric: 1042 and 1042.0 match.
        /// </summary>
        public decimal CheckNo { get; set; }
        public string DivisionName { get; set; }
        public decimal Earn { get; set; }
        public Guid GlobalIdentification { get; set; }
        public string Method { get; set; }
        public decimal Net { get; set; }
        public DateTime PeriodStart { get; set; }
        public DateTime PeriodEnd { get; set; }
        public decimal TotalHours { get; set; }
        public decimal VoucherNo { get; set; }
        /// <summary>
        /// No constructor sets these lists, so each is null on a new instance until assigned, and
        /// code reading them has to handle null.
        /// </summary>
        public List<Deduction> Deductions { get; set; }
        public List<Earning> Earnings { get; set; }
        public List<Payment> Payments { get; set; }
        public List<Tax> Taxes { get; set; }

        public override bool Equals(object obj)
        {
            // The list fields use List<T>'s default equality, which is reference identity: two
            // statements built from separate but identical lists are unequal, while two with null
            // lists match. Money and hour totals compare numerically, and the period dates compare
            // by ticks, ignoring DateTimeKind.
            return obj is PayStatement statement &&
                   EqualityComparer<DateTime?>.Default.Equals(CheckDate, statement.CheckDate) &&
                   CheckNo == statement.CheckNo &&
                   DivisionName == statement.DivisionName &&
                   Earn == statement.Earn &&
                   GlobalIdentification.Equals(statement.GlobalIdentification) &&
                   Method == statement.Method &&
                   Net == statement.Net &&
                   PeriodStart == statement.PeriodStart &&
                   PeriodEnd == statement.PeriodEnd &&
                   TotalHours == statement.TotalHours &&
                   VoucherNo == statement.VoucherNo &&
                   EqualityComparer<List<Deduction>>.Default.Equals(Deductions, statement.Deductions) &&
                   EqualityComparer<List<Earning>>.Default.Equals(Earnings, statement.Earnings) &&
                   EqualityComparer<List<Payment>>.Default.Equals(Payments, statement.Payments) &&
                   EqualityComparer<List<Tax>>.Default.Equals(Taxes, statement.Taxes);
        }

        /// <summary>
        /// Follows Equals field by field; each list adds its instance's hash, or 0 when null, so
        /// editing a list's items leaves the statement's hash unchanged.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = -1747407631;
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(CheckDate);
            hashCode = hashCode * -1521134295 + CheckNo.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(DivisionName);
            hashCode = hashCode * -1521134295 + Earn.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<Guid>.Default.GetHashCode(GlobalIdentification);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Method);
            hashCode = hashCode * -1521134295 + Net.GetHashCode();
            hashCode = hashCode * -1521134295 + PeriodStart.GetHashCode();
            hashCode = hashCode * -1521134295 + PeriodEnd.GetHashCode();
            hashCode = hashCode * -1521134295 + TotalHours.GetHashCode();
            hashCode = hashCode * -1521134295 + VoucherNo.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<List<Deduction>>.Default.GetHashCode(Deductions);
            hashCode = hashCode * -1521134295 + EqualityComparer<List<Earning>>.Default.GetHashCode(Earnings);
            hashCode = hashCode * -1521134295 + EqualityComparer<List<Payment>>.Default.GetHashCode(Payments);
            hashCode = hashCode * -1521134295 + EqualityComparer<List<Tax>>.Default.GetHashCode(Taxes);
            return hashCode;
        }
    }
}
