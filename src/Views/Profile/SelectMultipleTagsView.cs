/*
 * A list view of tags with a switch for each. Initialize wraps every tag in a WrappedTag, whose
 * IsSelected raises change notifications, and makes those wrappers the list's items. SetSelected
 * then marks each wrapper whose tag id matches the TagId of any given user tag, and clears the
 * rest.
 */
using System.Collections.Generic;
using System.Linq;
using RenreLia.Model;
using RenreLia.Model.Tag;
using MvvmHelpers;
using Xamarin.Forms;

namespace RenreLia.Views.Profile
{
    /// <summary>
    /// Lists tags with a switch each, so the visitor can pick several of them.
    /// </summary>
    public class SelectMultipleTagsView : ListView
    {
        public List<WrappedTag> WrappedItems { get; private set; } = new List<WrappedTag>();

        public void Initialize(List<TagDTO> tags)
        {
            // Each call replaces the wrappers, so any earlier selection is lost; call SetSelected
            // after Initialize.
            WrappedItems = tags.Select(tag => new WrappedTag { Item = tag }).ToList();
            ItemsSource = WrappedItems;
        }

        public void SetSelected(List<UserTagDTO> userTags)
        {
            foreach (var wrappedItem in WrappedItems)
            {
                wrappedItem.IsSelected = userTags.Any(userTag => userTag.TagId == wrappedItem.Item.Id);
            }
        }
    }

    public class WrappedTag : ObservableObject
    {
        private bool _isSelected;

        public TagDTO Item { get; set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value); }
        }
    }
}
