/*
 * Data holder for a card record, with no serialization here. Start and end dates, facility code
 * and issue level are nullable and may be left unset, while the remaining fields always hold a
 * value.
 */
using System;
using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class Card : ICard
    {
        public byte[] CardId { get; set; }

        public int CardType { get; set; }

        public CardStatus CardStatus { get; set; }

        public DateTime? CardStartDate { get; set; }

        public DateTime? CardEndDate { get; set; }

        public long? FacilityCode { get; set; }

        public int? IssueLevel { get; set; }

        public string Pin { get; set; }

        public int CardPriority { get; set; }

        public CardTechnology CardTechnology { get; set; }
    }
}
