/*
 * Holds one shift offer as exchanged with the API: the shift's place and times, its message and
 * recipient, its ShiftOfferStatus, and each side's response date and decline reason. FullAddress
 * is derived from the address fields rather than stored. Equals and GetHashCode both use the same
 * twenty stored properties, so equal offers hash alike and can serve as set members or dictionary
 * keys.
 */
using System;
using System.Collections.Generic;
using Lorvavan.Common.Mobile.Models.TextBuilders;

namespace Lorvavan.Common.Mobile.Models.Api
{
    public class ShiftOffer
    {
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public DateTime CreationDate { get; set; }
        public string EmployeeDeclineReason { get; set; }
        public DateTime? EmployeeResponseDate { get; set; }
        public Guid GlobalIdentification { get; set; }
        public bool IsPermanent { get; set; }
        public string OfferMessage { get; set; }
        public string Position { get; set; }
        public DateTime? PublishDate { get; set; }
        public string Recipient { get; set; }
        public DateTime ShiftEnd { get; set; }
        public DateTime ShiftStart { get; set; }
        public string State { get; set; }
        public ShiftOfferStatus Status { get; set; }
        public string SupervisorDeclineReason { get; set; }
        public DateTime? SupervisorResponseDate { get; set; }
        public string Worksite { get; set; }
        public string ZipCode { get; set; }
        /// <summary>
        /// Not stored and not part of Equals or GetHashCode; it is rebuilt by
        /// AddressBuilder.BuildAddress from AddressLine1, AddressLine2, City, State and ZipCode on
        /// every read, so it follows later changes to those fields.
        /// </summary>
        public string FullAddress
        {
            get
            {
                return AddressBuilder.BuildAddress(AddressLine1, AddressLine2, City, State, ZipCode);
            }
        }
        /// <summary>
        /// The as-cast yields null for null or an unrelated type, which makes the result false.
        /// Strings use ==, an ordinal, case-sensitive comparison where two nulls are equal;
        /// DateTime == compares ticks and ignores Kind; nullable dates go through EqualityComparer,
        /// where two nulls are equal and null never equals a value.
        /// </summary>
        public override bool Equals(object obj)
        {
            var offer = obj as ShiftOffer;
            return offer != null &&
                   AddressLine1 == offer.AddressLine1 &&
                   AddressLine2 == offer.AddressLine2 &&
                   City == offer.City &&
                   CreationDate == offer.CreationDate &&
                   EmployeeDeclineReason == offer.EmployeeDeclineReason &&
                   EqualityComparer<DateTime?>.Default.Equals(EmployeeResponseDate, offer.EmployeeResponseDate) &&
                   GlobalIdentification.Equals(offer.GlobalIdentification) &&
                   IsPermanent == offer.IsPermanent &&
                   OfferMessage == offer.OfferMessage &&
                   Position == offer.Position &&
                   EqualityComparer<DateTime?>.Default.Equals(PublishDate, offer.PublishDate) &&
                   Recipient == offer.Recipient &&
                   ShiftEnd == offer.ShiftEnd &&
                   ShiftStart == offer.ShiftStart &&
                   State == offer.State &&
                   Status == offer.Status &&
                   SupervisorDeclineReason == offer.SupervisorDeclineReason &&
                   EqualityComparer<DateTime?>.Default.Equals(SupervisorResponseDate, offer.SupervisorResponseDate) &&
                   Worksite == offer.Worksite &&
                   ZipCode == offer.ZipCode;
        }

        /// <summary>
        /// For each property, in the same order as Equals, the running value is multiplied by
        /// -1521134295 and the property's hash is added; null strings and null dates add 0. Example
        /// step: a running value of 2 and a field hash of 5 give -3042268585, which in C#'s default
        /// unchecked context wraps to 1252698711. Since every property has a setter, changing one
        /// after the offer is stored in a hash-based collection changes this value and the
        /// collection no longer finds it.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = -293889914;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(AddressLine1);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(AddressLine2);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(City);
            hashCode = hashCode * -1521134295 + CreationDate.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(EmployeeDeclineReason);
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(EmployeeResponseDate);
            hashCode = hashCode * -1521134295 + EqualityComparer<Guid>.Default.GetHashCode(GlobalIdentification);
            hashCode = hashCode * -1521134295 + IsPermanent.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(OfferMessage);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Position);
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(PublishDate);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Recipient);
            hashCode = hashCode * -1521134295 + ShiftEnd.GetHashCode();
            hashCode = hashCode * -1521134295 + ShiftStart.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(State);
            hashCode = hashCode * -1521134295 + Status.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(SupervisorDeclineReason);
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(SupervisorResponseDate);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Worksite);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(ZipCode);
            return hashCode;
        }
    }
}
