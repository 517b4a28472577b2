/*
 * Holds a retrieved security question text and its retrieval status, with equality and hashing
 * over both.
 */
using System.Collections.Generic;

namespace Lorvavan.Common.Mobile.Models.Api
{
    public class SecurityQuestionRetrievalResponse
    {
        public string SecurityQuestion { get; set; }
        public SecurityQuestionRetrievalStatus Status { get; set; }

        public override bool Equals(object obj)
        {
            // The question text compares case-sensitively; a null question equals only another
            // null and adds 0 to the hash.
            return obj is SecurityQuestionRetrievalResponse response &&
                   SecurityQuestion == response.SecurityQuestion &&
                   Status == response.Status;
        }

        public override int GetHashCode()
        {
            var hashCode = 112703942;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(SecurityQuestion);
            hashCode = hashCode * -1521134295 + Status.GetHashCode();
            return hashCode;
        }
    }
}
