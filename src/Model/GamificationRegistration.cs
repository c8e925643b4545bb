/*
 * Points-table entry for a participant, keyed by a string Id and tied to an event through
 * EventEntity.
 */
using System;
using Newtonsoft.Json;

namespace RenreLia.Model
{
    public class GamificationRegistration : EventEntity
    {
        public string Id { get; set; }
        public string Forename { get; set; }
        public string Surname { get; set; }
        public string JobTitle { get; set; }
        public Guid? PhotoId { get; set; }
        public int Points { get; set; }

        /// <summary>
        /// Always empty, whatever PhotoId holds; PointsFormatted turns 120 points into "120 pts".
        /// </summary>
        public string PhotoUrl { get { return string.Empty; } }
        public string Name { get { return this.Forename + " " + this.Surname; } }
        public string PointsFormatted { get { return string.Format("{0} pts", Points); } }
    }
}
