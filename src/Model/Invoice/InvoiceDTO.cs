/*
 * One invoice row in SQLite, keyed by a Guid, with its date and invoice number.
 */
using SQLite;
using System;

namespace RenreLia.Model.Invoice
{
    [Table("Invoice")]
    public class InvoiceDTO
    {
        [PrimaryKey]
        public Guid Id { get; set; }
        public DateTime Date { get; set; }
        public int InvoiceNo { get; set; }
    }
}
