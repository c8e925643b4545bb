/*
 * Product answer row in the SQLite table Exhibitor_Product, keyed by AnswerId and grouped by
 * DataGroupId.
 */
using MvvmHelpers;
using SQLite;

namespace RenreLia.Model.Exhibitor
{
	[Table ("Exhibitor_Product")]
    public class ExhibitorProductDTO : ObservableObject
	{
        [PrimaryKey]
        [Indexed]
        public int AnswerId { get;set;}

        public string Name { get; set; }

        public int DataGroupId { get; set; }
    }
}
