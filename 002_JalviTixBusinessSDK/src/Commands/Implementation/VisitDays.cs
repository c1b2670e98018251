/*
 * Holds one VisitDay value, one entry of VisitConfiguration's VisitDays list.
 */
using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    class VisitDays : IVisitDays
    {
        public VisitDay day { get; set; }
    }
}
