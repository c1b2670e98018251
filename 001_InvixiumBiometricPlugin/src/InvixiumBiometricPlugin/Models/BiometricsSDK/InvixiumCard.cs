/*
 * Public ICard model that can be built empty or copied property by property from another ICard,
 * and that hands itself back as ICard.
 */
using System;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Data;

namespace InvixiumBiometricPlugin.Models.BiometricsSDK
{
    public class InvixiumCard : ICard
    {
        public InvixiumCard()
        {
        }

        /// <summary>
        /// Copies all ten ICard properties. A null card leaves every property at its default, so
        /// passing null gives the same result as the empty constructor. The CardId array is
        /// assigned, not cloned, here.
        /// </summary>
        public InvixiumCard(ICard card)
        {
            if (card != null)
            {
                CardId = card.CardId;
                CardType = card.CardType;
                CardStatus = card.CardStatus;
                CardStartDate = card.CardStartDate;
                CardEndDate = card.CardEndDate;
                FacilityCode = card.FacilityCode;
                IssueLevel = card.IssueLevel;
                Pin = card.Pin;
                CardPriority = card.CardPriority;
                CardTechnology = card.CardTechnology;
            }
        }

        /// <summary>
        /// Returns this same instance unchanged, with no copying or conversion.
        /// </summary>
        public ICard CastToType()
        {
            return this;
        }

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
