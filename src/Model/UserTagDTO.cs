/*
 * Links a user to one tag by their ids.
 */
using System;

namespace RenreLia.Model
{
    public class UserTagDTO
    {
        public Guid UserId { get; set; }
        public int TagId { get; set; }
    }
}
