/*
 * Describes one service obligation offer: its identifiers, type and class codes, start and end
 * dates, period in months and remaining days, plus its deliverables and modifiers.
 */
using System.Collections.Generic;

namespace PrineMex.WarrantyScanning.Helper
{
    public class Offer
    {
        public string offerDescription { get; set; }

        public string offerProductIdentifier { get; set; }

        public string serviceObligationIdentifier { get; set; }

        public string serviceObligationTypeCode { get; set; }

        public string serviceProductTypeCode { get; set; }

        public string objectOfServiceClassCode { get; set; }

        /// <summary>
        /// Dates, the period and the remaining days are all strings, so a reader must parse them
        /// before comparing or doing arithmetic.
        /// </summary>
        public string serviceObligationLineItemEndDate { get; set; }

        public string serviceObligationLineItemStartDate { get; set; }

        public string tierServiceObligationLineItemPeriodInMonths { get; set; }

        public string serviceObligationLineItemRemainingDays { get; set; }

        public List<Deliverable> deliverables { get; set; }

        public List<Modifier> modifiers { get; set; }
    }
}
